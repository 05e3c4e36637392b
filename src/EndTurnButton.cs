using UnityEngine;
using UnityEngine.UI;

public class EndTurnButton : MonoBehaviour {

    Button button;

	// Use this for initialization
	void Start () {
        button = GetComponent<Button>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Same gating as the skill buttons, minus the per-skill check.
        button.interactable = PlayerInput.controlEnabled == true && PlayerInput.targetSkill == null;
	}
}
