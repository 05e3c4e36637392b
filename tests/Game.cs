// Drives the game through the example's own scenes and typed commands, with the game's statics
// put back as a new start of the program would have them.
using System.Globalization;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public sealed class Game
	{
		readonly StringWriter output = new StringWriter();
		public readonly Session Session;

		public Game(int seed = 1, bool play = true)
		{
			CombatHandler.GameOver();
			CombatHandler.currentPlayerActions = 0;
			ArtifactChest.allArtifacts.Clear();
			UndeadAbomination.corpses.Clear();
			PlayerInput.targetSkill = null;
			Character.processTurn = null;
			Session = new Session(seed, output);
			if (play)
				Do("gui Play");
		}

		/// <summary>Runs the commands and returns what they printed.</summary>
		public string Do(params string[] commands)
		{
			int start = output.GetStringBuilder().Length;
			foreach (string c in commands)
				Session.Run(c);
			return output.ToString().Substring(start);
		}

		public string Output { get { return output.ToString(); } }

		public static string At(Vector3 p) { return string.Format(CultureInfo.InvariantCulture, "{0} {1}", p.x, p.y); }

		public string Tap(Vector3 p) { return Do("tap " + At(p)); }

		public Character Hero { get { return GameObject.FindGameObjectWithTag("Player").GetComponent<Character>(); } }

		public static Room RoomAt(Vector3 p)
		{
			return Object.FindObjectsOfType<Room>().FirstOrDefault(r => Vector3.Distance(r.transform.position, p) < 0.1f);
		}

		/// <summary>The live component of that object name, as the scene made it.</summary>
		public static T Named<T>(string objectName) where T : Component
		{
			return Host.LiveComponents<T>().First(c => c.name == objectName);
		}

		public static Vector3[] Directions = { new Vector3(1, 0), new Vector3(-1, 0), new Vector3(0, 1), new Vector3(0, -1) };

		/// <summary>A direction in which the next steps rooms from p exist and hold nobody.</summary>
		public static Vector3 FreeLine(Vector3 p, int steps, params Vector3[] among)
		{
			return (among.Length > 0 ? among : Directions).First(d => Enumerable.Range(1, steps).All(k => Free(p + d * k)));
		}

		static bool Free(Vector3 p)
		{
			Component[] pieces = { Object.FindObjectOfType<HealPool>(), Object.FindObjectOfType<Stairs>(),
				Object.FindObjectOfType<Chest>(), Object.FindObjectOfType<ArtifactChest>() };
			return RoomAt(p) && !RoomAt(p).content && pieces.All(c => !c || Vector3.Distance(c.transform.position, p) > 0.1f);
		}

		/// <summary>Puts the piece in an open neighbouring room and walks the hero into it.</summary>
		public string Enter(Component piece)
		{
			Vector3 start = Hero.transform.position;
			OpenAround(start);
			Vector3 d = FreeLine(start, 1);
			piece.transform.position = start + d;
			return Tap(start + d);
		}

		/// <summary>Gives the hero the artifact of that type with its skill number index switched on, as the inventory does.</summary>
		public T Activate<T>(System.Type artifactType, int index) where T : Skill
		{
			Inventory inventory = Hero.GetComponent<Inventory>();
			Artifact artifact = ArtifactChest.allArtifacts.First(a => a.GetType() == artifactType);
			inventory.ObtainArtifact(artifact);
			inventory.ActivateArtifact(artifact, index);
			Session.Frames(1);
			return Hero.GetComponent<T>();
		}

		/// <summary>Takes the stairs to the transition level.</summary>
		public string NextFloor()
		{
			Enter(Object.FindObjectOfType<Stairs>());
			return Do("press ActionButton");
		}

		/// <summary>Moves an enemy into the room at p (setting its position, as Blink does) and makes it the next to act.</summary>
		/// <remarks>It takes an enemy with one action that walks as walls let it, where there is one.</remarks>
		public Enemy PlaceEnemy(Vector3 p, Enemy e = null)
		{
			e = e ?? CombatHandler.enemyQueue.OrderBy(x => x.maxActions > 1 || x.ignoreWalls).First();
			e.transform.position = p;
			ActsNext(e);
			Session.Frames(1);
			return e;
		}

		/// <summary>Opens the rooms around the hero and places an enemy (by default one that walks as walls let it) next to it.</summary>
		public Character EnemyNextToHero(out Vector3 at, Enemy which = null)
		{
			Vector3 start = Hero.transform.position;
			OpenAround(start);
			at = start + FreeLine(start, 1);
			return PlaceEnemy(at, which).GetComponent<Character>();
		}

		public static void ActsNext(Enemy e)
		{
			CombatHandler.enemyQueue.Remove(e);
			CombatHandler.enemyQueue.Add(e);
		}

		/// <summary>Takes away every wall of the rooms around p (through Room.GenerateDungeon).</summary>
		public static void OpenAround(Vector3 p)
		{
			foreach (Room r in Object.FindObjectsOfType<Room>())
				if (Vector3.Distance(r.transform.position, p) < 1.5f)
					r.GenerateDungeon(0);
		}
	}
}
