/*
 * Holds a block frozen until the Player stays in contact with it, then releases every constraint
 * and turns on gravity so the block falls. reset_transform puts it back at local position x, y, z
 * with no rotation and freezes it again.
 */
using UnityEngine;

public class rigid_fall : MonoBehaviour {
	int delay;
	public float x, y, z;


	void OnCollisionExit (Collision col)
	{
		if (col.gameObject.CompareTag ("Player")) {
			delay = 0;
		}
	}

	void OnCollisionStay (Collision coll)
	{
		Debug.Log ("coll");
		if (coll.gameObject.CompareTag ("Player")) {

			fall_obj ();
		}
	}


	void fall_obj ()
	{
		gameObject.GetComponent<Rigidbody> ().useGravity = true;
		gameObject.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;
	}

	public void reset_transform ()
	{
		gameObject.GetComponent<Rigidbody> ().useGravity = false;
		transform.localPosition = new Vector3 (x, y, z);
		transform.localRotation = Quaternion.identity;
		freez_rig ();
	}

	void freez_rig ()
	{
		gameObject.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ |RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
	}
}
