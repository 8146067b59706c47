// Stand-in for the Airpush ad SDK: there is no ad network here, so no ad is ever cached or shown and
// the enabled listener hears of an error instead.
using System;
using UnityEngine;

namespace AirpushSDK
{
	public class AdListenerManager : MonoBehaviour
	{
#pragma warning disable 67
		public event Action OnAdDestroyed, OnAdStarted, OnErrorOccurred;
#pragma warning restore 67
		internal static AdListenerManager enabled_listener;

		void OnEnable ()
		{
			enabled_listener = this;
		}

		void OnDisable ()
		{
			if (enabled_listener == this)
				enabled_listener = null;
		}

		internal void error_occurred ()
		{
			OnErrorOccurred?.Invoke ();
		}
	}

	public class CallAdManager : MonoBehaviour
	{
		public void call_ShowCachedAd ()
		{
			Debug.Log ("ad: no ad network here, no cached ad to show");
			if (AdListenerManager.enabled_listener)
				AdListenerManager.enabled_listener.error_occurred ();
		}
	}
}
