using UnityEngine;

/// <summary>
/// The player's progress (open levels, cash) and sound settings, kept in PlayerPrefs; level1 is open
/// from the start.
/// </summary>
public class data_utility : MonoBehaviour {

	public static data_utility instance;

	// 1 means on; read from the keys that AudioSetting's toggles write.
	public int sound, music;
	// 1 means open.
	public int level1, level2, level3, level4, level5, level6, level7;
	public int total_cash;

	void Awake () {
		instance = this;
		load_file ();
	}

	public void load_file ()
	{
		sound = PlayerPrefs.GetInt ("SFX", 1);
		music = PlayerPrefs.GetInt ("BackgroundSound", 1);
		level1 = PlayerPrefs.GetInt ("level1", 1);
		level2 = PlayerPrefs.GetInt ("level2");
		level3 = PlayerPrefs.GetInt ("level3");
		level4 = PlayerPrefs.GetInt ("level4");
		level5 = PlayerPrefs.GetInt ("level5");
		level6 = PlayerPrefs.GetInt ("level6");
		level7 = PlayerPrefs.GetInt ("level7");
		total_cash = PlayerPrefs.GetInt ("total_cash");
	}

	public void save_data ()
	{
		PlayerPrefs.SetInt ("level1", level1);
		PlayerPrefs.SetInt ("level2", level2);
		PlayerPrefs.SetInt ("level3", level3);
		PlayerPrefs.SetInt ("level4", level4);
		PlayerPrefs.SetInt ("level5", level5);
		PlayerPrefs.SetInt ("level6", level6);
		PlayerPrefs.SetInt ("level7", level7);
		PlayerPrefs.SetInt ("total_cash", total_cash);
		PlayerPrefs.Save ();
	}

	public void Unlock_Nextlevel (string level_name)
	{
		// "Level3" opens level4; Level_Screen then looks for the object named "Level4".
		int next = int.Parse (level_name.Substring ("Level".Length)) + 1;
		switch (next) {
		case 2:
			level2 = 1;
			break;
		case 3:
			level3 = 1;
			break;
		case 4:
			level4 = 1;
			break;
		case 5:
			level5 = 1;
			break;
		case 6:
			level6 = 1;
			break;
		case 7:
			level7 = 1;
			break;
		}
		save_data ();
		Game_Manager.next_level = "Level" + next;
	}
}
