/*
 * Tests the transition level between combat floors. AtTransition builds a seed-8 game, gives the
 * hero the listed artifact types straight from ArtifactChest.allArtifacts and takes the stairs, so
 * each test starts there with a chosen inventory. Upgrades, the inventory panel, selling,
 * rerolling and the looting passive are then checked through button text and the static
 * CombatHandler counters.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class TransitionTests
	{
		/// <summary>Takes the stairs of the first floor, with the artifacts of those types found there.</summary>
		static Game AtTransition(out Character hero, params System.Type[] found)
		{
			Game game = new Game(seed: 8);
			hero = game.Hero;
			foreach (System.Type type in found)
				hero.GetComponent<Inventory>().ObtainArtifact(ArtifactChest.allArtifacts.First(a => a.GetType() == type));
			game.NextFloor();
			return game;
		}

		[Fact]
		public void UpgradesCostCoinsAndTheNextPriceFollowsTheNewValue()
		{
			Game game = AtTransition(out Character hero);
			CombatHandler.coins = 10;
			// With both upgrades priced at 20, 10 coins buy neither.
			Assert.Contains("HealthUp is not interactable", game.Do("press HealthUp"));
			Assert.Contains("DamageUp is not interactable", game.Do("press DamageUp"));

			CombatHandler.coins = 100;
			string bought = game.Do("wait 0.05", "press HealthUp", "press DamageUp");
			// With 100 coins, health goes from 20 to 25, damage from 5 to 6, and 40 coins are
			// spent.
			Assert.Equal(25, hero.maxHealth);
			Assert.Equal(6, hero.pureDamage);
			Assert.Equal(100 - 20 - 20, CombatHandler.coins);
			// The next prices follow the new values: 25 for health and 24 for damage.
			Assert.Contains("UpgradeManager/HealthPrice: 25", bought);
			Assert.Contains("UpgradeManager/DamagePrice: 24", bought);
			Assert.Contains("UpgradeManager/Health: 25", bought);
		}

		[Fact]
		public void TheInventoryShowsAnArtifactAndSwitchesOneOfItsSkillsAtATime()
		{
			Game game = AtTransition(out Character hero, typeof(BrokenClock));
			Inventory inventory = hero.GetComponent<Inventory>();
			int actions = CombatHandler.maxPlayerActions;

			game.Do("press Inventory");
			string shown = game.Do("show button");
			Assert.DoesNotContain("NextLevel", shown);
			Assert.Contains("button Item0\n", shown);
			// With a single artifact, Item1 is not interactable.
			Assert.Contains("button Item1 (not interactable)", shown);

			string item = game.Do("press Item0");
			Assert.Contains("ItemInfo/Name: Broken Clockwatch", item);
			Assert.Contains("Sell/Price: 50", item);
			Assert.Contains("SkillInfo0/Name: Slow Time", item);
			Assert.Contains("SkillInfo1/Name: Delay", item);
			Assert.Contains("Activate1/Label: Activate", item);

			game.Do("press Activate1");
			Assert.Contains(hero.activeSkills, s => s is DelayEnemy);
			// While Delay is active, the other skill of the same artifact and Sell are refused.
			Assert.Contains("Activate0 is not interactable", game.Do("press Activate0"));
			Assert.Contains("Sell is not interactable", game.Do("press Sell"));
			// Switching to the first skill drops Delay and adds TimeEconomy, which raises the
			// maximum actions by one.
			game.Do("press Activate1", "press Activate0");
			Assert.DoesNotContain(hero.activeSkills, s => s is DelayEnemy);
			Assert.Contains(hero.passiveSkills, s => s is TimeEconomy);
			Assert.Equal(actions + 1, CombatHandler.maxPlayerActions);

			game.Do("press Close");
			string floor = game.Do("press NextLevel");
			Assert.Contains("Scene: CombatFloorMobile", floor);
			// Back on a combat floor the fifth passive panel shows and the sixth stays hidden.
			Assert.True(Game.Named<Image>("Passive4").gameObject.activeInHierarchy);
			Assert.False(Game.Named<Image>("Passive5").gameObject.activeInHierarchy);
		}

		[Fact]
		public void SellingAndRerollingNeedNoActiveSkillAndRerollNeedsItsPrice()
		{
			Game game = AtTransition(out Character hero, typeof(QuickDagger));
			Inventory inventory = hero.GetComponent<Inventory>();
			Artifact dagger = inventory.items[0];
			game.Do("press Inventory", "press Item0");

			CombatHandler.coins = 20;
			// A reroll costs 50: 20 coins are refused, and 60 leaves 10 after the dagger is
			// replaced.
			Assert.Contains("Reroll is not interactable", game.Do("wait 0.05", "press Reroll"));
			CombatHandler.coins = 60;
			game.Do("wait 0.05", "press Reroll");
			Artifact other = Assert.Single(inventory.items);
			Assert.NotSame(dagger, other);
			Assert.Equal(10, CombatHandler.coins);
			Assert.Contains("ItemInfo/Name: " + other.artifactName, game.Output);

			game.Do("press Sell");
			Assert.Empty(inventory.items);
			// Selling adds 50, from 10 to 60, and with an empty inventory the NextLevel button
			// shows again.
			Assert.Equal(60, CombatHandler.coins);
			Assert.Contains("button NextLevel", game.Do("press Close", "show NextLevel"));

			// With every artifact owned a reroll has nothing to draw and keeps the artifact.
			game = AtTransition(out hero, ArtifactChest.allArtifacts.Select(a => a.GetType()).ToArray());
			inventory = hero.GetComponent<Inventory>();
			game.Do("press Inventory", "press Item0");
			CombatHandler.coins = 100;
			game.Do("wait 0.05", "press Reroll");
			// The six artifacts owned stay six, and the 100 coins stay unspent.
			Assert.Equal(6, inventory.items.Count);
			Assert.Equal(100, CombatHandler.coins);
		}

		[Fact]
		public void WithLootingLuckOnNoChestOnTheNextFloorsIsTrapped()
		{
			Game game = AtTransition(out Character hero, typeof(Clover));
			game.Do("press Inventory", "press Item0", "press Activate0", "press Close");
			Assert.Contains(hero.passiveSkills, s => s is LuckyLoot);
			bool sawDisarmed = false;
			// Up to 30 floors are tried and the loop stops at the first disarmed chest; on every
			// floor the chest must not count as trapped.
			for (int floor = 0; floor < 30 && !sawDisarmed; floor++)
			{
				game.Do("press NextLevel");
				Chest chest = Object.FindObjectOfType<Chest>();
				Assert.False(chest.chance < chest.damageChance);
				sawDisarmed = chest.damageChance == 0;
				// Health is refilled before each descent so the run continues through the loop.
				hero.currentHealth = hero.maxHealth;
				game.NextFloor();
			}
			Assert.True(sawDisarmed);
		}
	}
}
