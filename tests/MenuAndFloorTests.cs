/*
 * Checks the main menu and a freshly generated floor through text dumps and scene queries. The
 * menu part steps the size and difficulty switchers and expects Play to work only while both show
 * their first item. The floor part checks the room grid, where the hero, enemies and fixed pieces
 * are placed, and the starting HUD values.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class MenuAndFloorTests
	{
		[Fact]
		public void MainMenuStepsTheSwitchersAndPlaysOnlyOnTheirFirstItems()
		{
			Game game = new Game(play: false);
			string menu = game.Do("show gui");
			Assert.Contains("gui button Play\n", menu);
			// Both switchers start on their first item, with the left arrow disabled.
			Assert.Contains("gui label Select size\ngui button < (disabled)\ngui label Unlimited\ngui button >\n", menu);
			Assert.Contains("gui label Select difficulty\ngui button < (disabled)\ngui label Unbalanced\ngui button >\n", menu);

			// One step right on size disables Play, and pressing it leaves the scene on MainMenu.
			Assert.Contains("gui button Play (disabled)\ngui label Select size\ngui button <\ngui label Small\n", game.Do("gui >", "show gui"));
			Assert.Contains("is disabled", game.Do("gui Play"));
			Assert.Equal("MainMenu", Host.LoadedScene);
			Assert.Contains("gui button Play\ngui label Select size\ngui button < (disabled)\ngui label Unlimited", game.Do("gui <", "show gui"));

			// Four "gui > 2" steps end on "Just die" with the right arrow disabled; four "gui < 2"
			// steps back let Play load CombatFloor.
			game.Do("gui > 2", "gui > 2", "gui > 2", "gui > 2");
			Assert.Contains("gui label Just die\ngui button > (disabled)", game.Do("show gui"));
			Assert.Contains("Scene: CombatFloor", game.Do("gui < 2", "gui < 2", "gui < 2", "gui < 2", "gui Play"));
		}

		[Fact]
		public void FloorHasARoomOnEveryCellWithAMissingWallAndPlacesEachPieceInItsOwnRoom()
		{
			Game game = new Game(seed: 7);
			Room[] rooms = Object.FindObjectsOfType<Room>();
			// 36 distinct positions fit the ±2.5 range only as six half-integer values per axis, a
			// 6 by 6 grid.
			Assert.Equal(36, rooms.Length);
			Assert.Equal(36, rooms.Select(r => r.transform.position.ToString()).Distinct().Count());
			Assert.All(rooms, r =>
			{
				Vector3 p = r.transform.position;
				Assert.True(p.x % 1 == 0.5f || p.x % 1 == -0.5f);
				Assert.InRange(p.x, -2.5f, 2.5f);
				Assert.InRange(p.y, -2.5f, 2.5f);
				// Each room has at least one wall whose collider and sprite are both off.
				Assert.Contains(r.walls, w => !w.collider2D.enabled && !w.GetComponent<SpriteRenderer>().enabled);
			});

			Character hero = game.Hero;
			Assert.Same(hero.transform, hero.currentRoom.content);
			Assert.Equal(hero.transform.position, hero.currentRoom.transform.position);

			Enemy[] enemies = Object.FindObjectsOfType<Enemy>();
			Assert.Equal(4, enemies.Length);
			// The enemies found in the scene and the turn queue must hold the same objects; both
			// sides are sorted by hash so that order does not matter.
			Assert.Equal(enemies.OrderBy(e => e.GetHashCode()), CombatHandler.enemyQueue.OrderBy(e => e.GetHashCode()));
			Assert.All(enemies, e => Assert.Same(e.transform, Game.RoomAt(e.transform.position).content));

			Component[] pieces = { Object.FindObjectOfType<HealPool>(), Object.FindObjectOfType<Stairs>(),
				Object.FindObjectOfType<Chest>(), Object.FindObjectOfType<ArtifactChest>() };
			Vector3[] taken = pieces.Select(p => p.transform.position)
				.Concat(enemies.Select(e => e.transform.position)).Append(hero.transform.position).ToArray();
			Assert.All(taken, p => Assert.NotNull(Game.RoomAt(p)));
			// Nine positions (four pieces, four enemies and the hero) must all differ, so no room
			// holds two of them.
			Assert.Equal(9, taken.Select(p => p.ToString()).Distinct().Count());

			string hud = game.Do("show text");
			Assert.Contains("text Coins: 0 (white)", hud);
			Assert.Contains("text Hero(Clone)/Health: 20 (white)", hud);
			Assert.Contains("text Hero(Clone)/Damage: 5 (white)", hud);
			Assert.Contains("text Hero(Clone)/Actions: 3 (white)", hud);
		}
	}
}
