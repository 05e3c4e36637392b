/*
 * Heals its owner by regenerationRate on each turn event. A hero owner heals only while it has
 * actions left and the enemy queue is not empty. An enemy owner heals only while it is first in
 * CombatHandler.enemyQueue. In both cases health must be below maximum.
 */
using UnityEngine;

public class Regeneration : TurnSkill {
	Enemy enemy;
	public int regenerationRate = 1;

	public override void InitSkill () {
		base.InitSkill ();
		enemy = GetComponent<Enemy> ();
	}

	public override void GetSkillDesc () {
		base.GetSkillDesc ();
		skillName = "Regeneration";
		skillDesc = "Regenerate 1 hp per moment";
		skillIcon = Resources.Load<Sprite> ("icons_ref");
	}

	public override void TurnAction () {
		base.TurnAction ();
		if ((transform.CompareTag ("Player") && CombatHandler.currentPlayerActions > 0 && CombatHandler.enemyQueue.Count > 0) || 
			(!transform.CompareTag ("Player") &&  enemy != null && CombatHandler.enemyQueue.IndexOf (enemy) == 0)) {
			if (character.currentHealth < character.maxHealth) {
				// The check comes before the add, so a rate above 1 can overshoot; with rate 1,
				// health stops exactly at maxHealth.
				character.currentHealth += regenerationRate;
				Notificator.AddNewNotify (regenerationRate, character.transform.position, Color.green);
			}
		}
	}
}
