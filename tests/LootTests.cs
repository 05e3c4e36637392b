/*
 * Drives seeded games through Do, Enter and Tap calls that return the text the scene wrote, and
 * checks the chest, the artifact chest, the heal pool and the stairs against that text and against
 * component fields and static CombatHandler counters. Each test, and each pass of a loop, builds
 * its own Game, then overwrites fields such as chance, capacity, coins or health before the
 * interaction, so the expected numbers follow from those set values.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class LootTests
	{
		[Fact]
		public void AChestOpensOnceAndGivesWhatItsRollSays()
		{
			// Each roll selects one outcome checked below: 5 expects a 5-point loss, 20 a heal of
			// 8, 35 essence or a key, and 80 coins.
			foreach (int roll in new[] { 5, 20, 35, 80 })
			{
				Game game = new Game(seed: 8);
				Character hero = game.Hero;
				Chest chest = Object.FindObjectOfType<Chest>();
				chest.chance = roll;
				// Health 12 makes both results visible: the trap leaves 12 - 5 = 7, and the heal
				// of 8 brings 12 to 20.
				hero.currentHealth = 12;
				Assert.Contains("ActionButton/Label: Open", game.Enter(chest));
				string open = game.Do("press ActionButton");
				// The opened sprite, the disabled collider and the missing ActionButton together
				// show the chest cannot be opened a second time.
				Assert.Equal("opened chest", chest.GetComponent<SpriteRenderer>().sprite.name);
				Assert.False(chest.collider2D.enabled);
				Assert.DoesNotContain("button ActionButton", game.Do("show ActionButton"));
				if (roll == 5)
				{
					Assert.Equal(7, hero.currentHealth);
					Assert.Contains("Notificator/Message(Clone): 5 (red)", open);
				}
				else if (roll == 20)
				{
					Assert.Equal(20, hero.currentHealth);
					Assert.Contains("Notificator/Message(Clone): 8 (green)", open);
				}
				else if (roll == 35)
					Assert.True(CombatHandler.essence > 10 || CombatHandler.keys == 1);
				else
				{
					// The coin amount varies between 30 and 40, so the expected message is built
					// from the counter's actual value.
					Assert.InRange(CombatHandler.coins, 30, 40);
					Assert.Contains("Notificator/Message(Clone): " + CombatHandler.coins + " (yellow)", open);
				}
			}
		}

		[Fact]
		public void TrapDetectionShowsOnlyTrappedChestsAsTrapped()
		{
			bool sawTrapped = false, sawCommon = false;
			// Seeds are tried until both kinds of chest have appeared, at most 39 of them; the
			// final assertion fails if one kind never does.
			for (int seed = 1; seed < 40 && !(sawTrapped && sawCommon); seed++)
			{
				new Game(seed);
				Chest chest = Object.FindObjectOfType<Chest>();
				// A chest counts as trapped when its roll is below its damage chance, and the
				// sprite name must agree with that for every seed tried.
				bool trapped = chest.chance < chest.damageChance;
				Assert.Equal(trapped ? "trapped chest" : "common chest", chest.GetComponent<SpriteRenderer>().sprite.name);
				sawTrapped |= trapped;
				sawCommon |= !trapped;
			}
			Assert.True(sawTrapped && sawCommon);
		}

		[Fact]
		public void AnArtifactChestGivesAnArtifactNotOwnedOnlyWhileTheInventoryHasRoom()
		{
			Game game = new Game(seed: 8);
			Inventory inventory = game.Hero.GetComponent<Inventory>();
			ArtifactChest chest = Object.FindObjectOfType<ArtifactChest>();
			// With capacity 0 the press is refused and no artifact is given.
			inventory.capacity = 0;
			game.Enter(chest);
			Assert.Contains("ActionButton is not interactable", game.Do("press ActionButton"));

			inventory.capacity = 9;
			game.Enter(chest);
			Assert.Contains("Notificator/Message(Clone): New item! (blue)", game.Do("press ActionButton"));
			Artifact got = Assert.Single(inventory.items);
			Assert.Contains(got, ArtifactChest.allArtifacts);
			Assert.False(chest.collider2D.enabled);

			// NextFloor and then NextLevel lead back to a combat floor, where a second artifact
			// chest is opened.
			game.NextFloor();
			game.Do("press NextLevel");
			Assert.Contains("Scene: CombatFloorMobile", game.Output);
			game.Enter(Object.FindObjectOfType<ArtifactChest>());
			game.Do("press ActionButton");
			Assert.Equal(2, inventory.items.Count);
			// The second artifact has a different type from the first, so an owned type is not
			// handed out again.
			Assert.NotEqual(inventory.items[0].GetType(), inventory.items[1].GetType());
		}

		[Fact]
		public void TheHealPoolHealsFullyForItsPriceWhichThenRises()
		{
			Game game = new Game(seed: 8);
			Character hero = game.Hero;
			HealPool pool = Object.FindObjectOfType<HealPool>();
			hero.currentHealth = 10;
			CombatHandler.coins = 5;
			// The price is 10 and only 5 coins are held, so the press is refused.
			Assert.Contains("ActionButton/Price: 10 (yellow)", game.Enter(pool));
			Assert.Contains("not interactable", game.Do("press ActionButton"));

			CombatHandler.coins = 30;
			game.Enter(pool);
			string heal = game.Do("press ActionButton");
			// Paying 10 takes coins from 30 to 20 and health from 10 to 20, shown as a green 10,
			// and the price rises to 15.
			Assert.Equal(20, hero.currentHealth);
			Assert.Equal(20, CombatHandler.coins);
			Assert.Contains("ActionButton/Price: 15 (yellow)", heal);
			Assert.Contains("Notificator/Message(Clone): 10 (green)", heal);
			// A second press is refused even though 20 coins would cover the new price of 15.
			Assert.Contains("not interactable", game.Do("press ActionButton"));
		}

		[Fact]
		public void StairsLeadToTheTransitionLevelAndOnWithTheSameHero()
		{
			Game game = new Game(seed: 8);
			Character hero = game.Hero;
			hero.currentHealth = 13;
			Assert.Contains("ActionButton/Label: Next floor", game.Enter(Object.FindObjectOfType<Stairs>()));
			Assert.Contains("Scene: TransitionLevelMobile", game.Do("press ActionButton"));
			// Taking the stairs sets the floor to 2, keeps the same hero object and puts it at (2,
			// 2).
			Assert.Equal(2, CombatHandler.floor);
			Assert.Same(hero, game.Hero);
			Assert.Equal(new Vector3(2, 2), hero.transform.position);

			Assert.Contains("Scene: CombatFloorMobile", game.Do("press NextLevel"));
			Assert.Same(hero, game.Hero);
			Assert.Equal(13, hero.currentHealth);
			// Health 13, the four passive and two active skills, and the room link all carry over
			// to the next combat floor.
			Assert.Equal(4, hero.passiveSkills.Count);
			Assert.Equal(2, hero.activeSkills.Count);
			Assert.Same(hero.transform, hero.currentRoom.content);
			// There the heal pool's price is 20, against 10 on the first floor.
			Assert.Equal(20, Object.FindObjectOfType<HealPool>().price);
		}
	}
}
