/*
 * Shrinks the main camera's orthographic view to size one during Awake.
 */
using UnityEngine;

public class HeroAdjustment : MonoBehaviour {
	void Awake ()
	{
		Camera.main.orthographicSize = 1f;
	}
}
