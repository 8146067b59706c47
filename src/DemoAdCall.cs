/*
 * Asks the ad manager to show its cached ad once when the scene starts.
 */
using UnityEngine;
using System.Collections;
using AirpushSDK;
public class DemoAdCall : MonoBehaviour {

    public CallAdManager m_adManager;

	// Use this for initialization
	void Start () {

        m_adManager.call_ShowCachedAd();

	}
	
    IEnumerator waitTime()
    {

        yield return null;

    }
	
}
