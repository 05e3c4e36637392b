/*
 * Moves one object in a straight line to a target over movementTime, then continues the turn
 * through PlayerInput.NextHeroAction or CombatHandler.NextEnemyAction. The one scene instance is
 * driven by the static StartMovement. StartMovement also disables player control and, for hero
 * moves, clears the action button.
 */
using UnityEngine;

public class Mover : MonoBehaviour {

	private Transform objectToMove = null;
	
	private float timeElapsed = 0;
	public float movementTime = 0.3f;
	
	private Vector3 startPosition;
	private Vector3 endPosition;
	
	private bool playerOrder = true;

	private float scale = 1f;

	private static Mover instance;
	// Use this for initialization
	void Start () {
		instance = this;
	}

	public static void StartMovement(Transform target, Vector3 targetPos, bool playerOrder, float startScale)
	{
		instance.playerOrder = playerOrder;
		instance.objectToMove = target;
		instance.startPosition = target.position;
		instance.endPosition = targetPos;
		
		instance.timeElapsed = 0;

		instance.scale = startScale;

		PlayerInput.controlEnabled = false;

		if(playerOrder)
			ActionButton.ClearActionButton();
	}
	
	public static void StartMovement(Transform target, Vector3 targetPos, bool playerOrder)
	{
		StartMovement (target, targetPos, playerOrder, 1f);
	}
	
	// Update is called once per frame
	void Update () {
		if (objectToMove) {
			// Dividing by scale stretches the move, e.g. scale 2 turns a 0.3 s move into 0.6 s.
			timeElapsed += Time.deltaTime/scale;
			objectToMove.position = Vector3.Lerp (startPosition, endPosition, Mathf.Min (1, timeElapsed / movementTime));
			if (timeElapsed >= movementTime) {
				objectToMove = null;
				if (playerOrder)
					PlayerInput.NextHeroAction ();
				else
					CombatHandler.NextEnemyAction ();
			}
		}
	}
}
