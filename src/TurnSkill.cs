/*
 * Base for passive skills that act on turn events. InitSkill hooks TurnAction into the static
 * Character.processTurn and Death into the owner's deathAction. Death, or a direct RemoveSkill,
 * unhooks TurnAction.
 */
using UnityEngine;

public class TurnSkill : PassiveSkill {
	public override void InitSkill () {
		base.InitSkill ();
		Character.processTurn += TurnAction;
		character.deathAction += Death;
	}

	public virtual void TurnAction () {
		
	}

	void Death (Transform target) {
		RemoveSkill ();
	}

	public override void RemoveSkill () {
		base.RemoveSkill ();
		Character.processTurn -= TurnAction;
	}
}
