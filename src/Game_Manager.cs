/*
 * Runs one level as a state machine over GameStatus: Update turns Game_Complete into rewards and
 * Game_Failed into a load of AdScene, parking each in Halt. Pause, resume, restart, revive and
 * menu handlers switch the dialogue panels, Time.timeScale and ad banners together. Timer reads
 * isCount_Down and writes current_Status through the static instance, and fade_out calls
 * Respawn_dialogue through it. Awake picks the car from Store_Manager.current_vehicle_no; the car
 * is activated 0.1 s after Start, and its Animator is removed 2.4 s later once the start clock is
 * captured.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Game_Manager : MonoBehaviour {

	public static Game_Manager instance;

	public static bool isPause;
	public GameStatus current_Status;

	public static bool isLevelShow;
	public static bool isLoadingADShow;

	//this only for when display loading(AD) scene
	public static string next_level = string.Empty;
	/// <summary>
	/// When true, level_completed leaves load_levelNumber as it is instead of adding one.
	/// </summary>
	public bool isLastLevel;
	[HideInInspector]
	public int load_levelNumber;

	public static int score;

	public string menuLevelName = "menu";

	private void OnEnable()
	{
		instance = this;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}


	void Awake(){
		// Done in Awake so current_car is already set when Start and its delayed calls use it.
		enable_car ();
		current_Status = GameStatus.Game_Play; // Start Game
	}


	// Use this for initialization
	void Start () {
		
		// Static fields keep their values across scene loads, so whatever a previous level left,
		// such as a timeScale of 0.2 or 0, is cleared here.
		Time.timeScale = 1f;
		isPause = false;
		isLevelShow = false;
		isLoadingADShow = false;
		next_level = string.Empty;

		gamePlayDialogue.SetActive (true);
		pauseDialogue.SetActive (false);
		completeDialogue.SetActive (false);
		failedDialogue.SetActive (false);


		if (PlayerPrefs.HasKey ("scores")) {
			score = PlayerPrefs.GetInt ("scores");
		}

		Invoke ("find_player_car", 0.1f);

		load_levelNumber = Application.loadedLevel;

		hide_allAds ();
	}

	void hide_allAds ()
	{
		hide_LargeBanner ();
		Hide_smallBanner ();

		AdsManager.Instance.hideNativeAds ();
	}

	/// <summary>
	/// Restarts the level without reloading the scene: it repeats Start's resets, returns the car
	/// to StartCheckPoint, restores one revive chance, restarts isRespawnDelay and rewinds the
	/// timer.
	/// </summary>
	void reset_all ()
	{
		Time.timeScale = 1f;
		isPause = false;
		isLevelShow = false;
		isLoadingADShow = false;
		next_level = string.Empty;
		gamePlayDialogue.SetActive (true);
		pauseDialogue.SetActive (false);
		completeDialogue.SetActive (false);
		failedDialogue.SetActive (false);
		if (respawnDialogue) {
			respawnDialogue.SetActive (false);
		}

		current_car.GetComponent<RCCCarControllerV2> ().spawn_point = GameObject.Find ("StartCheckPoint").transform;

		reset_chance = 1;
		current_car.GetComponent<RCCCarControllerV2>().resetCar_at_CheckPoint ();
		StartCoroutine ("isRespawnDelay");

		reset_time ();
		current_Status = GameStatus.Game_Play;
		hide_allAds ();
	}

	/// <summary>
	/// Rewinds the clock to the values remove_comp captured and restarts the countdown; it does
	/// nothing unless Timer has set isTimeBased, and it gives 0:0 if remove_comp has not run yet.
	/// </summary>
	void reset_time ()
	{
		if (isTimeBased) {
			Timer.timer_instance.minutes = start_min;
			Timer.timer_instance.seconds = start_Sec;
			isCount_Down = true;
		}
	}

	[HideInInspector]
	public GameObject current_car;
	/// <summary>
	/// Indexed by Store_Manager.current_vehicle_no; an index past the end throws
	/// IndexOutOfRangeException in enable_car.
	/// </summary>
	public GameObject[] all_vehicles;
	void enable_car ()
	{
		if (all_vehicles [Store_Manager.current_vehicle_no]) {
			current_car = all_vehicles [Store_Manager.current_vehicle_no];
		} else {
			current_car = GameObject.FindGameObjectWithTag ("Player");
		}
	}
	[HideInInspector]
	public bool isTimeBased;
	[HideInInspector]
	public bool isCount_Down;
	float start_min;
	float start_Sec;
	/// <summary>
	/// Activates the chosen car, points its spawn at StartCheckPoint and calls switch_control once,
	/// which moves vehicle_control_number from 1 to 2, so play begins with accelerometer steering.
	/// </summary>
	void find_player_car ()
	{
		current_car.SetActive (true);
		Invoke ("remove_comp", 2.4f);
		current_car.GetComponent<RCCCarControllerV2>().spawn_point = GameObject.Find ("StartCheckPoint").transform;
		switch_control ();
	}

	/// <summary>
	/// Runs 2.4 s after find_player_car: it captures Timer's values as the start clock, starts the
	/// countdown and destroys the car's Animator.
	/// </summary>
	void remove_comp ()
	{
		if (isTimeBased) {
			start_min = Timer.timer_instance.minutes;
			start_Sec = Timer.timer_instance.seconds;
			isCount_Down = true;
		}

		Destroy (current_car.GetComponent<Animator> ());
	}

	void popUpAd_pause ()
	{
		AdsManager.Instance.ShowUnityHeyzappApplovin ();
	}

	void popUpAd_failed()
	{
	}

	void popUpAd_complete() {
	}
	void show_smallBanner ()
	{
		AdsManager.Instance.showBanner();
	}
	void Hide_smallBanner ()
	{
		AdsManager.Instance.hideBanner ();
	}

	void show_LargeBanner ()
	{
		AdsManager.Instance.showNativeAds ("large");

	}
	void hide_LargeBanner ()
	{
		AdsManager.Instance.Nativealargedestroy ();
	}


	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Escape toggles pause only during play or pause; while the respawn dialogue is open
			// it declines the revive instead.
			if (current_Status == GameStatus.Game_Play || current_Status == GameStatus.Game_Pause) {
				isPause = !isPause;
				if (isPause) {
					isCount_Down = false;
					current_Status = GameStatus.Game_Pause;
					Time.timeScale = 0f;
					pauseDialogue.SetActive (true);
					gamePlayDialogue.SetActive (false);
					completeDialogue.SetActive (false);
					failedDialogue.SetActive (false);

					popUpAd_pause ();

					show_smallBanner ();
					show_LargeBanner ();

					Time.timeScale = 0f;
					PlaySound.instance.PlayButtonSound ();
				} else {
					isCount_Down = true;
					current_Status = GameStatus.Game_Play;
					Time.timeScale = 1f;
					pauseDialogue.SetActive (false);
					gamePlayDialogue.SetActive (true);
					completeDialogue.SetActive (false);
					failedDialogue.SetActive (false);
					Hide_smallBanner ();
					hide_LargeBanner ();
					PlaySound.instance.PlayButtonSound ();
				}
			} else if (respawnDialogue && respawnDialogue.activeInHierarchy) {
				if (respawnDialogue) {
					respawnDialogue.SetActive (false);
				}
				// The Game_Failed branch further down handles this in the same Update call.
				current_Status = GameStatus.Game_Failed;
				PlaySound.instance.PlayButtonSound ();
			}
		}

		// Each end state is handled once: it is replaced by Halt in the same frame, so later
		// frames match neither branch.
		if (current_Status == GameStatus.Game_Complete) {
			isCount_Down = false;
			// Play slows to a fifth of normal speed; because Invoke counts scaled time, the 1 s
			// delay in level_completed lasts about 5 real seconds before AdScene loads.
			Time.timeScale = 0.2f;
			current_Status = GameStatus.Halt;
			level_completed ();
			level_reward ();
		} else if (current_Status == GameStatus.Game_Failed) {
			isCount_Down = false;
			current_Status = GameStatus.Halt;
			gamePlayDialogue.SetActive (false);
			failedDialogue.SetActive (true);

			Invoke ("load_adScene", 0.2f);
		}

		boost_counter ();


	}

	IEnumerator countScore () {
		yield return new WaitForSeconds (0.5f);
		PlayerPrefs.SetInt ("scores", score);
	}
	void level_completed ()
	{
		// Level_Screen reads this flag in level_selected and Load_level.
		isLoadingADShow = true;
		string level_name = Application.loadedLevelName;

		// For example, build index 3 becomes 4, or stays 3 on the last level.
		if (!isLastLevel)
			load_levelNumber += 1;

		if (data_utility.instance != null)
			data_utility.instance.Unlock_Nextlevel (level_name);
		
		gamePlayDialogue.SetActive (false);
		completeDialogue.SetActive (true);

		Invoke ("load_adScene", 1f);
	}

	void load_adScene ()
	{
		Application.LoadLevel ("AdScene");
	}

	/// <summary>
	/// Adds 5000 cash for Level1, rising to 30000 for Level6; any other scene name adds nothing,
	/// but the data is still saved and then reloaded.
	/// </summary>
	void level_reward ()
	{
		switch (Application.loadedLevelName) {
		case "Level1":
			data_utility.instance.total_cash += 5000;
			break;
		case "Level2":
			data_utility.instance.total_cash += 7000;
			break;
		case "Level3":
			data_utility.instance.total_cash += 10000;
			break;
		case "Level4":
			data_utility.instance.total_cash += 15000;
			break;
		case "Level5":
			data_utility.instance.total_cash += 20000;
			break;
		case "Level6":
			data_utility.instance.total_cash += 30000;
			break;
		}
			
		data_utility.instance.save_data ();
		data_utility.instance.load_file ();
	}

	/// <summary>
	/// Halt is the parked state after an end state has been handled; Respawn_dialogue(true) sets
	/// Game_Revive while the revive prompt is shown.
	/// </summary>
	public enum GameStatus {Game_Play, Game_Pause, Game_Failed, Game_Complete, Game_Revive, Halt};


	public GameObject gamePlayDialogue;
	public GameObject pauseDialogue;
	public GameObject completeDialogue;
	public GameObject failedDialogue;
	public GameObject respawnDialogue;


	/// <summary>
	/// Sets Game_Pause and stops the countdown on every click, but changes panels, ads and
	/// timeScale only when the toggle lands on paused; onResumeClick undoes those changes.
	/// </summary>
	public void onPauseClick() {

		current_Status = GameStatus.Game_Pause;
		isCount_Down = false;
		isPause = !isPause;
		if (isPause) {

			pauseDialogue.SetActive (true);
			gamePlayDialogue.SetActive (false);
			completeDialogue.SetActive (false);
			failedDialogue.SetActive (false);

			popUpAd_pause ();

			show_smallBanner ();
			show_LargeBanner ();

			Time.timeScale = 0f;
		}
			
		PlaySound.instance.PlayButtonSound ();
	}

	public void onResumeClick() {
		
		isCount_Down = true;
		current_Status = GameStatus.Game_Play;
		Time.timeScale = 1f;
		isPause = false;
		pauseDialogue.SetActive (false);
		gamePlayDialogue.SetActive (true);
		completeDialogue.SetActive (false);
		failedDialogue.SetActive (false);
		Hide_smallBanner ();
		hide_LargeBanner ();
		PlaySound.instance.PlayButtonSound ();
	}
		
	/// <summary>
	/// timeScale goes back to 1 first because Invoke counts scaled time; from a paused game the 3 s
	/// start_loading call would otherwise never run.
	/// </summary>
	public void onMenuClick() {

		Time.timeScale = 1f;
		isLevelShow = true;
		next_level = string.Empty;
		if (loading_panel) {
			loading_panel.SetActive (true);
		}
		Invoke ("start_loading", 3f);
		Hide_smallBanner ();
		hide_LargeBanner ();

		PlaySound.instance.PlayButtonSound ();
	}

	void start_loading ()
	{
		Application.LoadLevel (menuLevelName);
	}

	public void onNextClick() {

		Time.timeScale = 1f;
		isLevelShow = true;
		start_loading ();
		Hide_smallBanner ();
		hide_LargeBanner ();
		PlaySound.instance.PlayButtonSound ();
	}
	public void onRestartClick() {

		Time.timeScale = 1f;
		reset_all ();
		PlaySound.instance.PlayButtonSound ();
	}
	public void fbShare()
	{
		Application.OpenURL ("");
	}

	[HideInInspector]
	public int reset_chance = 1;
	[HideInInspector]
	public bool isRespawn = true;
	public void respawn_vehicle() {

		if (isRespawn) {
			isRespawn = false;
			isCount_Down = false;
			current_Status = GameStatus.Halt;

			grant_revive_reward ();

			StartCoroutine ("isRespawnDelay");
		}



	}
	/// <summary>
	/// Counts from 0 to 25 in steps of 0.5, which makes 50 yields of at least one frame each, so
	/// the wait is measured in frames rather than seconds.
	/// </summary>
	IEnumerator isRespawnDelay ()
	{
		float i = 0;
		while (i < 25) {
			i += 0.5f;
			yield return new WaitForSeconds (0f);
		}
		isRespawn = true;
	}

	/// <summary>
	/// Incremented before the switch, so starting from 1 the calls cycle through modes 2, 3, 1, 2;
	/// case 3 sets it to 0 so the next call lands on 1.
	/// </summary>
	int vehicle_control_number = 1;
	public void switch_control() {
		vehicle_control_number++;
		switch (vehicle_control_number) {

		case 1:
			current_car.GetComponent<RCCCarControllerV2> ().useAccelerometerForSteer = false;
			current_car.GetComponent<RCCCarControllerV2> ().steeringWheelControl = false;
			control_switch_Button.sprite = control_switch_sprites [0];
			button_bg_image.SetActive (true);
			break;

		case 2:
			current_car.GetComponent<RCCCarControllerV2> ().useAccelerometerForSteer = true;
			current_car.GetComponent<RCCCarControllerV2> ().steeringWheelControl = false;
			control_switch_Button.sprite = control_switch_sprites [1];
			button_bg_image.SetActive (false);
			break;

		case 3:
			current_car.GetComponent<RCCCarControllerV2> ().useAccelerometerForSteer = false;
			current_car.GetComponent<RCCCarControllerV2> ().steeringWheelControl = true;
			vehicle_control_number = 0;
			control_switch_Button.sprite = control_switch_sprites [2];
			button_bg_image.SetActive (false);
			break;

		}

	}

	public void switch_Camera() {
		current_car.GetComponent<RCCCarCameraConfig> ().switch_current_camera ();
	}
		
	public GameObject watchVideo_Button,respawn_Button;
	
	/// <summary>
	/// fade_out calls this with false when its fill runs out; true opens the revive prompt, false
	/// fails the level and clears the loading label.
	/// </summary>
	public void Respawn_dialogue(bool status) {
		// Stops every coroutine on this object; the revive branch starts isRespawnDelay again so
		// isRespawn does not stay false.
		StopAllCoroutines ();
		if (status) {
			StartCoroutine ("isRespawnDelay");
			current_Status = GameStatus.Game_Revive;
			gamePlayDialogue.SetActive (false);
		} else {
			current_Status = GameStatus.Game_Failed;
			StopAllCoroutines ();
			set_loading_text (loading_text, string.Empty);
		}
		if (respawnDialogue) {
			respawnDialogue.SetActive (status);
		}
	}



	/// <summary>
	/// StopAllCoroutines stops only this component's coroutines, so fade_out's countdown keeps
	/// running while the loading text plays.
	/// </summary>
	public void watch_videoTo_Revice ()
	{
		StopAllCoroutines ();
		set_loading_text (loading_text, string.Empty);
		StartCoroutine ("loadingVideo_text");
		StartCoroutine ("isRespawnDelay");
	}

	public void grant_revive_reward ()
	{
		current_car.GetComponent<RCCCarControllerV2>().resetCar_at_CheckPoint ();
		if (respawnDialogue) {
			respawnDialogue.SetActive (false);
		}

		gamePlayDialogue.SetActive (true);
		reset_time ();
		current_Status = GameStatus.Game_Play;
	}

	public void Revive_chance ()
	{
		reset_chance = 0;
		StartCoroutine ("isRespawnDelay");
		current_car.GetComponent<RCCCarControllerV2>().resetCar_at_CheckPoint ();
		respawnDialogue.SetActive (false);
		gamePlayDialogue.SetActive (true);
		reset_time ();
		current_Status = GameStatus.Game_Play;
	}
	
	public Image control_switch_Button;
	/// <summary>
	/// Needs at least three sprites, one for each switch_control mode: index 0 for mode 1, 1 for
	/// mode 2 and 2 for mode 3.
	/// </summary>
	public Sprite[] control_switch_sprites;
	public GameObject button_bg_image;

	void boost_counter ()
	{
	}
	void boost_fill_amount ()
	{
	}



	public GameObject loading_panel;

	/// <summary>
	/// Runs 51 steps of one yield each: the label cycles Loading with 0 to 3 dots, changing every 3
	/// steps up to step 34, shows Video Not Found! at step 37 and is cleared at step 50.
	/// </summary>
	IEnumerator loadingVideo_text ()
	{
		float i = 0;
		while (i <= 50) {
			
		
			i++;
			if (i == 1) {
				set_loading_text (loading_text, "Loading");
			} else if (i == 4) {
				set_loading_text (loading_text, "Loading.");
			} else if (i == 7) {
				set_loading_text (loading_text, "Loading..");
			} else if (i == 10) {
				set_loading_text (loading_text, "Loading...");
			} else if (i == 13) {
				set_loading_text (loading_text, "Loading");
			} else if (i == 16) {
				set_loading_text (loading_text, "Loading.");
			} else if (i == 19) {
				set_loading_text (loading_text, "Loading..");
			} else if (i == 22) {
				set_loading_text (loading_text, "Loading...");
			} else if (i == 25) {
				set_loading_text (loading_text, "Loading");
			} else if (i == 28) {
				set_loading_text (loading_text, "Loading.");
			} else if (i == 31) {
				set_loading_text (loading_text, "Loading..");
			} else if (i == 34) {
				set_loading_text (loading_text, "Loading...");
			} else if (i == 37) {
				set_loading_text (loading_text, "Video Not Found!");
			} else if (i == 50) {
				set_loading_text (loading_text, string.Empty);
			}

			yield return new WaitForSeconds (0f);
		}
		StopAllCoroutines ();
	}
	public Text loading_text;
	void set_loading_text (Text tex, string st)
	{
		if (tex.gameObject.activeInHierarchy) {
			tex.text = st;
		}
	}
}
