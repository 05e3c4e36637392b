/*
 * Pool of floating text notices for damage, heal and reward numbers. Start creates instanceCount
 * messages. Each notice takes the oldest message from the queue, sets its text, colour and
 * position, activates it and re-queues it. So once more than instanceCount notices are showing,
 * the oldest one is reused.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;

public class Notificator : MonoBehaviour {

	private static Notificator instance;
	public Transform messagePrefab;

	public int instanceCount = 100;

	Queue<Text> availableNotificators = new Queue<Text>();
	// Use this for initialization
	void Start () {
		for (int i = 0; i < instanceCount; i++) {
			Transform message = Instantiate (messagePrefab) as Transform;
			message.SetParent(transform);
			availableNotificators.Enqueue(message.GetComponent<Text>());
		}
		instance = this;
	}

	public static void AddNewNotify (int value, Vector3 targetPos, Color color)
	{
		instance.AddNewNotifyNonStatic (value.ToString(), targetPos, color);
	}

	public static void AddNewNotify (string value, Vector3 targetPos, Color color)
	{
		instance.AddNewNotifyNonStatic (value, targetPos, color);
	}

	/// <summary>
	/// Messages are re-enqueued at once, so the queue never runs empty.
	/// </summary>
	void AddNewNotifyNonStatic (string value, Vector3 targetPos, Color color)
	{
		Text message = availableNotificators.Dequeue ();
		message.text = value;
		message.color = color;
		message.transform.position = targetPos;
		message.gameObject.SetActive (true);
		availableNotificators.Enqueue (message);

	}
}
