using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Refreshes the hero's popup every frame with current health, base damage and CombatHandler's
/// current player action count.
/// </summary>
public class HeroPopup : MonoBehaviour {

    Character character;

    public Text health;
    public Text damage;
    public Text turn;
    
    // Use this for initialization
	void Start () 
    {
        character = GetComponent<Character>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        health.text = character.currentHealth.ToString();

        int turnNumber = CombatHandler.currentPlayerActions;
        turn.text = turnNumber.ToString();

        damage.text = character.pureDamage.ToString();
	}
}
