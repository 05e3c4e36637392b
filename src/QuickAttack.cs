/*
 * Passive skill that raises the character's attackSpeedBonus by one while held; RemoveSkill takes
 * it back.
 */
using UnityEngine;

public class QuickAttack : PassiveSkill {

	public override void InitSkill ()
	{
		base.InitSkill ();
		character.attackSpeedBonus ++;
	}

	public override void GetSkillDesc ()
	{
		base.GetSkillDesc ();
		skillName = "Quick attack";
		skillDesc = "Save 1 AP, if attack with full AP";
	}

	public override void RemoveSkill ()
	{
		base.RemoveSkill ();
		character.attackSpeedBonus --;
	}
}
