/*
 * Base for passive skills that act when their character deals damage. InitSkill hooks AttackAction
 * into processDealingDamage and RemoveSkill unhooks it.
 */
using UnityEngine;

public class OffensiveSkill : PassiveSkill {
	public override void InitSkill () {
		base.InitSkill ();
		character.processDealingDamage += AttackAction;
	}

	public virtual void AttackAction (Character target) {

	}

	public override void RemoveSkill () {
		base.RemoveSkill ();
		character.processDealingDamage -= AttackAction;
	}
}
