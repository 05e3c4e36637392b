/*
 * Sets which walls of a room exist by toggling each wall's sprite and collider, either at random
 * for combat or from a bit pattern for dungeons, and plays the room's sound on request.
 */
using UnityEngine;

public class Room : MonoBehaviour {
	public Transform[] walls;
	public Transform content;

	[HideInInspector]
	public bool locked = false;
	[HideInInspector]
	public bool lockedForPlayer = false;

	private AudioSource sound;

	void Awake()
	{
		sound = GetComponent<AudioSource>();
	}
	
	public void GenerateCombat()
	{
		int disabledWallCount = 0;

		for (int i = 0; i < walls.Length; i++)
		{
			// Each wall has an even chance of being present.
			bool isEnabled = Random.Range(0, 2)>0;
			walls[i].GetComponent<SpriteRenderer>().enabled = isEnabled;
			walls[i].collider2D.enabled = isEnabled;

			if(!isEnabled)
				disabledWallCount++;
		}

		// guarantee at least one missing wall
		if (disabledWallCount <= 0)
		{
			int chosenIndex = Random.Range(0, walls.Length);
			walls[chosenIndex].GetComponent<SpriteRenderer>().enabled = false;
			walls[chosenIndex].collider2D.enabled = false;
		}
	}

	public void GenerateDungeon(int index)
	{
		foreach(Transform t in walls)
		{
			t.GetComponent<SpriteRenderer>().enabled = false;
			t.collider2D.enabled = false;
		}

		// Bit i of index keeps wall i, so walls needs at least four entries. For example, index 5
		// (binary 0101) enables walls 0 and 2.
		for(int i = 0; i < 4; i++)
		{
			if(((index >> i) & 1) == 1)
			{
				walls[i].GetComponent<SpriteRenderer>().enabled = true;
				walls[i].collider2D.enabled = true;
			}
		}
	}

	public void PlaySound()
	{
		sound.Play();
	}
}
