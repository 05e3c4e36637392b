/*
 * Builds a combat floor in Awake: a size×size grid of rooms, the hero in a random room, four
 * enemies, interactive elements and a pair of linked wall traps. avRooms holds the rooms still
 * free, and each placement removes its room so no two things share one. The enemy queue and the
 * room list are handed to CombatHandler during the same Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class CombatFloor : MonoBehaviour {

	public Transform roomPrefab;
	public Transform heroPrefab;
	public Transform[] enemyPrefabs;
	public Transform healWellPrefab = null;
	public Transform stairsPrefab = null;
	public Transform chestPrefab = null;
	public Transform itemChestPrefab = null;
	public Transform lockTrapPrefab = null;

	public List<Enemy> enemies = new List<Enemy> ();
	
	private CombatHandler combatHandler;

	/// <summary>
	/// Free rooms only; it shrinks with each placement, while rooms keeps every room.
	/// </summary>
	private List<Transform> avRooms = new List<Transform> ();

	private List<Room> rooms = new List<Room>();

	/// <summary>
	/// With 6, the loops run from -3 to 2, giving 36 rooms centred at half-integer coordinates from
	/// -2.5 to 2.5.
	/// </summary>
	public static int size = 6;

	// Use this for initialization
	void Awake () {
		combatHandler = GetComponent<CombatHandler> ();
		GenerateCombatFloor ();
		SpawnEnemies (4);
		combatHandler.UpdateRoomInfo (rooms);
		SpawnInteractiveElements ();
	}
	
	void GenerateCombatFloor()
	{
		for (int i = -size / 2; i < size / 2; i++) {
			for(int j=-size/2; j < size/2; j ++)
			{
				Transform newRoom = Instantiate(roomPrefab, new Vector2(i + 0.5f, j+0.5f), Quaternion.identity) as Transform;
				newRoom.GetComponent<Room>().GenerateCombat();
				avRooms.Add(newRoom);
                rooms.Add(newRoom.GetComponent<Room>());
			}
		}
		int randomRoom = Random.Range (0, avRooms.Count);

		Transform emptyRoom = avRooms [randomRoom];

		GameObject playerObject = GameObject.FindGameObjectWithTag ("Player");
		Transform player;
		// A hero carried over from an earlier floor is moved rather than recreated;
		// DontDestroyOnLoad keeps it through the next scene load.
		if (playerObject) {
			player = playerObject.transform;
			player.position = (emptyRoom.position);
		} else {
			player = Instantiate (heroPrefab, emptyRoom.position, Quaternion.identity) as Transform;
		}
		
		
		emptyRoom.GetComponent<Room> ().content = player;
		DontDestroyOnLoad (player.gameObject);
		FindObjectOfType<PlayerInput> ().hero = player.GetComponent<CharacterMotor> ();
		FindObjectOfType<PlayerInput> ().heroGO = player.gameObject;
		player.GetComponent<Character>().currentRoom = emptyRoom.GetComponent<Room>();
	
		avRooms.Remove (emptyRoom);
	}

	void SpawnEnemies (int count)
	{
		// Clamped to the free rooms, so a small grid spawns fewer enemies rather than indexing an
		// empty list.
		count = Mathf.Min (count, avRooms.Count);
		for (int i = 0; i < count; i++) {
			int randRoomId = Random.Range (0, avRooms.Count);
			int randomEnemyId = Random.Range (0, enemyPrefabs.Length);
			
			Transform room = avRooms [randRoomId];
			Transform enemy = Instantiate (enemyPrefabs [randomEnemyId], room.position, Quaternion.identity) as Transform;
			enemies.Add (enemy.GetComponent<Enemy> ());
			enemy.GetComponent<Enemy>().roomsHistory.Insert(0, room);
			room.GetComponent<Room>().content = enemy;
			enemy.GetComponent<Character>().currentRoom = room.GetComponent<Room>();
			avRooms.Remove(room);
		}
		// InitEnemyQueue shuffles these enemies into CombatHandler.enemyQueue and empties the
		// enemies list as it goes.
		combatHandler.InitEnemyQueue (enemies);
	}


	void SpawnElement (Transform prefab)
	{
		int roomId = Random.Range (0, avRooms.Count);
		Transform room = avRooms [roomId];
		Instantiate (prefab, room.position, Quaternion.identity);
		avRooms.Remove (room);
	}


	/// <summary>
	/// Picks a random visible wall, then partner walls in a different room whose centre is within
	/// 1.1, i.e. an orthogonal neighbour since diagonals sit about 1.41 apart, and that are more
	/// than 0.2 from the first wall.
	/// </summary>
	void SpawnWallTrap (Transform wallTrapPrefab)
	{
		GameObject[] walls = GameObject.FindGameObjectsWithTag("wall");
		List<Transform> existedWalls = new List<Transform>();
		foreach (GameObject wall in walls) {
			SpriteRenderer rend = wall.GetComponent<SpriteRenderer>();

			// Only walls with an enabled renderer count; hidden walls are skipped.
			if(rend.enabled)
				existedWalls.Add(wall.transform);
		}

		int firstTrapWallId = Random.Range(0, existedWalls.Count);

		List<Transform> possibleWallsTrap = new List<Transform>();

		foreach (Transform wall in existedWalls) {
			if(existedWalls.IndexOf(wall) != firstTrapWallId &&
			   wall.parent != existedWalls[firstTrapWallId].parent &&
			   Vector3.Distance(wall.parent.position, existedWalls[firstTrapWallId].parent.position) <= 1.1f &&
			   Vector3.Distance(wall.position, existedWalls[firstTrapWallId].position) > 0.2f)
			{
				possibleWallsTrap.Add(wall);
			}
		}

		// Traps spawn only in pairs, so with no partner candidate no trap is created.
		if(possibleWallsTrap.Count > 0)
		{
			Transform wallTrap = Instantiate(wallTrapPrefab, existedWalls[firstTrapWallId].position, existedWalls[firstTrapWallId].rotation) as Transform;
			wallTrap.parent = existedWalls[firstTrapWallId];
			// Offsets the trap along the wall's local x by half the collider's world width, or by
			// its height when the wall is turned about 90 degrees.
			if((existedWalls[firstTrapWallId].rotation.eulerAngles.z%180 < 1))
				wallTrap.localPosition = new Vector3(existedWalls[firstTrapWallId].collider2D.bounds.size.x/2, 0);
			else
				wallTrap.localPosition = new Vector3(existedWalls[firstTrapWallId].collider2D.bounds.size.y/2, 0);
			WallTrap firstTrap = wallTrap.GetComponent<WallTrap>();

			int secondWallId = Random.Range(0, possibleWallsTrap.Count);
			Transform secondWallTrap = Instantiate(wallTrapPrefab, possibleWallsTrap[secondWallId].position, possibleWallsTrap[secondWallId].rotation) as Transform;
			secondWallTrap.parent = possibleWallsTrap[secondWallId];
			if((possibleWallsTrap[secondWallId].rotation.eulerAngles.z%180 < 1))
				secondWallTrap.localPosition = new Vector3(possibleWallsTrap[secondWallId].collider2D.bounds.size.x/2, 0);
			else
				secondWallTrap.localPosition = new Vector3(possibleWallsTrap[secondWallId].collider2D.bounds.size.y/2, 0);
			WallTrap secondTrap = secondWallTrap.GetComponent<WallTrap>();
			// Each trap holds a reference to the other.
			firstTrap.pairedTrap = secondTrap;
			secondTrap.pairedTrap = firstTrap;
		}
	}

	void SpawnInteractiveElements ()
	{
		SpawnElement (healWellPrefab);
		SpawnElement (stairsPrefab);
		SpawnElement (chestPrefab);
		SpawnElement (itemChestPrefab);
		SpawnWallTrap (lockTrapPrefab);
	}
	
}
