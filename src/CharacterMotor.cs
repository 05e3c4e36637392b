/*
 * Turns the hero's clicks into moves and attacks during combat, and ends the game when the hero
 * dies. ProcessClick measures the distance to the clicked room, or to a clicked wall's parent
 * room. It drops the click if a wall lies on the straight path, then picks one of three outcomes:
 * a single-room step, a multi-room dash along a clear row or column, or an attack on an adjacent
 * enemy. Each outcome spends CombatHandler.currentPlayerActions. Start must run first, so that
 * character is set and Death is hooked to deathAction.
 */
using UnityEngine;

public class CharacterMotor : MonoBehaviour {
	[HideInInspector]
	public Character character;

	public bool isCombat = true;

	void Start () {
		character = GetComponent<Character> ();
		character.deathAction += Death;
	}

	/// <summary>
	/// Refuses an occupied room. Otherwise it starts the move and charges one action, and callers
	/// pay any extra cost for longer moves beforehand.
	/// </summary>
	public void ProcessMovement (Transform targetRoom, float scale) {
		if (targetRoom.GetComponent<Room>().content != null) {
			return;
		}

		Mover.StartMovement (transform, targetRoom.transform.position, true, scale);
		CombatHandler.currentPlayerActions--;
    }

	public void ProcessClick (Transform targetObject) {
		float movementDist = 0;
		// A wall is a child of its room, so a clicked wall resolves to the parent room's position.
		if (targetObject.CompareTag("wall")) {
			movementDist = Vector3.Distance (transform.position, targetObject.parent.position);
		}
		else {
			movementDist = Vector3.Distance (transform.position, targetObject.position);
		}

		// Adjacent means within one room, which allows a plain step or an attack.
		bool isIntereactable = movementDist <= 1;
		bool isTargetable = false;

		// A distance of 0 means the hero's own room was clicked; it is logged and ignored.
		if (movementDist > 0) {
			Vector3 targetPos;
			if (targetObject.CompareTag("wall")) {
				targetPos = targetObject.parent.position;
			}
			else {
				targetPos = targetObject.position;
			}

			// Any wall on the straight path cancels the click before any action is spent.
			RaycastHit2D isWall = Physics2D.Linecast ((Vector2)transform.position, (Vector2)targetPos, 1 << LayerMask.NameToLayer ("wall"));
			if (isWall.collider) {
				return;
			}

			// An enemy on the path blocks multi-room dashes, but a single adjacent step still goes
			// through the isIntereactable branch.
			RaycastHit2D isBlocked = Physics2D.Linecast ((Vector2)transform.position, (Vector2)targetPos, 1 << LayerMask.NameToLayer ("enemy"));
			if (isBlocked.collider) {
				isTargetable = false;
			}
			else {
				isTargetable = true;
			}
		}
        else
        {
            Debug.Log("Too far");
            return;
        }

		switch (targetObject.tag) {
		case "wall":
			if (isIntereactable) {
				ProcessMovement (targetObject.parent, 1);
			}
			else if (isTargetable &&
                     movementDist <= CombatHandler.currentPlayerActions &&
                     Utility.isOrthogonal(transform.position, targetObject.parent.position)) {
				// Worked example: a dash of 3 rooms with 3 actions subtracts 2 here, and
				// ProcessMovement subtracts the last 1.
				CombatHandler.currentPlayerActions -= (int)movementDist-1;
				ProcessMovement (targetObject.parent, movementDist);
			}
			break;
		case "room":
			if (isIntereactable) {
				ProcessMovement (targetObject, 1);
			}
			else if (isTargetable &&
                     movementDist <= CombatHandler.currentPlayerActions &&
                     Utility.isOrthogonal(transform.position, targetObject.position)) {
				CombatHandler.currentPlayerActions -= (int)movementDist-1;
				ProcessMovement (targetObject, movementDist);
			}
			break;
		case "enemy":
			Character target = targetObject.GetComponent<Character> ();
			// Attacks need an adjacent target; a farther enemy click does nothing.
			if (character && target && isIntereactable) {
				character.Attack (target);
				// Attacking uses up the hero's attack actions, reduced by the character's attack
				// speed bonus.
				CombatHandler.RemoveAttackActions (character.attackSpeedBonus);
			}
			break;
		}
        Debug.Log("Interacting with object in " + movementDist);
	}

	/// <summary>
	/// On the hero's death, input is switched off, the hero object is hidden and the game-over
	/// window opens.
	/// </summary>
	void Death (Transform target) {
		PlayerInput.controlEnabled = false;
		gameObject.SetActive (false);
		GameOverWindow.ShowGameOverWindow ();
	}
}
