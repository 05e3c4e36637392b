/*
 * Base for passive skills that react when their character takes damage. InitSkill hooks
 * DefenseAction into processTakingDamage, RemoveSkill unhooks it, and the base DefenseAction does
 * nothing.
 */
using UnityEngine;

public class DefensiveSkill : PassiveSkill {
	public override void InitSkill () {
		base.InitSkill ();
		character.processTakingDamage += DefenseAction;
	}

	public virtual void DefenseAction (Character damageDealer) {
		if (!damageDealer) {
			return;
		}
	}

	public override void RemoveSkill () {
		base.RemoveSkill ();
		character.processTakingDamage -= DefenseAction;
	}
}
