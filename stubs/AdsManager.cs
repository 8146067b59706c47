// Stand-in for the game's ad-network wrapper: ads are not rebuilt, so each call prints the ads that
// would be showing and keeps their names.
using System.Collections.Generic;
using UnityEngine;

public class AdsManager
{
	public static AdsManager Instance = new AdsManager ();
	public HashSet<string> showing = new HashSet<string> ();

	public void showBanner () { set ("banner", true); }
	public void hideBanner () { set ("banner", false); }
	public void showNativeAds (string kind) { set ("native " + kind, true); }
	public void Nativealargedestroy () { set ("native large", false); }
	public void hideNativeAds () { showing.RemoveWhere (ad => ad.StartsWith ("native")); print_showing (); }
	public void ShowUnityHeyzappApplovin () { Debug.Log ("ad: interstitial, closed at once"); }

	void set (string ad, bool on)
	{
		if (on)
			showing.Add (ad);
		else
			showing.Remove (ad);
		print_showing ();
	}

	void print_showing ()
	{
		Debug.Log ("ads showing: " + (showing.Count > 0 ? string.Join (", ", showing) : "none"));
	}
}
