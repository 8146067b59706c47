/*
 * When an object tagged Player enters this trigger, it activates upcoming_objects if that object
 * is assigned.
 */
using UnityEngine;

public class environment_activator : MonoBehaviour {

	public GameObject disable_objects, upcoming_objects;

	void OnTriggerEnter (Collider coll)
	{
		if (coll.gameObject.CompareTag ("Player")) {
			if (upcoming_objects) {
				upcoming_objects.SetActive (true);
			}
		}
	}
}
