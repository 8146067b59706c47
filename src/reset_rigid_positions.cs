/*
 * Registers itself as the static instance; reset_position returns each non-null fall_objs entry to
 * its rigid_fall starting pose.
 */
using UnityEngine;

public class reset_rigid_positions : MonoBehaviour {
	public static reset_rigid_positions instance;
	public GameObject[] fall_objs;


	void Start () {
		instance = this;

	}

	public void reset_position ()
	{
		foreach (GameObject go in fall_objs) {
			if (go) {
				go.GetComponent<rigid_fall> ().reset_transform ();
			}
		}
	}
}
