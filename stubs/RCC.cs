// Stand-in for the RCC car controller package: no driving here. It keeps the steering modes that the
// game sets, puts the car back at its checkpoint and switches the car's camera views.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
	public Transform spawn_point;
	public bool useAccelerometerForSteer, steeringWheelControl;

	public void resetCar_at_CheckPoint ()
	{
		transform.position = spawn_point.position;
		transform.rotation = spawn_point.rotation;
		GetComponent<Rigidbody> ().velocity = Vector3.zero;
		if (reset_rigid_positions.instance)
			reset_rigid_positions.instance.reset_position ();
	}
}

public class RCCCarCameraConfig : MonoBehaviour
{
	public GameObject[] cameras;
	int current;

	public void switch_current_camera ()
	{
		cameras [current].SetActive (false);
		current = (current + 1) % cameras.Length;
		cameras [current].SetActive (true);
	}
}
