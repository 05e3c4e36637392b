/*
 * Moves toward the hero and, once isActive, deals its stored damage when it stands exactly on the
 * hero's position, then destroys itself.
 */
using UnityEngine;

public class SpitProjectile : MonoBehaviour {
	public Character hero;
	public int damage;
	public bool isActive; 

	// Update is called once per frame
	void Update () {
		if (isActive && Vector3.Distance(hero.transform.position, transform.position) <= 0) {
			// The hero is passed as the damage source, and the projectile object is then removed.
			hero.TakeDamage (damage, hero, false);
			Destroy (gameObject);
		}
	}
}
