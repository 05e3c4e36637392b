/*
 * xUnit tests that build a fresh Game with a fixed seed, drive it with typed taps, swipes and
 * button presses, and check the combat rules that follow: stepping into a neighbouring room,
 * tapping on a wall, dashing, attacking and killing, turning a room's walls in R mode, and paired
 * lock traps. Each test opens or walls rooms through Game's helpers before it acts, so the layout
 * it needs does not depend on what the seed generated. Between steps the tests read shared static
 * state, such as CombatHandler's action count, coins and enemy queue. Game's assembly attribute
 * runs the tests one at a time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class CombatTests
	{
		[Fact]
		public void TapMovesToAnOpenNeighbourForOneActionAndRefusesWithoutCost()
		{
			Game game = new Game(seed: 3);
			Character hero = game.Hero;
			Vector3 start = hero.transform.position;
			Game.OpenAround(start);
			// A direction whose next room exists and is empty; after OpenAround no wall stands
			// between the hero and that room.
			Vector3 d = Game.FreeLine(start, 1);

			game.Tap(start + d);
			Assert.Equal(start + d, hero.transform.position);
			Assert.Equal(2, CombatHandler.currentPlayerActions);
			Assert.Same(Game.RoomAt(start + d), hero.currentRoom);
			Assert.Same(hero.transform, hero.currentRoom.content);
			Assert.Null(Game.RoomAt(start).content);

			// A tap offset by (0.4, 0.4) from the new room's centre is reported as too far, and
			// nothing moves.
			Assert.Contains("Too far", game.Tap(start + d + new Vector3(0.4f, 0.4f)));
			// Every bit of the wall mask is set, where OpenAround passes 0, so stepping back is
			// refused and the action count stays at 2.
			Game.RoomAt(start).GenerateDungeon(15);
			game.Tap(start);
			Assert.Equal(start + d, hero.transform.position);
			Assert.Equal(2, CombatHandler.currentPlayerActions);
		}

		[Fact]
		public void TapOnAWallCountsAsItsRoomAndOccupiedRoomsRefuse()
		{
			Game game = new Game(seed: 3);
			Vector3 start = game.Hero.transform.position;
			Game.OpenAround(start);
			// Rooms further right or up are made later, so a tap just past the target's far wall hits the wall first.
			Vector3 d = Game.FreeLine(start, 1, Game.Directions[0], Game.Directions[2]);
			Room target = Game.RoomAt(start + d);
			// far is 1 for a step to the right and 0 for a step up, because FreeLine may pick only
			// those two directions; the mask 1 << far then raises just that one wall.
			int far = d.x > 0 ? 1 : 0;
			target.GenerateDungeon(1 << far);
			// For d = (1, 0), this is 0.52 beyond the target's centre, so just past its far edge
			// at 0.5.
			Vector3 onWall = start + d * 1.52f;
			// While the room holds the stairs' transform it counts as occupied, so the tap is
			// refused and the hero keeps all 3 actions.
			target.content = Object.FindObjectOfType<Stairs>().transform;
			game.Tap(onWall);
			Assert.Equal(start, game.Hero.transform.position);
			Assert.Equal(3, CombatHandler.currentPlayerActions);

			target.content = null;
			Assert.Contains("Clicked on Wall" + far, game.Tap(onWall));
			Assert.Equal(start + d, game.Hero.transform.position);
		}

		[Fact]
		public void SwipeMovesOneRoomAndAnOrthogonalDashCostsItsDistance()
		{
			Game game = new Game(seed: 5);
			Character hero = game.Hero;
			Vector3 start = hero.transform.position;
			Vector3 d = Game.FreeLine(start, 3);
			foreach (int k in new[] { 0, 1, 2, 3 })
				Game.OpenAround(start + d * k);

			// A tap two rooms along a straight open line costs both steps, taking the actions from
			// 3 to 1.
			game.Tap(start + d * 2);
			Assert.Equal(start + d * 2, hero.transform.position);
			Assert.Equal(1, CombatHandler.currentPlayerActions);

			// A drag of only 0.3 of a room in direction d is enough to move the hero one full
			// room, to start + 3d.
			game.Do("swipe " + Game.At(start + d * 2) + " " + Game.At(start + d * 2.3f));
			Assert.Equal(start + d * 3, hero.transform.position);
			Assert.Same(Game.RoomAt(start + d * 3), hero.currentRoom);
		}
	
		[Fact]
		public void AttackDealsDamageAndAKillPaysOnceFreesTheRoomAndLeavesOneCorpse()
		{
			Game game = new Game(seed: 3);
			Character enemy = game.EnemyNextToHero(out Vector3 at);
			Assert.Same(enemy.transform, Game.RoomAt(at).content);
			// Adrenaline's bonus is left to its own test.
			game.Hero.GetComponent<Adrenaline>().damagePerEnemy = 0;
			int health = enemy.currentHealth;

			string hit = game.Tap(at);
			Assert.Equal(health - 5, enemy.currentHealth);
			Assert.Contains("Notificator/Message(Clone): 5", hit);
			Assert.Contains(enemy.name + "/Health: " + (health - 5), hit);

			// The kill is followed by Adrenaline's bonus hit on the dead enemy: its reward is still paid once.
			enemy.currentHealth = 3;
			// The reward expected for the kill is maxHealth plus twice pureDamage.
			int reward = enemy.maxHealth + enemy.pureDamage * 2;
			// Refills the actions so that the killing tap is not refused.
			CombatHandler.currentPlayerActions = 3;
			string kill = game.Tap(at);
			Assert.Equal(reward, CombatHandler.coins);
			Assert.False(enemy);
			Assert.Null(Game.RoomAt(at).content);
			Assert.DoesNotContain(enemy.GetComponent<Enemy>(), CombatHandler.enemyQueue);
			Assert.Equal(3, CombatHandler.enemyQueue.Count);
			// Exactly one corpse, even though the bonus hit lands on the enemy that is already
			// dead.
			Assert.Single(Host.LiveObjects(), g => g.name == "Corpse(Clone)");
			Assert.Contains("Coins: " + reward, kill);
		}

		[Fact]
		public void RModeTapTurnsTheRoomsWallsForOneActionAndALockedRoomRefuses()
		{
			Game game = new Game(seed: 3);
			Vector3 at = game.Hero.transform.position;
			Room room = Game.RoomAt(at);
			Vector3[] before = room.walls.Select(w => w.position).ToArray();
			Assert.Contains("Mode/Label: R", game.Do("press Mode"));
			game.Tap(at);
			Assert.Equal(2, CombatHandler.currentPlayerActions);
			// An angle of 270 is a quarter turn clockwise, and it cost one action.
			Assert.Equal(270f, room.transform.eulerAngles.z, 3);
			for (int i = 0; i < 4; i++)
				Assert.Equal(before[i] - at, Quaternion.Euler(0, 0, 90) * (room.walls[i].position - at));

			// A room locked for the player refuses the turn: the angle and the action count both
			// stay unchanged.
			room.lockedForPlayer = true;
			game.Tap(at);
			Assert.Equal(2, CombatHandler.currentPlayerActions);
			Assert.Equal(270f, room.transform.eulerAngles.z, 3);
			Assert.Contains("Mode/Label: A", game.Do("press Mode"));
		}
	
		[Fact]
		public void LockTrapsComeInAPairOnNeighbouringRoomsAndLockBothOnceTurnedTogether()
		{
			Game game = new Game(seed: 3);
			LockTrap[] traps = Object.FindObjectsOfType<LockTrap>();
			Assert.Equal(2, traps.Length);
			Assert.Same(traps[1], traps[0].pairedTrap);
			Assert.Same(traps[0], traps[1].pairedTrap);
			Room a = traps[0].room, b = traps[1].room;
			Assert.Contains(traps[0].transform.parent, a.walls);
			Assert.Contains(traps[1].transform.parent, b.walls);
			Assert.Equal(1f, Vector3.Distance(a.transform.position, b.transform.position), 3);

			// Leaves enough actions for up to 16 turns.
			CombatHandler.currentPlayerActions = 99;
			game.Do("press Mode");
			// Turns b three times and then a once, and repeats, until both traps face each other
			// and the rooms lock.
			for (int i = 0; i < 16 && !a.locked; i++)
				game.Tap((i % 4 == 3 ? a : b).transform.position);
			Assert.True(Vector3.Distance(traps[0].transform.position, traps[1].transform.position) < 0.5f);
			Assert.True(a.locked && a.lockedForPlayer && b.locked && b.lockedForPlayer);
			Assert.All(traps, t => Assert.Equal("active trap", t.GetComponent<SpriteRenderer>().sprite.name));

			float angle = a.transform.eulerAngles.z;
			int actions = CombatHandler.currentPlayerActions;
			// Once locked, the room neither turns nor charges an action.
			game.Tap(a.transform.position);
			Assert.Equal(angle, a.transform.eulerAngles.z);
			Assert.Equal(actions, CombatHandler.currentPlayerActions);
		}
	}
}
