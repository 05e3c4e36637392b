/*
 * Offensive skill that adds bonus damage to each attack, scaled by how many queued enemies the
 * hero can see. AttackAction counts enemies through EnemyOnSight, which needs rough row or column
 * alignment and an unobstructed line to the enemy.
 */
using UnityEngine;

public class Adrenaline : OffensiveSkill {

	public float damagePerEnemy = 0.1f;

	public override void GetSkillDesc ()
	{
		base.GetSkillDesc ();
		skillName = "Adrenaline";
		skillDesc = "The more enemies hero see, the more damage he deals";
	}


	public override void AttackAction (Character target)
	{
		base.AttackAction (target);

		int enemyNumber = 0;
		foreach (Enemy enemy in CombatHandler.enemyQueue) {
			if(EnemyOnSight(enemy))
				enemyNumber ++;
		}

		// Example: three visible enemies, 0.1 per enemy and pureDamage 25 give about 7.5, which
		// the int cast truncates to 7.
		int bonusDamage = (int) (enemyNumber * damagePerEnemy * character.pureDamage);
		target.TakeDamage(bonusDamage, character, true);
	}

	private bool EnemyOnSight(Enemy enemy)
	{
		// An enemy counts only if it lies within 0.1 of the hero on at least one axis, so diagonal
		// positions are rejected.
		if(Mathf.Abs(enemy.transform.position.x - transform.position.x) >= 0.1f &&
		   Mathf.Abs(enemy.transform.position.y - transform.position.y) >= 0.1f)
			return false;

		int currentLayer = gameObject.layer;
		// Layer 2 is Unity's built-in Ignore Raycast layer; the hero is parked there for the
		// linecast, and its original layer is restored right after.
		gameObject.layer = 2;
		RaycastHit2D hit = Physics2D.Linecast(transform.position, enemy.transform.position,
		                                      (1 << LayerMask.NameToLayer("wall")) | (1 << LayerMask.NameToLayer("enemy")));
		gameObject.layer = currentLayer;
		// Sight holds when nothing on the wall or enemy layers is hit, or when the first hit is
		// this enemy; a wall or another enemy in front blocks it.
		if(!hit.collider || hit.transform == enemy.transform) {
			return true;
		}
		return false;
	}

}
