/*
 * Passive skill that, on init, switches every chest in the scene whose roll is below its
 * damageChance to the trapped sprite.
 */
using UnityEngine;

public class TrapDetection : PassiveSkill {

	public override void GetSkillDesc ()
	{
		base.GetSkillDesc ();
		skillName = "Trap Detection";
		skillDesc = "Identifies trapped chests";
	}

	public override void InitSkill ()
	{
		base.InitSkill ();
		Chest[] chests = FindObjectsOfType<Chest>();
		foreach (Chest chest in chests) {
			if(chest.chance < chest.damageChance)
			{
				chest.GetComponent<SpriteRenderer>().sprite = chest.trappedChest;
			}
		}
	}

}
