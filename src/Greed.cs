/*
 * Raises the character's damage with the coins held. InitSkill stores the starting pureDamage, and
 * Update sets damage each frame to that base plus coins times multiplier.
 */
using UnityEngine;

public class Greed : PassiveSkill {
	public int baseDamage;
	public float multiplier = 0.05f;
	public override void InitSkill () {
		base.InitSkill ();
		baseDamage = character.pureDamage;
	}

	public override void GetSkillDesc () {
		base.GetSkillDesc ();
		skillName = "Greed";
		skillDesc = "Bonus damage for every 20 coins player has";
	}

	void Update () {
		// Truncated, so with multiplier 0.05, 45 coins give (int)2.25 = 2 bonus, which is one
		// point per 20 coins.
		int bonus = (int)(CombatHandler.coins * multiplier);
		character.pureDamage = baseDamage + bonus;
	}
}
