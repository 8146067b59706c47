using UnityEngine;

public class finish_line : MonoBehaviour {

	/// <summary>
	/// The level is complete when the Player enters this trigger.
	/// </summary>
	void OnTriggerEnter (Collider coll)
	{
		if (coll.gameObject.CompareTag ("Player")) {
			Game_Manager.instance.current_Status = Game_Manager.GameStatus.Game_Complete;
		}
	}
}
