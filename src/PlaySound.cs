using UnityEngine;

/// <summary>
/// The buttons' sound, played from this object's AudioSource while sound effects are on.
/// </summary>
public class PlaySound : MonoBehaviour {

	public static PlaySound instance;

	void Awake () {
		instance = this;
	}

	public void PlayButtonSound ()
	{
		if (AudioSetting.soundEffects == 1) {
			GetComponent<AudioSource> ().Play ();
		}
	}
}
