/*
 * Moves its object each frame in one of three modes: rotating by x, y, z degrees per second,
 * bobbing its height between center_val and center_val plus ping_pong_val, or, once move_once_ is
 * set, easing its height toward y at a rate set by speed.
 */
using UnityEngine;

public class rotate_ : MonoBehaviour {

	public float x, y, z;

	float delta_val;

	public enum status {rotate, move, move_once};
	public status obj_status;
	public float ping_pong_val;
	public float center_val;

	public float speed;

	[HideInInspector]
	public bool move_once_;
	void Start () {
		move_once_ = false;
	}
	
	void Update () {
		delta_val = Time.deltaTime;
		if (obj_status == status.rotate) {
			transform.Rotate (x * delta_val, y * delta_val, z * delta_val);
		} else if (obj_status == status.move) {
			transform.position = new Vector3(transform.position.x, center_val + 
				Mathf.PingPong(Time.time * 1.2f, ping_pong_val), transform.position.z);
		} else if (obj_status == status.move_once && move_once_) {
				transform.position = Vector3.Lerp (transform.position, new Vector3 (
				transform.position.x, y, transform.position.z), delta_val * speed);
		}
	}
}
