/*
 * Sells health and damage upgrades for coins. Each price comes from the hero's current stat, and
 * the labels and button states are refreshed every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeManager : MonoBehaviour {
	private int healthPrice;
	public float healthCostMultiplier = 1f;
	public int healthIncrement = 5;

	private int damagePrice;
	public float damageCostMultiplier = 4f;
	public int damageIncrement = 1;

	private Character hero;

	public Button healthButton;
	public Text healthPriceText;
	public Text healthCount;

	public Button damageButton;
	public Text damagePriceText;
	public Text damageCount;

	// Use this for initialization
	void Start () {
		hero = GameObject.FindGameObjectWithTag("Player").GetComponent<Character>();
		// Prices are the multiplier times the current stat, truncated to an int. Max health 20
		// costs 20, and damage 3 costs 12 with the default multiplier of 4.
		healthPrice = (int)(healthCostMultiplier * hero.maxHealth);
		damagePrice = (int)(damageCostMultiplier * hero.pureDamage);
	}

	public void UpgradeHealth()
	{
		CombatHandler.coins -= healthPrice;
		hero.maxHealth += healthIncrement;
		// After an upgrade the price is recomputed from the new stat, so health 25 then costs 25.
		healthPrice = (int)(healthCostMultiplier * hero.maxHealth);
	}

	public void UpgradeDamage()
	{
		CombatHandler.coins -= damagePrice;
		hero.pureDamage += damageIncrement;
		damagePrice = (int)(damageCostMultiplier * hero.pureDamage);
	}
	
	// Update is called once per frame
	void Update () {
		healthCount.text = hero.maxHealth.ToString();
		healthPriceText.text = healthPrice.ToString();
		// Buttons are enabled only when the price is affordable. The upgrade methods themselves do
		// not check coins.
		healthButton.interactable = (healthPrice <= CombatHandler.coins);

		damageCount.text = hero.pureDamage.ToString();
		damagePriceText.text = damagePrice.ToString();
		damageButton.interactable = (damagePrice <= CombatHandler.coins);
	}
}
