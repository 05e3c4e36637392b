/*
 * Chest whose single roll, chance in 0–99, picks one outcome against cumulative thresholds: a
 * trap, a full heal, essence or keys, or gold scaled by floor. Start computes the gold and either
 * shows the trapped sprite or disarms the chest, depending on the hero's skills. Opening applies
 * the outcome once and disables the collider.
 */
using UnityEngine;

public class Chest : MonoBehaviour {

	public Sprite openedChest;
	public Sprite commonChest;
	public Sprite trappedChest;
	private Character hero;
	
	public int damageChance = 15;
	public int damage = 5;
	
	public int healChance = 30;
	
	public int itemChance = 45;
	public int itemBaseCount = 5;
	public int itemCountDeviation = 5;
	
	public int goldChance = 100;
	public int baseGold = 30;
	public int goldDeviation = 10;
	
	private int reward;

	[HideInInspector]
	public int chance;

	// Rolled before any Start, so the hero's TrapDetection and LuckyLoot see the real roll.
	void Awake () {
		chance = Random.Range (0, 100);
	}

	// Use this for initialization
	void Start () {
		// With the defaults on floor 2, 30*2 plus Random.Range(0, 22) gives 60 to 81 gold.
		reward = baseGold*CombatHandler.floor + Random.Range (0, (goldDeviation+1)*CombatHandler.floor);
		hero = GameObject.FindGameObjectWithTag ("Player").GetComponent<Character> ();
		if (hero.GetComponent<TrapDetection>() && chance < damageChance) {
			GetComponent<SpriteRenderer>().sprite = trappedChest;
		}
		// LuckyLoot disarms only the chests that exist when it starts; later ones check for it here.
		if (hero.passiveSkills.Exists(skill => skill is LuckyLoot) && chance < damageChance) {
			DisarmChest();
		}
	}
	
	void OpenChest ()
	{
		GetComponent<SpriteRenderer> ().sprite = openedChest;
		ActionButton.ClearActionButton ();
		collider2D.enabled = false;
		// Checks run in order, so the defaults give 0–14 trap, 15–29 heal, 30–44 item and 45–99
		// gold; after DisarmChest sets damageChance to 0, the low rolls heal instead.
		if (chance < damageChance) {
			hero.TakeDamage (damage*CombatHandler.floor, null, false);
			Notificator.AddNewNotify(damage*CombatHandler.floor, hero.transform.position, Color.red);
		} else if (chance < healChance) {
			int healValue = hero.maxHealth-hero.currentHealth;
			Notificator.AddNewNotify(healValue, hero.transform.position, Color.green);
			hero.currentHealth = hero.maxHealth;
		} else if (chance < itemChance) {
			int rand = Random.Range (0, 2);
			// The int Random.Range excludes its upper bound, so addition is 5 to 9 with the
			// defaults and addition/5 yields 1 key.
			int addition = itemBaseCount + Random.Range (0, itemCountDeviation);
			switch (rand) {
			case 0:
				CombatHandler.essence += addition;
				Notificator.AddNewNotify(addition, hero.transform.position, Color.blue);
				break;
			case 1:
				CombatHandler.keys += addition/5;
				Notificator.AddNewNotify(addition/5, hero.transform.position, Color.grey);
				break;
			}
		} else if (chance < goldChance) {
			CombatHandler.coins += reward;
			Notificator.AddNewNotify(reward, hero.transform.position, Color.yellow);
		}
	}

	public bool DisarmChest()
	{
		// The trap state is read before damageChance is zeroed, and zeroing it changes the outcome
		// OpenChest picks.
		bool trapped = chance < damageChance;
		damageChance = 0;
		GetComponent<SpriteRenderer>().sprite = commonChest;

		return trapped;
	}

	void OnTriggerEnter2D(Collider2D other) {
		if(other.CompareTag("Player"))
		{
            ActionButton.UpdateActionButton(OpenChest, "Open", true);
		}
	}
}
