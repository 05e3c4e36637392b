/*
 * Sets up the between-levels menu: it finds or spawns the hero, places it, works out the GUI scale
 * from the screen height, and then loads the next level or hands over to the inventory.
 */
using UnityEngine;

public class TransitionMenu : MonoBehaviour {
	private Character hero;
	public Transform heroPrefab;
	public DrawMenu drawMenu;

	private InventoryManager invMan;

	public delegate void DrawMenu ();

	void Awake () 
	{
		GameObject heroGO = GameObject.FindGameObjectWithTag("Player");
		
		if (heroGO)
		{
			hero = heroGO.GetComponent<Character>();
		}

		SpawnHeroIfMissing();
		// SpawnHeroIfMissing must run first, because hero is null when no Player-tagged object
		// exists.
		hero.transform.position = new Vector2(2f, 2f);
		// The scale is relative to a 480-pixel height, so a 960-pixel screen gives 2.
		GUIData.scale = Screen.height / 480f; /*Your desired resolution value */
		GUIData.gap = GUIData.commonGap * GUIData.scale;

		invMan = FindObjectOfType<InventoryManager>();
	}
	
	public void LoadNextLevel()
	{
		Application.LoadLevel("CombatFloorMobile");
	}

	public void OpenInventory()
	{	
		invMan.OpenInventory();
		gameObject.SetActive(false);
	}

	void SpawnHeroIfMissing()
	{
		if (!hero)
		{
			hero = ((Transform)Instantiate(heroPrefab, new Vector3(0, 0), Quaternion.identity)).GetComponent<Character>();
		}
	}
}
