/*
 * Refreshes an enemy's popup every frame with its health, base damage and place in the turn order.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyPopup : MonoBehaviour {

    Enemy enemy;
    Character character;

    public Text health;
    public Text damage;
    public Text turn;
    
    // Use this for initialization
	void Start () 
    {
        enemy = GetComponent<Enemy>();
        character = GetComponent<Character>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        health.text = character.currentHealth.ToString();

        // Counted from the end of enemyQueue: with three enemies, index 0 shows 3 and index 2
        // shows 1.
        int turnNumber = CombatHandler.enemyQueue.Count - CombatHandler.enemyQueue.IndexOf(enemy);
        turn.text = turnNumber.ToString();

        damage.text = character.pureDamage.ToString();
	}
}
