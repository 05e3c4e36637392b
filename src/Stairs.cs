/*
 * Stairs whose action button raises the floor counter and loads the transition scene by name.
 */
using UnityEngine;

public class Stairs : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	void NextFloor ()
	{
		CombatHandler.floor ++;
		Application.LoadLevel ("TransitionLevelMobile");
	}

	void OnTriggerEnter2D(Collider2D other) {
		if(other.CompareTag("Player"))
		{
			ActionButton.UpdateActionButton(NextFloor, "Next floor", true);
		}
	}
}
