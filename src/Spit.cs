/*
 * Gives an enemy a single ranged attack. On a turn event, it fires a projectile object toward the
 * hero when the hero is in an unblocked straight line more than one room away and the enemy has
 * more than one action left. Firing spends an action, sets cancelTurn so Enemy.NextAction ends
 * that action, hands pureDamage to SpitProjectile and starts the projectile moving. The depleted
 * flag keeps it from firing again.
 */
using UnityEngine;

public class Spit : TurnSkill {
	Character hero;
	Enemy enemy;
	bool depleted;
	Transform projectile;
	SpitProjectile spitProjectile;

	public override void InitSkill () {
		base.InitSkill ();
		hero = GameObject.FindGameObjectWithTag ("Player").GetComponent<Character> ();
		enemy = GetComponent<Enemy> ();
		// The projectile is created once, at a fixed spot, and is only moved onto the enemy when
		// fired.
		projectile = Instantiate (Resources.Load<Transform> ("Prefabs/projectilePrefab"), new Vector2 (100, 100), Quaternion.identity);
		spitProjectile = projectile.GetComponent<SpitProjectile> ();
	}

	public override void GetSkillDesc () {
		base.GetSkillDesc ();
		skillName = "Spit";
		skillDesc = "Spits acid to enemy";
	}

	public override void TurnAction () {
		// Character.processTurn is static, so this check runs whenever any enemy's NextAction
		// fires the event.
		base.TurnAction ();
		if (depleted) {
			return;
		}
		// Requiring more than one action means the enemy still has an action after paying for the
		// spit.
		if (HeroOnSight () && enemy.currentActions > 1 && Vector3.Distance(transform.position, hero.transform.position) > 1) {
			depleted = true;
			projectile.position = transform.position;
			// The sprite is turned by the angle between straight down and the direction to the
			// hero.
			float angle = Vector2.Angle (new Vector2 (0, -1), (Vector2)(hero.transform.position - transform.position));
			projectile.eulerAngles = new Vector3 (0, 0, angle);
			// NextAction reads this right after the turn event and returns without moving or
			// attacking.
			enemy.cancelTurn = true;
			enemy.currentActions--;
			spitProjectile.hero = hero;
			spitProjectile.damage = character.pureDamage;
			spitProjectile.isActive = true;
			Mover.StartMovement (projectile, hero.transform.position, false);
		}
	}

	/// <summary>
	/// Same row or column within 0.1 units, with no wall or enemy collider between.
	/// </summary>
	bool HeroOnSight() {
		if (!(Mathf.Abs(hero.transform.position.x - transform.position.x) < 0.1f || Mathf.Abs(hero.transform.position.y - transform.position.y) < 0.1f)) {
			return false;
		}

		int layer = gameObject.layer;
		// Layer 2 is Unity's Ignore Raycast layer, so the linecast does not hit this enemy itself;
		// the layer is put back right after.
		gameObject.layer = 2;

		RaycastHit2D isWall = Physics2D.Linecast ((Vector2)transform.position, (Vector2)hero.transform.position, 1 << LayerMask.NameToLayer ("wall") | 1 << LayerMask.NameToLayer ("enemy"));

		gameObject.layer = layer;

		if (isWall.collider) {
			return false;
		}
		return true;
	}
}
