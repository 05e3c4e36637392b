/*
 * Tests the enemy side of the turn cycle on seed-3 games. Ending a turn locks player control while
 * enemies act, then refills the actions. Enemies chase a hero in sight, walk on to where they last
 * saw it, turn rooms when walled in and roam otherwise, but leave locked rooms unturned. Death and
 * restart, mouse and keyboard input, and the fading of notifications are checked from the same
 * seed.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class TurnTests
	{
		[Fact]
		public void EndTurnLetsTheNextEnemyAttackTheAdjacentHeroThenRefillsTheActions()
		{
			Game game = new Game(seed: 3);
			Character hero = game.Hero;
			Enemy enemy = game.EnemyNextToHero(out _).GetComponent<Enemy>();
			int damage = enemy.GetComponent<Character>().pureDamage;
			Button endTurn = Game.Named<Button>("EndTurn");
			// Invoking the button directly and running only two frames captures the state in the
			// middle of the enemy turn.
			endTurn.onClick.Invoke();
			game.Session.Frames(2);
			Assert.False(endTurn.interactable);
			Assert.False(PlayerInput.controlEnabled);

			game.Do("wait 1");
			string turn = game.Output;
			Assert.Equal(20 - damage, hero.currentHealth);
			Assert.Contains("Hero(Clone)/Health: " + (20 - damage), turn);
			// After a one-second wait the hit has landed, the actions are refilled and EndTurn is
			// usable again.
			Assert.Equal(CombatHandler.maxPlayerActions, CombatHandler.currentPlayerActions);
			Assert.True(endTurn.interactable);
			// The enemy that acted is at index 0 and shows turn 4.
			Assert.Same(enemy, CombatHandler.enemyQueue[0]);
			Assert.Contains(enemy.name + "/Turn: 4", turn);
		}
	
		[Fact]
		public void AnEnemyStepsTowardAHeroInSightThenWalksToWhereItSawItOneRoomAtATime()
		{
			Game game = new Game(seed: 3);
			Vector3 start = game.Hero.transform.position;
			Vector3 d = Game.FreeLine(start, 3);
			for (int k = 0; k <= 3; k++)
				Game.OpenAround(start + d * k);
			Enemy enemy = game.PlaceEnemy(start + d * 3);
			game.Do("press EndTurn");
			Assert.Equal(start + d * 2, enemy.transform.position);

			// The hero leaves the line; a wall then stands between the enemy and that room, 1.5 rooms away.
			Vector3 side = Game.FreeLine(start, 1, Game.Directions.Where(q => Vector3.Distance(q, d) > 1.1f && Vector3.Distance(q, -d) > 0.1f).ToArray());
			game.Tap(start + side);
			Assert.Equal(start + side, game.Hero.transform.position);
			// facing maps d to 0 for up, 1 for right, 2 for down and 3 for left; 1 << facing
			// passes the single bit for that side.
			int facing = d.x > 0 ? 1 : d.x < 0 ? 3 : d.y > 0 ? 0 : 2;
			Game.RoomAt(start).GenerateDungeon(1 << facing);
			Game.ActsNext(enemy);
			game.Do("press EndTurn");
			// The enemy walks to the room where it last saw the hero, one room at a time, and that
			// room's content points to it.
			Assert.Equal(start + d, enemy.transform.position);
			Assert.Same(enemy.transform, Game.RoomAt(start + d).content);

			// Once that room is locked the enemy turns it no more and roams elsewhere.
			Room locked = Game.RoomAt(start);
			locked.locked = true;
			float z = locked.transform.eulerAngles.z;
			Game.ActsNext(enemy);
			game.Do("press EndTurn");
			// The locked room keeps its angle, and the enemy moves one room elsewhere.
			Assert.Equal(z, locked.transform.eulerAngles.z);
			Assert.Equal(1f, Vector3.Distance(start + d, enemy.transform.position), 3);
		}

		[Fact]
		public void AnEnemyWalledInTurnsARoomAndOneInTheOpenRoams()
		{
			Game game = new Game(seed: 3);
			Vector3 hero = game.Hero.transform.position;
			Room far = Object.FindObjectsOfType<Room>().First(r =>
				!r.content && !Utility.isOrthogonal(r.transform.position, hero) && Vector3.Distance(r.transform.position, hero) > 2);
			Vector3 at = far.transform.position;
			foreach (Room r in Object.FindObjectsOfType<Room>())
				if (Vector3.Distance(r.transform.position, at) < 1.5f)
					r.GenerateDungeon(15);
			Enemy enemy = game.PlaceEnemy(at);
			game.Do("press EndTurn");
			Assert.Equal(at, enemy.transform.position);
			// Walled in, the enemy stays put and a room within one of it has been turned.
			Assert.Contains(Object.FindObjectsOfType<Room>(), r => Vector3.Distance(r.transform.position, at) <= 1 && r.transform.eulerAngles.z > 1);

			Game.OpenAround(at);
			Game.ActsNext(enemy);
			game.Do("press EndTurn");
			// Once opened, the enemy moves one room and its currentRoom follows.
			Assert.Equal(1f, Vector3.Distance(at, enemy.transform.position), 3);
			Assert.Same(enemy.GetComponent<Character>().currentRoom, Game.RoomAt(enemy.transform.position));

			// Walled in a locked room of its own, it turns nothing and stays.
			Vector3 p = enemy.transform.position;
			Game.OpenAround(p);
			Room own = Game.RoomAt(p);
			own.GenerateDungeon(15);
			own.locked = true;
			float z = own.transform.eulerAngles.z;
			Game.ActsNext(enemy);
			game.Do("press EndTurn");
			Assert.Equal(z, own.transform.eulerAngles.z);
			Assert.Equal(p, enemy.transform.position);
		}

		[Fact]
		public void TheHerosDeathHidesItAndRestartResetsTheRunOnANewFloor()
		{
			Game game = new Game(seed: 3);
			Character hero = game.Hero;
			game.EnemyNextToHero(out _);
			hero.currentHealth = 1;
			Assert.DoesNotContain("button Restart", game.Do("show Restart"));
			game.Do("press EndTurn");
			// At 1 health the hit kills the hero, which is deactivated; control stops and Restart
			// appears.
			Assert.False(hero.gameObject.activeSelf);
			Assert.False(PlayerInput.controlEnabled);
			Assert.Contains("button Restart", game.Do("show Restart"));

			CombatHandler.coins = 40;
			CombatHandler.keys = 2;
			CombatHandler.essence = 1;
			CombatHandler.floor = 3;
			Assert.Contains("Scene: CombatFloorMobile", game.Do("press Restart"));
			// Restart sets coins and keys to 0, essence to 10, floor to 1 and actions to 3. The
			// old hero is destroyed and a new one has 20 health.
			Assert.Equal(0, CombatHandler.coins);
			Assert.Equal(0, CombatHandler.keys);
			Assert.Equal(10, CombatHandler.essence);
			Assert.Equal(1, CombatHandler.floor);
			Assert.Equal(3, CombatHandler.currentPlayerActions);
			Assert.False(hero);
			Assert.Equal(20, game.Hero.currentHealth);
			Assert.True(PlayerInput.controlEnabled);
		}

		[Fact]
		public void MouseControlOnceEnabledMovesTurnsRoomsAndRestartsAndEscapeQuits()
		{
			Game game = new Game(seed: 3);
			Character hero = game.Hero;
			Vector3 start = hero.transform.position;
			Game.OpenAround(start);
			Vector3 d = Game.FreeLine(start, 1);
			game.Do("click " + Game.At(start + d));
			// Before MouseControl is enabled, a click does not move the hero.
			Assert.Equal(start, hero.transform.position);

			game.Do("enable MouseControl", "click " + Game.At(start + d));
			Assert.Equal(start + d, hero.transform.position);
			game.Do("rclick " + Game.At(start));
			// A right click turns the hero's room to 270 degrees.
			Assert.Equal(270f, Game.RoomAt(start).transform.eulerAngles.z, 3);

			// Key R reloads CombatFloor with a new hero, and Escape quits and ends the session.
			Assert.Contains("Scene: CombatFloor\n", game.Do("key R"));
			Assert.False(hero);
			Assert.True(game.Hero);
			Assert.Contains("Application quit", game.Do("key Escape"));
			Assert.True(game.Session.Ended);
		}

		[Fact]
		public void NotificationsRiseAndHideAfterTheirTime()
		{
			Game game = new Game(seed: 3);
			Vector3 at = game.Hero.transform.position;
			Notificator.AddNewNotify("hello", at, Color.green);
			Text message = Host.LiveComponents<Text>().First(t => t.text == "hello");
			// After 4 frames the message is still shown and has risen above its start; after 12
			// more it is hidden.
			game.Session.Frames(4);
			Assert.True(message.gameObject.activeSelf);
			Assert.True(message.transform.position.y > at.y);
			game.Session.Frames(12);
			Assert.False(message.gameObject.activeSelf);
			Assert.Contains("Notificator/Message(Clone): hello (green)", game.Output);
		}
	}
}
