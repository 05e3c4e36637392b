using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Mirrors the hero's passive skills onto a row of icon panels. Start takes each panel's child 0 as
/// its icon, hides the panel and fills nine cache slots with null. Each frame a panel gets a new
/// icon only when the hero's skill at its index differs from the cached one, and it hides when the
/// hero has no skill there.
/// </summary>
public class PassiveSkillsHandler : MonoBehaviour {

    List<Image> skillImage = new List<Image>();
    public List<Image> skillPanels = new List<Image>();

    Character hero;

    List<PassiveSkill> skills = new List<PassiveSkill>();


	// Use this for initialization
	void Start () 
    {
        hero = GameObject.FindGameObjectWithTag("Player").GetComponent<Character>();
        foreach (Image panel in skillPanels)
        {
            Image skillIcon = panel.transform.GetChild(0).GetComponent<Image>();
            skillImage.Add(skillIcon);

            panel.gameObject.SetActive(false);
        }

        // Nine cache slots; null means the panel at that index shows nothing.
        for (int i = 0; i < 9; i++)
            skills.Add(null);
	}
	
	// Update is called once per frame
	void Update () 
    {
        for (int i = 0; i < skillPanels.Count; i++)
        {
            UpdateSkill(i);
        }
	}

    void UpdateSkill(int i)
    {
        if (hero.passiveSkills.Count > i)
        {
            bool needChange = false;
            // Comparing with the cached skill avoids resetting the sprite every frame.
            if (skills[i] == null)
                needChange = true;
            else if (skills[i] != hero.passiveSkills[i])
                needChange = true;

            if (needChange == true)
            {
                skills[i] = hero.passiveSkills[i];
                skillImage[i].sprite = hero.passiveSkills[i].skillIcon;

                skillPanels[i].gameObject.SetActive(true);

            }
        }
        else
        {
            skillPanels[i].gameObject.SetActive(false);

            // The Count check guards the cache for any panel index beyond the nine slots.
            if(skills.Count > i)
                skills[i] = null;

            
        }
    }


    public void SetTooltip(int i)
    {
        if (hero.passiveSkills.Count > i)
        {
            // Passive tooltips show only name and description, with no extra text.
            Tooltip.SetTooltip(hero.passiveSkills[i].skillName, hero.passiveSkills[i].skillDesc);
        }
    }
}
