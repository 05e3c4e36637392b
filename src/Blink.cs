/*
 * Teleports the hero to an empty room in the same row or column within maxDistance rooms. The move
 * costs one action plus essence equal to the truncated distance. CanUseSkill only checks that some
 * essence is left, and AffectTarget checks the full cost before it moves the hero and hands
 * control back through PlayerInput.NextHeroAction.
 */
using UnityEngine;

public class Blink : TargetSkill {
	public int maxDistance = 3;
	public override void InitSkill () {
		base.InitSkill ();
		layerToDetect = "room";
	}

	public override void GetSkillDesc () {
		base.GetSkillDesc ();
		skillName = "Blink";
		skillDesc = "Teleports up to 3 rooms away. Cost is proportional to distance.";
		additionalText = "1*";
		addTextColor = Color.blue;
	}

	public override bool CanUseSkill () {
		base.CanUseSkill ();
		// This is a coarse gate; the exact essence cost depends on the distance and is checked in
		// AffectTarget.
		return CombatHandler.currentPlayerActions >= 1 && CombatHandler.essence > 0;
	}

	public override bool AffectTarget (Vector3 pos) {
		base.AffectTarget (pos);
		if (target) {
			float dist = Vector3.Distance (target.position, transform.position);
			// The float distance is compared with essence, so a jump of 2 rooms needs at least 2
			// essence and a failed check spends nothing.
			if (Vector3.Distance (target.position, transform.position) <= maxDistance
			    && target.GetComponent<Room>().content == null && CombatHandler.essence >= dist
				&& RoomOnLine(target)) {
				transform.position = target.position;
				// Clamped so a teleport with no actions left cannot drive the count below zero.
				CombatHandler.currentPlayerActions = Mathf.Max (0, CombatHandler.currentPlayerActions - 1);
				CombatHandler.essence -= (int)dist;
				PlayerInput.NextHeroAction ();
				return true;
			}
			return false;
		}
		return false;
	}

	bool RoomOnLine (Transform target) {
		// Same row or column within 0.1 units, so diagonal rooms are refused.
		return Mathf.Abs (target.transform.position.x - transform.position.x) < 0.1f || Mathf.Abs (target.transform.position.y - transform.position.y) < 0.1f;
	}
}
