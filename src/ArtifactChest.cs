/*
 * Chest that offers one random artifact the player does not already own. Start fills the shared
 * allArtifacts list once and keeps each artifact whose type matches none in the inventory. It then
 * picks an index, where -1 means nothing is left. Entering the trigger enables Open only when the
 * inventory has room and an artifact was chosen.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArtifactChest : MonoBehaviour {

	private Inventory inventory;

	public Sprite openedChest;

	private List<Artifact> possibleArtifacts = new List<Artifact>();
	private int itemIndex = 0;
	/// <summary>
	/// Static, so every chest shares the same artifact instances; InitList fills it only while it
	/// is empty.
	/// </summary>
	public static List<Artifact> allArtifacts = new List<Artifact>();

	private void InitList()
    {
        if (allArtifacts.Count > 0)
            return;
        allArtifacts.Add(new QuickDagger());
        allArtifacts.Add(new ShredBox());
        allArtifacts.Add(new BrokenClock());
        allArtifacts.Add(new Necronomicon());
        allArtifacts.Add(new DefenderShield());
        allArtifacts.Add(new Clover());

    }

	void Start () {
		inventory = GameObject.FindGameObjectWithTag ("Player").GetComponent<Inventory> ();
        InitList();
		foreach (Artifact artifact in allArtifacts) {
			
			if(inventory.items.Count <= 0)
			{
				artifact.InitArtifact();
				possibleArtifacts.Add(artifact);
			}
			else
			{
				int count = 0;
				foreach (Artifact invArt in inventory.items) {
					if(invArt.GetType() != artifact.GetType())
						count ++;
				}
				// count equals the inventory size only when no owned item has this artifact's
				// type.
				if(count == inventory.items.Count)
				{
					possibleArtifacts.Add(artifact);
					artifact.InitArtifact();
				}
			}
		}

		if (possibleArtifacts.Count > 0)
			itemIndex = Random.Range (0, possibleArtifacts.Count);
		else
			itemIndex = -1;
	}

	void OpenChest ()
	{
		GetComponent<SpriteRenderer> ().sprite = openedChest;
		ActionButton.ClearActionButton ();
        collider2D.enabled = false;
        inventory.items.Add(possibleArtifacts[itemIndex]);
        Notificator.AddNewNotify("New item!", transform.position, Color.blue);
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		if(other.CompareTag("Player"))
		{
			ActionButton.UpdateActionButton (OpenChest, "Open", inventory.items.Count < inventory.capacity && itemIndex >= 0);
		}
	}

}
