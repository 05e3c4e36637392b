using UnityEngine;

/// <summary>
/// Undoes a hit by restoring the health saved before it.
/// </summary>
public class Evasion : DefensiveSkill {
	public int health;
	public int chance = 15;

	public override void InitSkill () {
		base.InitSkill ();
		health = character.currentHealth;
	}

	public override void GetSkillDesc () {
		base.GetSkillDesc ();
		skillName = "Evasion";
		skillDesc = "15% chance to evade attack";
	}

	public override void DefenseAction (Character damageDealer) {
		base.DefenseAction (damageDealer);
		if (!damageDealer) {
			return;
		}
		// Only a drop in health counts as a hit. The stored value is taken after every hit, so a heal
		// before the next one is not undone by an evasion.
		if (health > character.currentHealth) {
			int rand = Random.Range (1, 101);
			// Strict check gives 14% with chance 15, and blocked hits are never evaded.
			if (rand < chance && !damageDealer.additionalMessage.Contains("blocked")) {
				character.currentHealth = health;
				damageDealer.additionalMessage += " (evaded)";
			}
		}
		health = character.currentHealth;
	}
}
