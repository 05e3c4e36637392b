/*
 * Passive skill granting one extra action point per turn through the shared maxPlayerActions;
 * removal lowers it again and clamps the current points to the new maximum.
 */
using UnityEngine;

public class SpeedUp : PassiveSkill {

	public override void InitSkill ()
	{
		base.InitSkill ();
		CombatHandler.maxPlayerActions ++;
	}

	public override void GetSkillDesc ()
	{
		base.GetSkillDesc ();
		skillName = "Speed Up";
		skillDesc = "Additional AP per turn";
	}

	public override void RemoveSkill ()
	{
		base.RemoveSkill ();
		CombatHandler.maxPlayerActions --;
		if(CombatHandler.currentPlayerActions > CombatHandler.maxPlayerActions)
			CombatHandler.currentPlayerActions = CombatHandler.maxPlayerActions;
	}
}
