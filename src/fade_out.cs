/*
 * Each time this object is enabled, drains its Image fill from 1 to 0, then tells Game_Manager to
 * close the respawn prompt and fail the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fade_out : MonoBehaviour {

	Image img;
	float fill_amount = 1;
	void OnEnable ()
	{
		fill_amount = 1;
		img = GetComponent<Image> ();
		img.fillAmount = fill_amount;
		StartCoroutine ("_Update");
	}

	IEnumerator _Update ()
	{
		while (fill_amount > 0) {
			fill_amount -= 0.003f;
			img.fillAmount = fill_amount;
			yield return new WaitForSeconds (0f);
		}
		Game_Manager.instance.Respawn_dialogue (false);
		StopAllCoroutines ();
	}
}
