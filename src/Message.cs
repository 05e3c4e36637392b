/*
 * Floating notice text: disabled at Start, then while active it drifts upward at floatSpeed units
 * per second for messageTime seconds, resets its timer and disables itself for reuse.
 */
using UnityEngine;

public class Message : MonoBehaviour {

	public float messageTime = 0.7f;
	private float currentTime = 0;
	public float floatSpeed = 0.5f;
	private Vector3 offset = new Vector3 (0, 0);

	// Use this for initialization
	void Start () {
		gameObject.SetActive (false);
		offset.y = floatSpeed;
	}
	
	// Update is called once per frame
	void Update () {
		if (currentTime >= messageTime) {
			currentTime = 0;
			gameObject.SetActive(false);
		} else {
			currentTime += Time.deltaTime;
			transform.position += offset*Time.deltaTime;
		}
	}
}
