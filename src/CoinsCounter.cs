using UnityEngine;
using UnityEngine.UI;

public class CoinsCounter : MonoBehaviour {
	private Text coins;

	// Use this for initialization
	void Start () {
		coins = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		// The count is refreshed every frame, so any change to the coins shows at once.
		coins.text = CombatHandler.coins.ToString();
	}
}
