/*
 * Active skill whose use calls Rotator.ToggleAngle to switch the direction in which rooms turn.
 */
using UnityEngine;

public class RotationChange : ActiveSkill {
	public override void GetSkillDesc () {
		base.GetSkillDesc ();
		skillName = "Rotation Change";
		skillDesc = "Changes rotation of rooms to opposite";
	}

	public override void UseSkill () {
		base.UseSkill ();
		Rotator.ToggleAngle ();
	}
}
