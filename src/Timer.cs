/*
 * Counts a level clock down from minutes:seconds while Game_Manager.isCount_Down is true and sets
 * Game_Failed when it reaches 0:0. Start registers the instance and marks the level as time-based,
 * which lets Game_Manager capture and rewind the start values.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {
	public static Timer timer_instance;

	[HideInInspector]
	public Text timer_text;
	public float minutes = 5;
	public float seconds;
	float miliseconds;

	AudioSource main_camera;
	void Start ()
	{
		timer_instance = this;
		Game_Manager.instance.isTimeBased = true;

		timer_text = GameObject.Find ("timer_text").GetComponent<Text> ();
		main_camera = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<AudioSource> ();
	}

	void Update () {
		if (Game_Manager.instance.isCount_Down) {
			if (miliseconds <= 0) {
				if (seconds <= 0) {
					if (minutes <= 0) {
						Game_Manager.instance.isCount_Down = false;
						Game_Manager.instance.current_Status = Game_Manager.GameStatus.Game_Failed;
						if (main_camera) {
							main_camera.pitch = 1;
						}
						return;
					} else {
						minutes -= 1;
						seconds = 59;
					}
				} else if (seconds >= 0) {
					seconds -= 1;
					if (main_camera) {
						if (minutes == 0 && seconds == 40) {
							main_camera.pitch = 1.5f;
						}
					}
				}
				miliseconds = 100;
			}



			// miliseconds runs from 100 to 0 over one second of scaled time; each time it reaches
			// 0 one second is taken off, borrowing a minute at 0 seconds, so 1:0 becomes 0:59.
			miliseconds -= Time.deltaTime * 100;
			if (timer_text) {
				timer_text.text = string.Format ("{0}:{1}", minutes, seconds);
			} else {
				Game_Manager.instance.isCount_Down = false;
				Debug.Log ("timer_text not Found!");
			}
		}
	}
}
