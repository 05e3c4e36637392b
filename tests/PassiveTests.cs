/*
 * Tests the passive skills by placing the hero and enemies next to each other and reading health,
 * damage and the static CombatHandler counters after a tap or an ended turn. Chances are set to
 * 101 or 0 so that a skill fires, or stays off, every time; Random.InitState fixes the remaining
 * rolls. Activate adds the skill at a given index of an artifact type to the hero and returns it.
 * EnemyNextToHero yields an enemy in a room adjacent to the hero, together with that room's
 * position.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class PassiveTests
	{
		[Fact]
		public void CriticalHitQuickAttackAndDarkRitualChangeTheHerosAttacks()
		{
			Game game = new Game(seed: 8);
			Character hero = game.Hero;
			Character enemy = game.EnemyNextToHero(out Vector3 at);
			enemy.maxHealth = enemy.currentHealth = 100;
			// Chance 101 forces a critical, and a zero per-enemy share turns Adrenaline's bonus
			// off. The hit is then 150% of 5, truncated to 7, so health goes from 100 to 93.
			hero.GetComponent<CriticalHit>().chance = 101;
			hero.GetComponent<Adrenaline>().damagePerEnemy = 0;
			Assert.Contains("Notificator/Message(Clone): 7 (critical) (red)", game.Tap(at));
			Assert.Equal(93, enemy.currentHealth);

			hero.GetComponent<CriticalHit>().chance = 0;
			game.Activate<QuickAttack>(typeof(QuickDagger), 0);
			game.Tap(at);
			// Quick Attack's hit takes 5 more, 93 to 88; after the two taps, one of the three
			// actions is left.
			Assert.Equal(88, enemy.currentHealth);
			Assert.Equal(1, CombatHandler.currentPlayerActions);

			game.Activate<DarkRitual>(typeof(Necronomicon), 0);
			enemy.currentHealth = 1;
			CombatHandler.currentPlayerActions = 4;
			// Seeding Unity's Random fixes Dark Ritual's roll. The kill adds 1 or 2 essence to 10,
			// and a blue message shows that gain.
			Random.InitState(2);
			game.Tap(at);
			Assert.False(enemy);
			Assert.InRange(CombatHandler.essence, 11, 12);
			Assert.Contains("Notificator/Message(Clone): " + (CombatHandler.essence - 10) + " (blue)", game.Output);
		}

		[Fact]
		public void AdrenalineAddsAShareOfDamageForEachEnemyInSight()
		{
			Game game = new Game(seed: 8);
			Character hero = game.Hero;
			hero.GetComponent<CriticalHit>().chance = 0;
			Vector3 start = hero.transform.position;
			Character enemy = game.EnemyNextToHero(out Vector3 at);
			Enemy attacked = enemy.GetComponent<Enemy>();
			// The direction toward the attacked enemy is excluded, so the seen enemy stands in a
			// different adjacent room in a free line.
			Vector3 d = Game.FreeLine(start, 1, Game.Directions.Where(q => start + q != at).ToArray());
			Enemy seen = game.PlaceEnemy(start + d, CombatHandler.enemyQueue.First(e => e != attacked));
			// The others stand off both of the hero's axes, out of sight.
			foreach (Enemy other in CombatHandler.enemyQueue.Except(new[] { attacked, seen }).ToList())
				other.transform.position = start + new Vector3(40, 50) * (1 + CombatHandler.enemyQueue.IndexOf(other));
			enemy.maxHealth = enemy.currentHealth = 100;
			game.Tap(at);
			// Two enemies in sight add 10% of 5 each: (int)(2 * 0.1 * 5) = 1, so health goes from
			// 100 - 5 - 1 to 94.
			Assert.Equal(100 - hero.pureDamage - (int)(2 * 0.1f * hero.pureDamage), enemy.currentHealth);
		}

		[Fact]
		public void EvasionUndoesAHitAndBlockGivesBackPartOfIt()
		{
			foreach (bool evade in new[] { true, false })
			{
				Game game = new Game(seed: 8);
				Character enemy = game.EnemyNextToHero(out _);
				// The evade pass forces Evasion with chance 101; the other pass sets blockChance
				// to 1 and expects the hit to be blocked.
				if (evade)
					game.Activate<Evasion>(typeof(ShredBox), 0).chance = 101;
				else
					game.Activate<PassiveBlock>(typeof(DefenderShield), 0).blockChance = 1;
				string turn = game.Do("press EndTurn");
				// A block gives back 30% of the hit, truncated; for damage 5 that is 1, so the
				// hero loses 4.
				int damage = enemy.pureDamage, blocked = (int)(damage * 0.3f);
				Assert.Equal(evade ? 20 : 20 - damage + blocked, game.Hero.currentHealth);
				Assert.Contains(evade ? "0 (evaded) (red)" : ": " + (damage - blocked) + " " + blocked + " (blocked) (red)", turn);
			}

			// After a heal, an evaded hit brings back the health from just before it.
			Game healed = new Game(seed: 8);
			Character hero = healed.Hero, attacker = healed.EnemyNextToHero(out _);
			Evasion evasion = healed.Activate<Evasion>(typeof(ShredBox), 0);
			evasion.chance = 0;
			// The first hit of 5 comes before the heal and the hit of 2 after it. The evaded 6
			// restores maxHealth - 2, not the health from before the heal.
			hero.TakeDamage(5, attacker, true);
			hero.currentHealth = hero.maxHealth; // as the heal pool does
			hero.TakeDamage(2, attacker, true);
			evasion.chance = 101;
			hero.TakeDamage(6, attacker, true);
			Assert.Equal(hero.maxHealth - 2, hero.currentHealth);
		}

		[Fact]
		public void GreedAddsDamageFromCoinsAndRetaliationHitsTheAttackerBack()
		{
			Game game = new Game(seed: 5);
			Character greedy = Object.FindObjectOfType<Greed>().GetComponent<Character>();
			int damage = greedy.pureDamage;
			CombatHandler.coins = 100;
			game.Do("wait 0.05");
			// With 100 coins, Greed adds 5 to that enemy's damage once a short wait has passed.
			Assert.Equal(damage + 5, greedy.pureDamage);

			Retaliation retaliation = Object.FindObjectOfType<Retaliation>();
			// A damageReturn of 1 sends back the whole hit. Both of the hero's hits of 5 return,
			// so 20 - 5 - 5 = 10.
			retaliation.damageReturn = 1;
			game.EnemyNextToHero(out Vector3 at, retaliation.GetComponent<Enemy>());
			CombatHandler.currentPlayerActions = 10;
			game.Tap(at);
			// The hit and Adrenaline's follow-up hit each draw the whole 5 back.
			Assert.Equal(10, game.Hero.currentHealth);
		}

		[Fact]
		public void AnEtherealEnemyWalksThroughWallsButNotIntoTheHerosRoom()
		{
			Game game = new Game(seed: 5);
			Enemy ghost = Object.FindObjectOfType<Ethereal>().GetComponent<Enemy>();
			Vector3 corner = new Vector3(-2.5f, -2.5f), up = corner + new Vector3(0, 1), right = corner + new Vector3(1, 0);
			foreach (Vector3 p in new[] { corner, up, right })
				Game.RoomAt(p).GenerateDungeon(15);
			game.Hero.transform.position = up;
			game.PlaceEnemy(right, CombatHandler.enemyQueue.First(e => e != ghost));
			game.PlaceEnemy(corner, ghost);
			game.Do("press EndTurn");
			// The ghost stays in the corner and the hero keeps all 20 health.
			Assert.Equal(corner, ghost.transform.position);
			Assert.Equal(20, game.Hero.currentHealth);

			// With the hero moved to the far corner, the ghost's next turn takes it one room from
			// the corner.
			game.Hero.transform.position = new Vector3(2.5f, 2.5f);
			game.Do("wait 0.05");
			Game.ActsNext(ghost);
			game.Do("press EndTurn");
			Assert.Equal(1f, Vector3.Distance(corner, ghost.transform.position), 3);
		}

		[Fact]
		public void SpitHitsTheHeroInLineFromAfarOnce()
		{
			Game game = new Game(seed: 5);
			Vector3 start = game.Hero.transform.position;
			Vector3 d = Game.FreeLine(start, 2);
			// Opening both rooms on the line lets the spitter, two rooms away, see the hero.
			Game.OpenAround(start);
			Game.OpenAround(start + d);
			Enemy spitter = game.PlaceEnemy(start + d * 2, Object.FindObjectOfType<Spit>().GetComponent<Enemy>());
			game.Do("press EndTurn");
			int damage = spitter.GetComponent<Character>().pureDamage;
			// After one turn the hero has taken a single hit, the spitter has moved one room
			// closer, and control is back with the player.
			Assert.Equal(20 - damage, game.Hero.currentHealth);
			Assert.Equal(start + d, spitter.transform.position);
			Assert.True(PlayerInput.controlEnabled);
		}

		[Fact]
		public void AnAbominationEatsANearbyCorpseAndRegeneratesWhileFirstInTheQueue()
		{
			Game game = new Game(seed: 8);
			Enemy[] abominations = Object.FindObjectsOfType<UndeadAbomination>().Select(u => u.GetComponent<Enemy>()).ToArray();
			Character first = game.EnemyNextToHero(out Vector3 at, abominations[0]);
			// Only directions ending more than 1.1 from the hero qualify, so the eater stands next
			// to the doomed abomination but not next to the hero.
			Vector3 side = at + Game.FreeLine(at, 1, Game.Directions.Where(q => Vector3.Distance(at + q, game.Hero.transform.position) > 1.1f).ToArray());
			Game.OpenAround(at);
			Character eater = game.PlaceEnemy(side, abominations[1]).GetComponent<Character>();
			eater.currentHealth = eater.maxHealth - 5;
			int damage = eater.pureDamage;
			first.currentHealth = 1;
			string turn = game.Tap(at);
			// Killing the first leaves exactly one corpse, and its sprite is hidden.
			Transform corpse = Assert.Single(UndeadAbomination.corpses);
			Assert.False(corpse.GetComponent<SpriteRenderer>().enabled);
			// The eater gains 1 damage and, starting 5 below its maximum, ends at most 1 below it;
			// a green 1 is shown.
			Assert.Equal(damage + 1, eater.pureDamage);
			Assert.InRange(eater.currentHealth, eater.maxHealth - 1, eater.maxHealth);
			Assert.Contains("Notificator/Message(Clone): 1 (green)", turn);
		}
	}
}
