/*
 * Lets the hero pick a room and then gives back part of the damage that comes from that room's
 * direction, until the hero leaves the current room. AffectTarget stores the unit direction to the
 * chosen room and the hero's position. It then hooks TurnAction into the static per-turn event and
 * DefenseAction into the character's damage-taken event. DefenseAction adds health back rather
 * than stopping the hit. TurnAction unhooks DefenseAction and clears the flag once the hero's
 * position differs from the stored one.
 */
using UnityEngine;

public class Barricade : TargetSkill {
	private Character character;

	private bool blockIsActive = false;
	private Vector3 blockDirection = new Vector3 (0, 0);
	public float blockingRate = 0.75f;

	private Vector3 blockPosition = new Vector3 (0, 0);

	public override void InitSkill () {
		base.InitSkill ();
		// Limits the base class's screen raycast to room colliders, so only a room can be picked
		// as the side to guard.
		layerToDetect = "room";
		character = GetComponent<Character> ();
	}

	public override void GetSkillDesc () {
		base.GetSkillDesc ();
		skillName = "Barricade";
		// The percentage shown is truncated, so a rate of 0.75 reads as 75%.
		skillDesc = string.Format("Enter defensive state, which allows you to block {0}% of damage from certain side", (int)(blockingRate*100));
		skillIcon = Resources.Load<Sprite> ("Icons/Skills/Active/Barricade");
	}

	public override bool AffectTarget (Vector3 pos) {
		base.AffectTarget (pos);
		if (target) {
			blockIsActive = true;
			blockDirection = (target.position - transform.position).normalized;
			// The block lasts while the hero stays here; TurnAction ends it once the hero moves.
			blockPosition = transform.position;
			Character.processTurn += TurnAction;
			// A cast while the block stands keeps a single handler.
			character.processTakingDamage -= DefenseAction;
			character.processTakingDamage += DefenseAction;
			return true;
		}
		return false;
	}

	void DefenseAction (Character damageDealer) {
		if (!damageDealer) {
			return;
		}
		// Only an attacker lying in exactly the stored direction counts: with the guarded room to
		// the right, (1,0,0), an attacker one or three rooms to the right matches, but one
		// diagonal to it does not.
		if ((damageDealer.transform.position - transform.position).normalized == blockDirection && blockIsActive) {
			// Worked example: an attacker with pureDamage 10 and a rate of 0.75 gives back
			// (int)7.5 = 7 health.
			character.currentHealth += (int)(damageDealer.pureDamage * blockingRate);
		}
	}

	void TurnAction () {
		if (blockPosition != transform.position && blockIsActive) {
			character.processTakingDamage -= DefenseAction;
			blockIsActive = false;
		}
	}

	void RemoveSkill () {
		character.processTakingDamage -= DefenseAction;
	}
}
