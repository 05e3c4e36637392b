/*
 * Lets an enemy grow stronger by consuming corpses. The static corpses list, shared by all
 * instances, collects the transforms passed to this skill's Death. On a turn event where the owner
 * is first in CombatHandler.enemyQueue, each corpse within one unit that still has a visible
 * sprite and no wall in between adds healthBonus health and damageBonus damage. That corpse's
 * sprite is then hidden so it counts once.
 */
using System.Collections.Generic;
using UnityEngine;

public class UndeadAbomination : TurnSkill {
	public static List<Transform> corpses = new List<Transform>();

	public int damageBonus = 1;
	public int healthBonus = 3;

	public override void InitSkill () {
		base.InitSkill ();
		// Every instance's InitSkill empties the shared list, including corpses collected by
		// others.
		corpses.Clear ();
		character.deathAction += Death;
	}

	public override void GetSkillDesc () {
		base.GetSkillDesc ();
		skillName = "Undead Abomination";
		skillDesc = "Consumes undead corpse to become stronger";
	}

	public override void TurnAction () {
		base.TurnAction ();
		// Unity's overloaded comparison makes a destroyed component equal null, so a handler still
		// attached after destruction exits here.
		if (this == null) {
			return;
		}
		if (CombatHandler.enemyQueue.IndexOf (GetComponent<Enemy> ()) != 0) {
			return;
		}
		foreach (Transform corpse in corpses) {
			if (Vector3.Distance (transform.position, corpse.position) <= 1 && corpse.GetComponent<SpriteRenderer>().enabled) {
				RaycastHit2D isWall = Physics2D.Linecast ((Vector2)transform.position, (Vector2)corpse.position, 1 << LayerMask.NameToLayer ("wall"));
				// RaycastHit2D converts to true when a collider was hit, so this means no wall
				// lies between.
				if (!isWall) {
					character.currentHealth += healthBonus;
					// Worked example: health 9 of 10 plus 3 gives 12, and maxHealth rises to 12.
					if (character.currentHealth > character.maxHealth) {
						character.maxHealth = character.currentHealth;
					}
					character.pureDamage += damageBonus;
					corpse.GetComponent<SpriteRenderer> ().enabled = false;
				}
			}
		}
	}

	void Death (Transform target) {
		// The component is disabled, and the transform passed with the death becomes a corpse
		// others can consume.
		enabled = false;
		corpses.Add (target);
	}
}
