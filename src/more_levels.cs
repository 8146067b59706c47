/*
 * After Start, counts 0 to 100 in steps of 0.5, 200 frame-yields, then loads the Menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class more_levels : MonoBehaviour {

	void Start () {
		StartCoroutine ("load_menu");
	}

	IEnumerator load_menu ()
	{
		float i = 0;
		while (i < 100) {
			i += 0.5f;
			yield return new WaitForSeconds (0f);
		}
		Application.LoadLevel ("Menu");
	}
}
