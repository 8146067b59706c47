/*
 * Turns the assigned boost particle object on or off, and does nothing when none is assigned.
 */
using UnityEngine;

public class boost_effect : MonoBehaviour {

	public GameObject boost_particles;

	public void boost_enable (bool status)
	{
		if (boost_particles) {
			boost_particles.SetActive (status);
		}
	}
}
