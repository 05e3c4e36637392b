/*
 * Shows the selected artifact's name, description, sell and reroll prices, and one SkillInfo row
 * per skill. The panel starts hidden and appears on the first UpdateArtifactInfo call, which also
 * sets currentItem for the checks made every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemInfo : MonoBehaviour {
	public Text aName;
	public Text aDesc;

	public Button sellButton;
	public Text sellPrice;

	public Button rerollButton;
	public Text rerollPrice;

	public List<SkillInfo> skills = new List<SkillInfo>();

	Artifact currentItem;

	// Use this for initialization
	void Start () {
		gameObject.SetActive(false);
		ClearSkills();
	}

	public void ClearSkills()
	{
		foreach(SkillInfo si in skills)
			si.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		// Rerolling needs coins at least equal to the displayed price, parsed back from its text.
		// Rerolling and selling are both blocked while a skill is active.
		rerollButton.interactable = (CombatHandler.coins >= int.Parse(rerollPrice.text) && currentItem.currentSkillIndex < 0);
		sellButton.interactable = (currentItem.currentSkillIndex < 0);
	}

	public void UpdateArtifactInfo(Artifact artifact)
	{
		foreach(SkillInfo si in skills)
			si.gameObject.SetActive(false);

		gameObject.SetActive(true);

		aName.text = artifact.artifactName;
		aDesc.text = artifact.artifactDesc;
		UpdateSkills(artifact);
		rerollPrice.text = artifact.worth.ToString();
		sellPrice.text = artifact.worth.ToString();
		currentItem = artifact;
	}

	void UpdateSkills(Artifact artifact)
	{
		for(int i = 0; i < artifact.skills.Count; i++)
		{
			bool isActivated = artifact.currentSkillIndex == i;
			// With currentSkillIndex 1, row 0 is disabled and row 1 stays enabled so it can be
			// turned off.
			bool isActivatable = artifact.currentSkillIndex < 0 || isActivated;
			skills[i].UpdateSkillInfo(artifact.skills[i], isActivated, isActivatable);
		}
	}
}
