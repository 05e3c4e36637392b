/*
 * Reflects part of each hit back to the attacker. DefenseAction deals the attacker's pureDamage
 * times damageReturn to that attacker and adds the amount to the owner's attack message.
 */
using UnityEngine;

public class Retaliation : DefensiveSkill {
	public float damageReturn = 0.1f;

	public override void InitSkill () {
		base.InitSkill ();
	}

	public override void GetSkillDesc () {
		base.GetSkillDesc ();
		skillName = "Retaliation";
		skillDesc = "Attacker gets 10% of damage dealt";
	}

	public override void DefenseAction (Character damageDealer) {
		base.DefenseAction (damageDealer);
		// Truncated, so with 0.1 an attacker's pureDamage 9 reflects 0 and 25 reflects 2.
		int dmg = (int)(damageDealer.pureDamage * damageReturn);
		damageDealer.TakeDamage (dmg, character, false);
		character.additionalMessage += " " + dmg.ToString () + " reflected";
	}
}
