/*
 * Tests the active skills through their buttons. Activate adds an artifact's skill, which appears
 * here as Skill2. Pressing a skill button sets PlayerInput.targetSkill, and a valid target tap,
 * Cancel or a right click clears it again. The costs show up in CombatHandler's action and essence
 * counters.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class SkillTests
	{
		[Fact]
		public void SkillButtonsMirrorTheActiveSkillsAndCancelClearsAWaitingTarget()
		{
			Game game = new Game(seed: 8);
			string buttons = game.Do("show Skill");
			Assert.Contains("button Skill0\n", buttons);
			// Skill1 is listed but not interactable at the start of the floor.
			Assert.Contains("button Skill1 (not interactable)", buttons);
			game.Activate<Blink>(typeof(ShredBox), 1);
			// The new skill's button shows its essence cost, 1*, in blue.
			Assert.Contains("Skill2/Text: 1* (blue)", game.Output);

			game.Do("press Skill2");
			Assert.NotNull(PlayerInput.targetSkill);
			// While a target is awaited, the skill buttons are hidden, Cancel is shown and EndTurn
			// is off.
			string waiting = game.Do("show button");
			Assert.DoesNotContain("Skill", waiting);
			Assert.Contains("button Cancel", waiting);
			Assert.Contains("EndTurn (not interactable)", waiting);
			game.Do("press Cancel");
			Assert.Null(PlayerInput.targetSkill);
			Assert.Contains("button Skill2\n", game.Do("show button"));
			// With mouse control enabled, a right click also clears the waiting target.
			game.Do("enable MouseControl", "press Skill2", "rclick 0 0");
			Assert.Null(PlayerInput.targetSkill);
		}

		[Fact]
		public void BlinkJumpsToAFreeRoomInLineForOneActionAndItsDistanceInEssence()
		{
			Game game = new Game(seed: 8);
			game.Activate<Blink>(typeof(ShredBox), 1);
			Vector3 start = game.Hero.transform.position;
			Vector3 d = Game.FreeLine(start, 2);
			// The step off the line is d plus d with its axes swapped: for d = (1, 0) that is (1,
			// 1). A tap there leaves the skill still waiting.
			Vector3 off = d + new Vector3(d.y, d.x);
			if (Game.RoomAt(start + off))
			{
				game.Do("press Skill2");
				game.Tap(start + off);
				Assert.NotNull(PlayerInput.targetSkill);
				game.Do("press Cancel");
			}
			game.Do("press Skill2");
			// A Blink two rooms along the free line moves the hero and its room link there.
			game.Tap(start + d * 2);
			Assert.Equal(start + d * 2, game.Hero.transform.position);
			Assert.Same(Game.RoomAt(start + d * 2), game.Hero.currentRoom);
			// The jump costs one action (3 to 2) and 2 essence (10 to 8), matching its distance.
			Assert.Equal(2, CombatHandler.currentPlayerActions);
			Assert.Equal(8, CombatHandler.essence);
			Assert.Null(PlayerInput.targetSkill);
		}

		[Fact]
		public void DelayPutsTheTappedEnemyLastInTheQueueForTwoEssence()
		{
			Game game = new Game(seed: 8);
			game.Activate<DelayEnemy>(typeof(BrokenClock), 1);
			// The last enemy in the queue is the target; after Delay it is at index 0 and shows
			// turn 4, and essence drops from 10 to 8.
			Enemy enemy = CombatHandler.enemyQueue.Last();
			game.Do("press Skill2");
			game.Tap(enemy.transform.position);
			Assert.Same(enemy, CombatHandler.enemyQueue[0]);
			Assert.Equal(8, CombatHandler.essence);
			Assert.Contains(enemy.name + "/Turn: 4", game.Output);
		}

		[Fact]
		public void BarricadeGivesBackPartOfHitsFromItsSideUntilTheHeroMoves()
		{
			Game game = new Game(seed: 8);
			game.Activate<Barricade>(typeof(DefenderShield), 1);
			Character hero = game.Hero;
			Vector3 start = hero.transform.position;
			Character enemy = game.EnemyNextToHero(out Vector3 at);
			Vector3 d = at - start;
			int damage = enemy.pureDamage;
			// A second cast while the block stands does not block twice.
			for (int cast = 0; cast < 2; cast++)
			{
				game.Do("press Skill2");
				// The tap lands inside the enemy's room, away from its centre.
				game.Tap(at + new Vector3(0.4f, 0.4f));
			}
			game.Do("press EndTurn");
			// With damage 5, the barricade gives back (int)(5 * 0.75) = 3, so the hero ends at 18.
			// The second cast adds nothing.
			Assert.Equal(20 - damage + (int)(damage * 0.75f), hero.currentHealth);

			Vector3 away = Game.FreeLine(start, 1, Game.Directions.Where(q => q != d).ToArray());
			game.Tap(start + away);
			// Stepping out and back ends the barricade, so the next hit lands in full.
			game.Tap(start);
			int health = hero.currentHealth;
			Game.ActsNext(enemy.GetComponent<Enemy>());
			game.Do("press EndTurn");
			Assert.Equal(health - damage, hero.currentHealth);
		}

		[Fact]
		public void RotationChangeTurnsLaterRoomsTheOtherWay()
		{
			Game game = new Game(seed: 8);
			Vector3 at = game.Hero.transform.position;
			// With Mode pressed, Skill0 turns the tapped room to 90 degrees. A right click with
			// the default setting gives 270 in TurnTests.
			game.Do("press Skill0", "press Mode");
			game.Tap(at);
			Assert.Equal(90f, Game.RoomAt(at).transform.eulerAngles.z, 3);
		}

		[Fact]
		public void DisarmChestDisarmsTheChestEnteredAndCostsEssenceOnlyIfItWasNotTrapped()
		{
			foreach (int roll in new[] { 5, 50 })
			{
				Game game = new Game(seed: 8);
				Chest chest = Object.FindObjectOfType<Chest>();
				chest.chance = roll;
				game.Enter(chest);
				game.Do("press Skill1");
				Assert.Equal(0, chest.damageChance);
				Assert.Equal("common chest", chest.GetComponent<SpriteRenderer>().sprite.name);
				// Roll 5 counts as trapped and costs no essence; roll 50 was not trapped and costs
				// 1, from 10 to 9.
				Assert.Equal(roll < 15 ? 10 : 9, CombatHandler.essence);
				// Once used, Skill1 is refused a second time.
				Assert.Contains("Skill1 is not interactable", game.Do("press Skill1"));
			}
		}

		[Fact]
		public void PassivePanelsAndTooltipsShowTheHerosSkills()
		{
			Game game = new Game(seed: 8);
			// The hero's four passives fill Passive0 to Passive3, and Passive4 stays hidden.
			Assert.True(Game.Named<Image>("Passive3").gameObject.activeInHierarchy);
			Assert.False(Game.Named<Image>("Passive4").gameObject.activeInHierarchy);
			string tip = game.Do("hover Passive0");
			Assert.Contains("Tooltip/Name: Critical Hit", tip);
			Assert.Contains("Tooltip/Description: Chance to deal 150% dmg", tip);

			game.Activate<Blink>(typeof(ShredBox), 1);
			tip = game.Do("hover Skill2");
			Assert.Contains("Tooltip/Name: Blink", tip);
			Assert.Contains("Tooltip/Extra: 1* (blue)", tip);
			Assert.Contains("Tooltip/Name: Rotation Change", game.Do("hover Skill0"));
			// Hovering Skill0 leaves no Extra line in the tooltip.
			Assert.DoesNotContain("Tooltip/Extra", game.Do("show Tooltip"));
		}
	}
}
