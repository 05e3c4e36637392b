/*
 * Paid well that restores the hero to full health for coins. Start multiplies the price and its
 * increment by the current floor, and each heal raises the price.
 */
using UnityEngine;

public class HealPool : MonoBehaviour {

	private Character hero;

	public int price = 10;
	public int priceIncrement = 5;

	// Use this for initialization
	void Start () {
		price *= CombatHandler.floor;
		priceIncrement *= CombatHandler.floor;
		hero = GameObject.FindGameObjectWithTag ("Player").GetComponent<Character> ();
	}

	void Heal ()
	{
		int healValue = hero.maxHealth - hero.currentHealth;
		Notificator.AddNewNotify(healValue, hero.transform.position, Color.green);
		CombatHandler.coins -= price;
		price += priceIncrement;
		hero.currentHealth = hero.maxHealth;
		// Refreshes the button at once, so it shows the new price and stays disabled because
		// health is now full.
		ActionButton.UpdateActionButton (Heal, "Heal", price <= CombatHandler.coins && hero.currentHealth < hero.maxHealth, true, price.ToString (), Color.yellow);
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player") )
        {
            ActionButton.UpdateActionButton(Heal, "Heal", price <= CombatHandler.coins && hero.currentHealth < hero.maxHealth, true, price.ToString(), Color.yellow);
        }
    }

}
