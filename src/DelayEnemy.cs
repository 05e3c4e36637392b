/*
 * Spends a fixed essence cost to move a clicked enemy within CombatHandler.enemyQueue and then
 * passes control to the hero's next action. Targeting is limited to colliders on the enemy layer.
 */
using System.Collections.Generic;
using UnityEngine;

public class DelayEnemy : TargetSkill {
	int cost = 2;
	public override void InitSkill () {
		base.InitSkill ();
		layerToDetect = "enemy";
	}

	public override void GetSkillDesc () {
		base.GetSkillDesc ();
		skillName = "Delay";
		skillDesc = "Moves enemy to the end of queue.";
		// The cost is shown as the skill's extra text, in blue.
		additionalText = cost.ToString();
		addTextColor = Color.blue;
	}

	public override bool CanUseSkill () {
		base.CanUseSkill ();
		return CombatHandler.essence >= cost;
	}

	public override bool AffectTarget (Vector3 pos) {
		base.AffectTarget (pos);
		if (target) {
			Enemy enemy = target.GetComponent<Enemy> ();
			// Removing first keeps the enemy from being listed twice. If it was not in the queue,
			// Remove does nothing and it is still inserted at index 0.
			CombatHandler.enemyQueue.Remove (enemy);
			CombatHandler.enemyQueue.Insert (0, enemy);
			CombatHandler.essence -= cost;
			PlayerInput.NextHeroAction ();
			return true;
		}
		return false;
	}
}
