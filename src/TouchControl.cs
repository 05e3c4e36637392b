/*
 * Reads the first touch as a tap or a swipe. A tap resolves a pending targeted skill, or otherwise
 * rotates a room in combat mode or sends a hero action. A swipe moves the hero one unit along its
 * main axis. Escape quits the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class TouchControl : MonoBehaviour {
	private PlayerInput playerInput;

	public bool isCombat = false;
	public Text switcher;

	// Use this for initialization
	void Start () {
		playerInput = FindObjectOfType<PlayerInput>();
	}

	private Vector2 startPos;
	public float tapDistanceThreshold = 10;
	
	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0)
		{
			// The start position is recorded when the touch begins. At the end, a movement shorter
			// than tapDistanceThreshold, 10 pixels by default, counts as a tap.
			if(Input.touches[0].phase == TouchPhase.Began)
				startPos = Input.touches[0].position;
			else if(Input.touches[0].phase == TouchPhase.Ended)
				if(Vector2.Distance(startPos, Input.touches[0].position) < tapDistanceThreshold)
				{
					Debug.Log("Tap");
					ProcessTap(Input.touches[0].position);
				}
				else
				{
					Debug.Log("Swipe");
					ProcessSwipe(startPos, Input.touches[0].position);
				}
		}
		
		//Game exit hotkey
		if(Input.GetKey(KeyCode.Escape))
			Application.Quit();
	}

	public void SwitchMode()
	{
		// The button label shows the current mode, "R" while taps rotate rooms and "A" while taps
		// act with the hero.
		if(isCombat)
		{
			isCombat = false;
			switcher.text = "A";
		}
		else
		{
			isCombat = true;
			switcher.text = "R";
		}
	}

	private void ProcessTap(Vector2 position)
	{
		if(PlayerInput.targetSkill != null)
		{
			if(PlayerInput.targetSkill(position))
				PlayerInput.targetSkill = null;
		}
		else if(isCombat)
			playerInput.RotateRoom(Input.GetTouch(0).position);
		else
			playerInput.HeroAction(Input.GetTouch(0).position);
	}

	private void ProcessSwipe(Vector2 startPos, Vector2 endPos)
	{
		// Swipes are ignored while a targeted skill is waiting for a tap.
		if(PlayerInput.targetSkill != null)
			return;
		Vector2 mainDirection = endPos - startPos;

		// The swipe snaps to its dominant axis. A drag of (30,-12) becomes (1,0) after
		// normalizing.
		if(Mathf.Abs(mainDirection.x) > Mathf.Abs(mainDirection.y))
			mainDirection.y = 0;
		else
			mainDirection.x = 0;

		mainDirection.Normalize();
		Debug.Log("Trying to access " + mainDirection.ToString());
		playerInput.HeroActionTowardsPosition(mainDirection);
	}
}
