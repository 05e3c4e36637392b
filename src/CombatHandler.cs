/*
 * Holds run-wide static state (coins, keys, essence, floor, action points) and drives the enemy
 * turn. EnemyTurn rotates the queue so the last enemy acts and then moves to the front.
 * NextEnemyAction is then called again, by the movers each time an animation ends, until the
 * current enemy has no action left. At that point the hero's turn starts with full actions.
 */
using UnityEngine;
using System.Collections.Generic;

public class CombatHandler : MonoBehaviour {

	
	public static List<Enemy> enemyQueue = new List<Enemy> ();
	private Enemy currentEnemy;
	public int actionsPerEnemy = 3;
	public static int maxPlayerActions = 3;
	public static int currentPlayerActions;
	private int usedActions;
	public static int coins = 0;
	public static int keys = 0;
	public static int essence = 10;
	public static int floor = 1;
	public static int maxFloors = 0;
    public static int difficultyIndex = 0;

	public static List<Room> rooms = new List<Room>();

    public static void RemoveAttackActions(int bonus)
    {
        // Example: with max 3, current 3 and bonus 1, 1 action is left; without a bonus the result
        // is 0, and it never drops below 0.
        currentPlayerActions = Mathf.Max(0, currentPlayerActions - maxPlayerActions + bonus);
    }

	private static CombatHandler instance;


	public static void GameOver()
	{
		coins = 0;
		keys = 0;
		maxPlayerActions = 3;
		floor = 1;
		essence = 10;
	}
	// Use this for initialization
	void Start () {
		WallTrap.traps.Clear ();
		instance = this;
		currentPlayerActions = maxPlayerActions;
	}

	public void InitEnemyQueue (List<Enemy> enemyList)
	{
		enemyQueue.Clear ();
		int instances = enemyList.Count;
		// Inserts randomly chosen elements at the front, which empties the passed list.
		for (int i = 0; i < instances; i++) {
			int randomId = Random.Range (0, enemyList.Count);
			enemyQueue.Insert (0, enemyList [randomId]);
			enemyList.RemoveAt(randomId);
		}


	}

	public void EnemyTurn ()
	{
		if (enemyQueue.Count <= 0) {
			StartHeroTurn();
			return;
		}
		PlayerInput.controlEnabled = false;
		currentEnemy = enemyQueue [enemyQueue.Count - 1];
        enemyQueue.Remove(currentEnemy);
		enemyQueue.Insert(0, currentEnemy);
		currentEnemy.RefreshActions ();
		usedActions += maxPlayerActions - currentPlayerActions;
		// Accumulates the hero's spent actions, capped at the queue size times actionsPerEnemy,
		// e.g. 4 enemies × 3 = 12.
		usedActions = Mathf.Min (usedActions, enemyQueue.Count * actionsPerEnemy);
		
		NextEnemyAction ();
	}

	public static void StartEnemyTurn ()
	{
		instance.EnemyTurn ();
	}

	private void StartHeroTurn ()
	{
		currentPlayerActions = maxPlayerActions;
		PlayerInput.NextHeroAction ();
	}

	public static void NextEnemyAction ()
	{
		instance.EnemyAction ();
	}

	private void EnemyAction ()
	{
		if (!currentEnemy.NextAction ()) {
			StartHeroTurn();
		}
	}

    public void UpdateRoomInfo(List<Room> tRooms)
    {
        rooms = tRooms;
    }
}
