/*
 * Runs one enemy's behaviour in turn-based combat. Awake scales its health, damage and coin reward
 * from the hero's current strength and the floor number. Each NextAction call spends actions:
 * attack an adjacent hero, step toward a hero in view, chase the last remembered room, or roam to
 * a neighbouring room. suspiciousRoom carries the chase target between calls, and currentActions
 * falls until RefreshActions restores it. Death pays the reward and removes the enemy from the
 * static queue.
 */
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour {
	[HideInInspector]
	public int currentActions;

	private Character hero;
	private Character character;
	private int reward;

	[HideInInspector]
	public bool cancelTurn;

	/// <summary>
	/// Room the enemy heads for. It is set on sight of the hero or by roaming, and it survives
	/// losing sight.
	/// </summary>
	private Transform suspiciousRoom;

	/// <summary>
	/// When set, TryReachRoom moves through blocking walls unless the hero is in the target room.
	/// </summary>
	public bool ignoreWalls;

	// Parameters
	public int maxActions = 1; // Initial amount of actions
	public float healthMultiplier = 0.5f;
	public float damageMultiplier = 0.15f;
	public int dangerLevel = 1;
	/// <summary>
	/// Rooms listed here are ranked below unvisited ones when roaming, and a later index wins among
	/// them.
	/// </summary>
	public List<Transform> roomsHistory = new List<Transform>();

	public void RemoveAttackActions (int bonus) {
		// Worked example: maxActions 2, bonus 1, currentActions 2 gives 2 - 2 + 1 = 1; the result
		// never drops below 0.
		currentActions = Mathf.Max (0, currentActions - maxActions + bonus);
	}

	void Awake() {
		hero = GameObject.FindGameObjectWithTag ("Player").GetComponent<Character> ();
		currentActions = maxActions;
		character = GetComponent<Character> ();
		// Drops any handlers attached before Awake, so Death starts as the only one.
		character.deathAction = null;
		character.deathAction += Death;
		// Worked example: hero maxHealth 20, pureDamage 5, 2 active and 1 passive skills, floor 1
		// gives 20 + 20 + 10 + 5 + 5 = 60, halved to 30.
		float preSum = hero.maxHealth + hero.pureDamage*4 + hero.activeSkills.Count*5 + hero.passiveSkills.Count*5 + CombatHandler.floor*5;
		preSum = preSum / 2;
		character.maxHealth = (int)(preSum * healthMultiplier);
		character.currentHealth = character.maxHealth;
		// With the default multipliers, 30 gives maxHealth 15 and pureDamage (int)4.5 = 4, so
		// reward is 15 + 8 = 23.
		character.pureDamage = (int)(preSum * damageMultiplier);
		reward = character.maxHealth + character.pureDamage*2;
	}

	/// <summary>
	/// Returns false only when no actions are left. A cancelled or normal action still returns
	/// true.
	/// </summary>
	public bool NextAction () {
		cancelTurn = false;
		if (currentActions > 0) {
			if (Character.processTurn != null) {
				// The static turn event fires once per enemy action, before the enemy decides what
				// to do.
				Character.processTurn ();
			}

			if (cancelTurn) {
				return true;
			}

			if (HeroOnSight ()) {
				// Remembering the hero's room lets the chase continue after the hero leaves sight.
				suspiciousRoom = hero.currentRoom.transform;
				if (Vector3.Distance (transform.position, hero.transform.position) <= 1) {
					character.Attack (hero);
					RemoveAttackActions (character.attackSpeedBonus);
				}
				else {
					// HeroOnSight requires a shared row or column, so this normalized difference
					// is a one-room step along an axis.
					Vector3 diff = (hero.transform.position - transform.position).normalized;
					Mover.StartMovement (transform, transform.position + diff, false);
					currentActions--;
				}
			}
			else if (suspiciousRoom && CanRotateRoom(suspiciousRoom)) {
				// Arrival is judged within 0.1 units; once there, the room is dropped and roaming
				// picks a new one.
				if (Vector3.Distance (transform.position, suspiciousRoom.position) > 0.1f) {
					TryReachRoom (suspiciousRoom);
				}
				else {
					suspiciousRoom = null;
					RandomRoaming ();
				}
			}
			else {
				// A room the enemy may not turn is forgotten, so roaming picks another one.
				suspiciousRoom = null;
				RandomRoaming ();
			}

			return true;
		}
		return false;
	}

	bool CanRotateRoom (Transform target) {
		// A ray one unit long finds a wall toward the target, and the move is refused only when
		// that wall's room is locked.
		RaycastHit2D ray = Physics2D.Raycast ((Vector2)transform.position, (Vector2)target.position - (Vector2)transform.position, 1, 1 << LayerMask.NameToLayer ("wall"));
		if (ray.collider && ray.transform.parent.GetComponent<Room>().locked) {
			return false;
		}
		return true;
	}

	void RandomRoaming() {
		// A pending target is pursued before new rooms are looked for.
		if (suspiciousRoom) {
			TryReachRoom (suspiciousRoom);
			return;
		}
		List<Transform> roomsWithoutContent = new List<Transform> ();
		List<Transform> roomsWithContent = new List<Transform> ();
		List<Transform> allRooms = new List<Transform> ();
		int[] xDir = { 1, -1, 0, 0 };
		int[] yDir = { 0, 0, 1, -1 };
		// Each probe starts at z = -10 above a neighbouring cell and points into the scene, so the
		// 2D ray intersection finds the room collider there.
		Ray ray = new Ray(new Vector3(0, 0, -10), new Vector3(0, 0, 1));
		for (int i = 0; i < 4; i++) {
			ray.origin = transform.position + new Vector3 (xDir [i], yDir [i], -10);
			RaycastHit2D rayHit = Physics2D.GetRayIntersection (ray, 30, 1 << LayerMask.NameToLayer ("room"));
			if (rayHit.collider) {
				// Rooms holding another enemy are never chosen.
				if (rayHit.transform.GetComponent<Room> ().content && rayHit.transform.GetComponent<Room> ().content.CompareTag ("enemy")) {
					continue;
				}
				RaycastHit2D ifWallBetween = Physics2D.Raycast ((Vector2)transform.position, (Vector2)rayHit.transform.position - (Vector2)transform.position, 1, 1 << LayerMask.NameToLayer ("wall"));
				if (ifWallBetween.collider && ifWallBetween.transform.parent.GetComponent<Room>().locked) {
					continue;
				}
				if (roomsHistory.Contains (rayHit.transform)) {
					roomsWithContent.Add (rayHit.transform);
				} else {
					roomsWithoutContent.Add (rayHit.transform);
				}
				allRooms.Add (rayHit.transform);
			}
		}

		// Unvisited rooms win over visited ones.
		if (roomsWithoutContent.Count > 0) {
			if (roomsWithoutContent.Count > 1) {
				int maxIndex = 0;
				for (int i = 0; i < roomsWithoutContent.Count; i++) {
					// Worked example: candidates 2, 3 and 4 units from the hero drop the 4-unit
					// room, then one of the other two is picked at random. A tie keeps the earlier
					// index.
					if (Vector3.Distance (roomsWithoutContent [i].position, hero.transform.position) > Vector3.Distance (roomsWithoutContent [maxIndex].position, hero.transform.position)) {
						maxIndex = i;
					}
				}
				roomsWithoutContent.RemoveAt (maxIndex);
			}

			int randIndex = Random.Range (0, roomsWithoutContent.Count);
			suspiciousRoom = roomsWithoutContent [randIndex];
		}
		else if (roomsWithContent.Count > 0) {
			int maxWaitIndex = 0;

			if (roomsWithContent.Count > 1) {
				int maxIndex = 0;
				for (int i = 0; i < roomsWithContent.Count; i++) {
					if (Vector3.Distance (roomsWithContent [i].position, hero.transform.position) > Vector3.Distance (roomsWithContent [maxIndex].position, hero.transform.position)) {
						maxIndex = i;
					}
				}
				roomsWithContent.RemoveAt (maxIndex);
			}

			for (int i = 0; i < roomsWithContent.Count; i++) {
				// Among the remaining visited rooms, the one listed latest in roomsHistory is
				// chosen.
				if (roomsHistory.IndexOf(roomsWithContent[i]) > roomsHistory.IndexOf (roomsWithContent[maxWaitIndex])) {
					maxWaitIndex = i;
				}
			}
			suspiciousRoom = roomsWithContent [maxWaitIndex];
		}
		if (suspiciousRoom) {
			TryReachRoom (suspiciousRoom);
		}
		else {
			// With no reachable neighbour, the enemy gives up its remaining actions and hands
			// control to the next enemy.
			currentActions = 0;
			CombatHandler.NextEnemyAction ();
		}
	}

	void TryReachRoom(Transform room) {
		int layer = gameObject.layer;
		// Layer 2 is Unity's built-in Ignore Raycast layer, so the linecast cannot hit this
		// enemy's own collider; the old layer is restored right after.
		gameObject.layer = 2;

		RaycastHit2D isWall = Physics2D.Linecast ((Vector2)transform.position, (Vector2)room.position, 1 << LayerMask.NameToLayer ("wall") | 1 << LayerMask.NameToLayer ("enemy"));

		gameObject.layer = layer;
		// A clear path, or an ethereal enemy whose target room does not hold the hero, gives a
		// one-room step.
		if (!isWall.collider || (ignoreWalls && room.GetComponent<Room>().content != hero.transform)) {
			Vector3 diff = (room.transform.position - transform.position).normalized;
			Mover.StartMovement (transform, transform.position + diff, false);
		}
		else {
			// Another enemy in the way makes this one forget the target and roam. Returning here
			// skips the decrement, so any action spent comes from the nested call.
			if (isWall.transform.CompareTag ("enemy")) {
				suspiciousRoom = null;
				RandomRoaming ();
				return;
			}
			else if (Vector3.Distance (transform.position, isWall.transform.position) < 1) {
				// A wall closer than one unit is turned rather than walked through, and the turn
				// still costs an action.
				RotateRoom (isWall.transform.parent);
			}
			else {
				Vector3 diff = (room.transform.position - transform.position).normalized;
				Mover.StartMovement (transform, transform.position + diff, false);
			}
		}
		currentActions--;
	}

	bool HeroOnSight() {
		if (hero == null) {
			return false;
		}
		// Sight needs the hero in the same row or column and no wall or enemy in between.
		if (!Utility.isOrthogonal (hero.transform.position, transform.position)) {
			return false;
		}
		int layer = gameObject.layer;
		gameObject.layer = 2;

		RaycastHit2D isWall = Physics2D.Linecast ((Vector2)transform.position, (Vector2)hero.transform.position, 1 << LayerMask.NameToLayer ("wall") | 1 << LayerMask.NameToLayer ("enemy"));

		gameObject.layer = layer;

		if (isWall.collider) {
			return false;
		}
		return true;
	}

	public void RefreshActions () {
		// Restores the full action count for the next turn.
		currentActions = maxActions;
	}

	void RotateRoom(Transform room) {
		Rotator.StartRotation (room, false);
		// Starts the room turn and plays the room's sound.
		room.GetComponent<Room> ().PlaySound ();
	}

	void Death (Transform target) {
		// The coin reward is paid and announced at the hero's position.
		CombatHandler.coins += reward;
		Notificator.AddNewNotify (reward.ToString (), hero.transform.position, Color.yellow);
		// Clears the room's occupant so others can enter, and removes the enemy from the queue
		// before the object is destroyed.
		character.currentRoom.content = null;
		if (CombatHandler.enemyQueue.Contains (this)) {
			CombatHandler.enemyQueue.Remove (this);
		}
		Destroy (gameObject);
	}
}
