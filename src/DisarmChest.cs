/*
 * Disarms a chest the hero has walked into. OnTriggerEnter2D remembers the chest. CanUseSkill
 * requires that chest, some essence, a positive damageChance and enabled player control. UseSkill
 * then asks the chest to disarm itself.
 */
using UnityEngine;

public class DisarmChest : ActiveSkill {
	Chest selectedChest;

	public override void GetSkillDesc () {
		base.GetSkillDesc ();
		skillName = "Disarm chest";
		skillDesc = "Disarms trapped chest. Requires 1 detal. If chest was really trapped, you get 1 detal";
	}

    void OnTriggerEnter2D(Collider2D other)
    {
		if (other.CompareTag("chest"))
		{
			selectedChest = other.GetComponent<Chest>();
		}
	}

	public override bool CanUseSkill ()
	{
		base.CanUseSkill ();
		return selectedChest != null && CombatHandler.essence > 0 && selectedChest.damageChance>0 && PlayerInput.controlEnabled;
	}

	public override void UseSkill ()
	{
		base.UseSkill ();
		// Essence is spent only when the chest's DisarmChest returns false.
		if (!selectedChest.DisarmChest ()) {
			CombatHandler.essence--;
		}
		// The chest is forgotten after any attempt, so another try needs a fresh trigger entry.
		selectedChest = null;
	}
}
