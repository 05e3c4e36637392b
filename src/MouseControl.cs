/*
 * Handles mouse input. A left click resolves a pending targeted skill or sends a hero action. A
 * right click cancels the pending skill or rotates a room when allowed. The R key ends the game
 * and reloads the combat floor.
 */
using UnityEngine;

public class MouseControl : MonoBehaviour {
	private PlayerInput playerInput;

	public bool canRotateRoom = false;

	// Use this for initialization
	void Start () {
		playerInput = FindObjectOfType<PlayerInput>();
		// The component starts disabled, so no input is handled until it is enabled.
		this.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			if(PlayerInput.targetSkill != null)
			{
				// The pending skill is cleared only when its delegate reports the click as used.
				if(PlayerInput.targetSkill(Input.mousePosition))
					PlayerInput.targetSkill = null;
			}
			else
				playerInput.HeroAction(Input.mousePosition);
		}

        if (Input.GetMouseButtonDown(1) && canRotateRoom)
        {
			if(PlayerInput.targetSkill != null)
				PlayerInput.targetSkill = null;
			else
            	playerInput.RotateRoom(Input.mousePosition);
        }

		//Game over hotkey
		if(Input.GetKeyDown(KeyCode.R))
		{
			CombatHandler.GameOver();
			Destroy(playerInput.hero.gameObject);
			Application.LoadLevel("CombatFloor");
		}
	}
}
