/*
 * Loads sound and music settings from data_utility.instance into static fields, and offers static
 * toggles that save the flipped 0/1 value to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioSetting : MonoBehaviour {

public static int background = 1;
public static int soundEffects = 1;


    void Start()
    {
        AudioListener.volume = 0;
        soundEffects = data_utility.instance.sound;
        background = data_utility.instance.music;
        AudioListener.volume = 1;
}

public static int ToggleSaveSoundEffectsSettings()
{
    // Stores 1 minus the current field, so 1 becomes 0 and 0 becomes 1; the static field itself is
    // not changed.
    PlayerPrefs.SetInt("SFX",1 - soundEffects);  
    PlayerPrefs.Save();
    return PlayerPrefs.GetInt("SFX");
}

public static int ToggleSaveBackgroundSoundSettings()
{
    PlayerPrefs.SetInt("BackgroundSound",1 - background);
    PlayerPrefs.Save();
    return PlayerPrefs.GetInt("BackgroundSound");
}
}
