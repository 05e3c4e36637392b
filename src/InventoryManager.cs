/*
 * Runs the inventory panel. Start hides the panel, builds a reroll pool from every artifact in
 * ArtifactChest.allArtifacts that the Inventory does not hold, and takes the icon Image under each
 * slot button. Every frame the slot buttons follow inventory.items. Button events select, sell,
 * reroll or toggle an artifact, and each one refreshes ItemInfo through UpdateArtifactData, which
 * also sets selectedItem. TransitionMenu opens the panel and hides itself, and closing the panel
 * shows that menu again.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class InventoryManager:MonoBehaviour
{
	Inventory inventory;

	TransitionMenu mainMenu;

	int selectedItem = 0;

	public List<Button> itemButtons = new List<Button>();
	ItemInfo itemInfo;
	List<Image> itemImages = new List<Image>();

	List<Artifact> notOwnedItems = new List<Artifact>();

	// Use this for initialization
	void Start ()
	{
		mainMenu = FindObjectOfType<TransitionMenu>();
		itemInfo = FindObjectOfType<ItemInfo>();



		// Deactivating the panel does not stop this method, so the lookups below still run.
		gameObject.SetActive(false);
		inventory = FindObjectOfType<Inventory>();

		foreach(Artifact a in ArtifactChest.allArtifacts)
			if(!inventory.items.Contains(a))
				notOwnedItems.Add(a);

		foreach(Button button in itemButtons)
			itemImages.Add(button.transform.GetChild(0).GetComponent<Image>());

		SelectItem(0);
	}

	void Update()
	{
		// Slot i is clickable and shows an icon only when item i exists. With two items, slots 0
		// and 1 are enabled and the rest are blank.
		for(int i = 0; i < itemButtons.Count; i++)
		{
			itemButtons[i].interactable = (i < inventory.items.Count);
			itemImages[i].enabled = (i < inventory.items.Count);
			if(i < inventory.items.Count)
				itemImages[i].sprite = inventory.items[i].artifactIcon;
		}
	}

	public void OpenInventory()
	{
		gameObject.SetActive(true);

		for(int i = 0; i < itemButtons.Count; i++)
		{
			itemButtons[i].interactable = (i < inventory.items.Count);
			itemImages[i].enabled = (i < inventory.items.Count);
		}
	}

	public void CloseInventory()
	{
		mainMenu.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}

	void UpdateArtifactData(int index)
	{
		// An index past the owned items hides the info panel and leaves selectedItem unchanged.
		if(index >= inventory.items.Count)
		{
			itemInfo.ClearSkills();
			itemInfo.gameObject.SetActive(false);
			return;
		}
		
		selectedItem = index;
		Artifact artifact = inventory.items[index];

		Debug.Log(itemInfo);
		itemInfo.UpdateArtifactInfo(artifact);
	}

	public void SellArtifact()
	{
		Artifact sold = inventory.items[selectedItem];
		inventory.SellArtifact(sold);
		notOwnedItems.Add(sold);

		// The selection moves back to the last remaining item. For example, with three items and
		// slot 2 selected, a sale leaves two items and slot 1 selected. With no items left the
		// index stays 0, so the info panel is hidden.
		if(selectedItem >= inventory.items.Count && selectedItem > 0)
			selectedItem = inventory.items.Count - 1;

		UpdateArtifactData(selectedItem);
	}

	public void RerollArtifact()
	{
		// With every artifact owned there is none to draw, and the old one would be lost.
		if(notOwnedItems.Count == 0)
			return;
		Artifact replaced = inventory.items[selectedItem];
		inventory.items.Remove(replaced);
		int rand = Random.Range(0, notOwnedItems.Count);
		inventory.ObtainArtifact(notOwnedItems[rand]);
		notOwnedItems.RemoveAt(rand);
		notOwnedItems.Add(replaced);

		// The charge is the worth of the artifact that was given up, which matches the reroll
		// price shown by ItemInfo.
		CombatHandler.coins -= replaced.worth;

		// The replacement takes the last slot, and the selection follows it there.
		UpdateArtifactData(inventory.items.Count - 1);
	}

	/// <summary>
	/// Adds a temporary Skill component of the artifact's skill type, reads its name and
	/// description, and then destroys it. An index past the skill list leaves both refs as they
	/// were.
	/// </summary>
	void GetSkillData(Artifact artifact, int index, ref string skillName, ref string skillDesc)
	{
		if(index >= artifact.skills.Count)
			return;
		Skill st = (Skill)gameObject.AddComponent(artifact.skills[index]);
		st.GetSkillDesc();
		
		skillName = st.skillName;
		skillDesc = st.skillDesc;
		
		Destroy(st);
	}

	#region All the events
	public void SelectItem(int index)
	{
		UpdateArtifactData(index);
	}

	public void ToggleArtifact(int skillIndex)
	{
		// A negative currentSkillIndex means no skill is active. Any other value deactivates the
		// artifact, whatever skillIndex was passed.
		if(inventory.items[selectedItem].currentSkillIndex < 0)
			ActivateArtifact(skillIndex);
		else
			DesactivateArtifact();
	}

	private void ActivateArtifact(int skillIndex)
	{
		inventory.ActivateArtifact(inventory.items[selectedItem], skillIndex);
		UpdateArtifactData(selectedItem);
	}

	private void DesactivateArtifact()
	{
		inventory.DeactivateArtifact(inventory.items[selectedItem]);
		UpdateArtifactData(selectedItem);
	}
	#endregion
}
