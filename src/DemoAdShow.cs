/*
 * Shows a cached ad on scene start, then loads the game manager's chosen level once the ad closes
 * or fails.
 */
using UnityEngine;
using AirpushSDK;
public class DemoAdShow : MonoBehaviour
{

    public AdListenerManager m_AdListener;
    public CallAdManager m_adManager;
    // Use this for initialization
    void Start()
    {

        m_adManager.call_ShowCachedAd();

    }

    void OnEnable()
    {

        // Paired with the removals in OnDisable, so a disabled object stops reacting to ad events.
        m_AdListener.OnAdDestroyed += LoadNextLevel;
        m_AdListener.OnAdStarted += AdStarted;
        m_AdListener.OnErrorOccurred += AdError;


    }

    void OnDisable()
    {


        m_AdListener.OnAdDestroyed -= LoadNextLevel;
        m_AdListener.OnAdStarted -= AdStarted;
        m_AdListener.OnErrorOccurred -= AdError;


    }

    void LoadNextLevel()
    {


        Application.LoadLevel(Game_Manager.instance.load_levelNumber);


    }

    void AdStarted()
    {
    }

    void AdError()
    {


        // A failed ad still advances the level.
        LoadNextLevel();
    }
}
