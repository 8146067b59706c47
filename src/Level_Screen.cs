/*
 * Drives a level-select screen. Shortly after Start it hides the lock overlay of each of the six
 * levels whose data_utility flag is 1, and, after a completed level, activates the _levels entry
 * named by Game_Manager.next_level. Load_level rejects locked or unused level names; otherwise it
 * shows a loading panel, stores the choice in Store_Manager.selected_level and loads the Store
 * scene four seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level_Screen : MonoBehaviour {

	public GameObject[] _levels;
	public GameObject[] locked_level;

	void Start () {
		
		// The second call is scheduled 0.01 s after the first, so the locks are updated before a
		// level entry is reopened.
		Invoke ("get_unlocked_levels", 0.1f);
		Invoke ("level_selected", 0.11f);
	}
	void get_unlocked_levels ()
	{

		// locked_level is indexed 0 to 5 for Level1 to Level6, so it needs at least six entries.
		if (data_utility.instance.level1 == 1) {
			locked_level [0].SetActive (false);
		}
		if (data_utility.instance.level2 == 1) {
			locked_level [1].SetActive (false);
		}
		if (data_utility.instance.level3 == 1) {
			locked_level [2].SetActive (false);
		}
		if (data_utility.instance.level4 == 1) {
			locked_level [3].SetActive (false);
		}
		if (data_utility.instance.level5 == 1) {
			locked_level [4].SetActive (false);
		}
		if (data_utility.instance.level6 == 1) {
			locked_level [5].SetActive (false);
		}
	}
	void level_selected ()
	{
		if (Game_Manager.isLoadingADShow) {
			// Looked up in _levels, as GameObject.Find skips inactive objects; an empty next_level
			// matches none.
			foreach (GameObject level in _levels) {
				if (level.name == Game_Manager.next_level) {
					level.SetActive (true);
				}
			}
		}
	}
	public GameObject loadingPanel;
	public GameObject more_levels_text;
	/// <summary>
	/// Each case returns early unless that level's flag is 1; Level7 also shows more_levels_text
	/// for one second, and Level8 to Level12 always return.
	/// </summary>
	public void Load_level (string level_name)
	{
		switch (level_name) {
		case "Level1":
			if (data_utility.instance.level1 != 1) {
				return;
			}
			break;
		case "Level2":
			if (data_utility.instance.level2 != 1) {
				return;
			}
			break;
		case "Level3":
			if (data_utility.instance.level3 != 1) {
				return;
			}
			break;
		case "Level4":
			if (data_utility.instance.level4 != 1) {
				return;
			}
			break;
		case "Level5":
			if (data_utility.instance.level5 != 1) {
				return;
			}
			break;
		case "Level6":
			if (data_utility.instance.level6 != 1) {
				return;
			}
			break;
		case "Level7":
                if (data_utility.instance.level7 != 1)
                {
                    return;
                }
                
			if (more_levels_text) {
				more_levels_text.SetActive (true);
			}

			Invoke ("hide_text", 1f);
			break;
		case "Level8":
			return;
		case "Level9":
			return;
		case "Level10":
			return;
		case "Level11":
			return;
		case "Level12":
            return;
        }
        if (loadingPanel) {
			loadingPanel.SetActive (true);
		}
		Store_Manager.selected_level = level_name;
		// Invoke counts scaled time, so the 4 s delay depends on the current timeScale.
		Invoke ("start_level", 4f);

		hide_NativeLarge ();

		// Clearing the flag means only the first level choice after a completed level schedules
		// show_admob_int.
		if (Game_Manager.isLoadingADShow) {
			Game_Manager.isLoadingADShow = false;
			Invoke ("show_admob_int", 0.2f);

		}

		PlaySound.instance.PlayButtonSound ();
	}
	void start_level ()
	{
		Application.LoadLevel ("Store");
	}

	void show_admob_int ()
	{
	}

	void hide_text ()
	{
		if (more_levels_text) {
			more_levels_text.SetActive (false);
		} 
	}

	void hide_NativeLarge ()
	{
		AdsManager.Instance.Nativealargedestroy ();
	}
}
