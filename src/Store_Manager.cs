using UnityEngine;

/// <summary>
/// The Store scene: the player picks a vehicle, then plays the level chosen on the level screen.
/// </summary>
public class Store_Manager : MonoBehaviour {

	// Index into Game_Manager.all_vehicles.
	public static int current_vehicle_no;
	// Set by Level_Screen.Load_level.
	public static string selected_level;

	public void select_vehicle (int vehicle_no)
	{
		current_vehicle_no = vehicle_no;
		PlaySound.instance.PlayButtonSound ();
	}

	public void play_level ()
	{
		PlaySound.instance.PlayButtonSound ();
		Application.LoadLevel (selected_level);
	}
}
