using UnityEngine;

/// <summary>
/// Game-over panel that registers itself as the static instance and hides in Start.
/// ShowGameOverWindow reveals it; Restart ends combat, destroys the player and reloads the combat
/// scene.
/// </summary>
public class GameOverWindow : MonoBehaviour {

    public static GameOverWindow instance;
    GameObject hero;


	// Use this for initialization
	void Start () 
    {
        instance = this;
        gameObject.SetActive(false);
        hero = GameObject.FindGameObjectWithTag("Player");
	}
	
	public static void ShowGameOverWindow () 
    {
        instance.gameObject.SetActive(true);
	}



    public void Restart()
    {
        CombatHandler.GameOver();
        Destroy(hero);

        Application.LoadLevel("CombatFloorMobile");
    }
}
