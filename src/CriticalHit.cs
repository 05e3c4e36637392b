/*
 * Adds a chance for an extra hit each time the character deals damage. A roll of 1 to 100 below
 * chance deals a further hit worth pureDamage times damageMultiplier and tags the attack message.
 */
using UnityEngine;

public class CriticalHit : OffensiveSkill {
	public float damageMultiplier = 0.5f;
	public int chance = 15;

	public override void InitSkill () {
		base.InitSkill ();
	}

	public override void GetSkillDesc () {
		base.GetSkillDesc ();
		skillName = "Critical Hit";
		skillDesc = "Chance to deal 150% dmg";
	}

	public override void AttackAction (Character target) {
		base.AttackAction (target);
		int rand = Random.Range (1, 101);
		// The comparison is strict, so with chance 15 only rolls 1 to 14 trigger, which is 14 in
		// 100.
		if (rand < chance) {
			// With the default multiplier of 0.5 and pureDamage 9, the extra hit is (int)4.5 = 4.
			int dmg = (int)(character.pureDamage * damageMultiplier);
			target.TakeDamage (dmg, character, true);
			character.additionalMessage += " (critical)";
		}
	}
}
