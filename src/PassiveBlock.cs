/*
 * Defensive skill that, when hit, may give back part of the attacker's pureDamage as health and
 * append a blocked note to the attacker's message; evaded attacks are not blocked.
 */
using UnityEngine;

public class PassiveBlock : DefensiveSkill {

	public float damageBlock = 0.3f;
	public float blockChance = 0.3f;

	public override void InitSkill ()
	{
		base.InitSkill ();
	}

	public override void GetSkillDesc ()
	{
		base.GetSkillDesc ();
		skillName = "Block";
		skillDesc = string.Format("{0}% chance to block {1}% of incoming damage",(int) (blockChance * 100), (int) (damageBlock * 100));
		skillIcon = Resources.Load<Sprite>("Icons/Skills/Passive/Hero/PassiveBlock");
	}

	public override void DefenseAction (Character damageDealer)
	{
		base.DefenseAction (damageDealer);
		// Random.Range(0,100) yields 0–99, so a 0.3 chance succeeds on 30 values; e.g. pureDamage
		// 20 restores 6.
		float currentBlock = (float) Random.Range(0, 100)/100;
		if(currentBlock < blockChance && 
		   !damageDealer.additionalMessage.Contains("evaded"))
		{
			character.currentHealth += (int) (damageDealer.pureDamage * (damageBlock));
			damageDealer.additionalMessage += " " + ((int) (damageDealer.pureDamage * (damageBlock))).ToString() + " (blocked)";
		}
	}
}
