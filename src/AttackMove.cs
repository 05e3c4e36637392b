/*
 * Plays a lunge for an attacker: the object moves halfway toward the target during the first half
 * of time, then back during the second. The one scene instance is reached through the static
 * StartAttackAnim. When the return leg ends, control passes to PlayerInput.NextHeroAction or
 * CombatHandler.NextEnemyAction, depending on who ordered the attack.
 */
using UnityEngine;

public class AttackMove : MonoBehaviour {

	private Vector3 startPosition;
	private Vector3 endPosition;
	private float timeElapsed = 0;
	public float time = 0.3f;
	private bool playerOrder = true;
	private float halfTime;
	
	private Transform objectToMove = null;

	private bool movingForward = true;

	private static AttackMove instance;

	// Use this for initialization
	void Start () {
		instance = this;
		halfTime = time / 2f;
	}

	void StartAttackAnimNonStatic (Transform target, Vector3 targetPos, bool isPlayerOrder)
	{
		playerOrder = isPlayerOrder;
		objectToMove = target;
		startPosition = target.position;
		// The mover's collider stays off for the whole lunge and is re-enabled only when it gets
		// back.
		objectToMove.collider2D.enabled = false;
		
		// The end point is the midpoint, e.g. from (0,0) toward (1,0) gives (0.5,0).
		endPosition = startPosition + (targetPos - startPosition)/2;
		
		timeElapsed = 0;
		
		PlayerInput.controlEnabled = false;

		movingForward = true;
	}

	public static void StartAttackAnim (Transform target, Vector3 targetPos, bool isPlayerOrder)
	{
		instance.StartAttackAnimNonStatic (target, targetPos, isPlayerOrder);
	}


	// Update is called once per frame
	void Update () {
		if (objectToMove) {
			timeElapsed += Time.deltaTime;
			if(movingForward)
				objectToMove.position = Vector3.Lerp (startPosition, endPosition, Mathf.Min (1, timeElapsed / halfTime));
			else
				objectToMove.position = Vector3.Lerp (endPosition, startPosition, Mathf.Min (1, timeElapsed / halfTime));

			if (timeElapsed >= halfTime) {
				if(movingForward)
				{
					movingForward = !movingForward;
					timeElapsed = 0;
				}
				else
				{
					objectToMove.collider2D.enabled = true;
					objectToMove = null;
					if(playerOrder)
						PlayerInput.NextHeroAction ();
					else
						CombatHandler.NextEnemyAction ();
				}					
			}
		}
	}
}
