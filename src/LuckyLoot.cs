/*
 * Passive skill that, on init, disarms each chest in the scene whose roll is below its
 * damageChance, which turns that chest's trap roll into a heal.
 */
using UnityEngine;

public class LuckyLoot : PassiveSkill {
		

	public override void GetSkillDesc ()
	{
		base.GetSkillDesc ();
		skillName = "Looting luck";
		skillDesc = "You will never get trap in chest";
		skillIcon = Resources.Load<Sprite>("Icons/Skills/Passive/Hero/LuckyLoot");
	}
	
	public override void InitSkill ()
	{
		base.InitSkill();
		Chest[] chests = FindObjectsOfType<Chest>();
		foreach (Chest chest in chests) {
			if(chest.chance < chest.damageChance)
				chest.DisarmChest();
		}
	}


}
