/*
 * Mirrors the player's active skills onto a row of buttons each frame. Start binds each button's
 * icon and extra text and clears them. Update rebinds a button only when the skill at its index
 * changes, sets its clickability, and swaps the skill buttons for the cancel button while a skill
 * awaits a target.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ActiveSkillsHandler : MonoBehaviour {

    public List<Button> skillButtons = new List<Button>();
    List<Text> additionalText = new List<Text>();
    List<Image> skillImage = new List<Image>();

    public Button cancelButton;
    Character hero;

    List<ActiveSkill> skills = new List<ActiveSkill>();


	// Use this for initialization
	void Start () 
    {
        hero = GameObject.FindGameObjectWithTag("Player").GetComponent<Character>();
        foreach (Button btn in skillButtons)
        {
            // Each skill button is expected to have its icon Image as child 0 and its extra-text
            // Text as child 1.
            Text paramText = btn.transform.GetChild(1).GetComponent<Text>();
            Image skillIcon = btn.transform.GetChild(0).GetComponent<Image>();
            additionalText.Add(paramText);
            skillImage.Add(skillIcon);

            skillIcon.enabled = false;
            paramText.text = string.Empty;
        }

        // One cached slot per button index up to four; null means the button currently shows no
        // skill.
        for (int i = 0; i < 4; i++)
            skills.Add(null);
	}
	
	// Update is called once per frame
	void Update () 
    {
        for (int i = 0; i < skillButtons.Count; i++)
        {
            UpdateSkill(i);
            // While a skill is waiting for a target, the skill buttons hide and the cancel button
            // takes their place.
            skillButtons[i].gameObject.SetActive(PlayerInput.targetSkill == null);
        }
        cancelButton.gameObject.SetActive(PlayerInput.targetSkill != null);
	}

    void UpdateSkill(int i)
    {
        if (hero.activeSkills.Count > i)
        {
            bool needChange = false;
            // Rebinding happens only when the hero's skill at this index differs from the cached
            // one, so listeners are not re-added every frame.
            if (skills[i] == null)
                needChange = true;
            else if (skills[i] != hero.activeSkills[i])
                needChange = true;


            if (needChange == true)
            {
                skills[i] = hero.activeSkills[i];
                
                skillButtons[i].onClick.RemoveAllListeners();
                // The lambda captures the parameter i and looks the skill up when clicked, so it
                // uses whatever skill is at that index at click time.
                skillButtons[i].onClick.AddListener(() => { hero.activeSkills[i].UseSkill(); });
                skillImage[i].sprite = hero.activeSkills[i].skillIcon;
                additionalText[i].text = hero.activeSkills[i].additionalText;
                additionalText[i].color = hero.activeSkills[i].addTextColor;
                skillImage[i].enabled = true;
            }
        }
        else
        {
            // The hero has no skill at this index, so the button loses its callback, icon and
            // text.
            skillButtons[i].onClick.RemoveAllListeners();
            skillImage[i].enabled = false;
            additionalText[i].text = string.Empty;
            
            if(skills.Count > i)
                skills[i] = null;
            

        }

        // The Count check comes first so the && stops before indexing a missing skill.
        skillButtons[i].interactable = hero.activeSkills.Count > i && hero.activeSkills[i].CanUseSkill() == true && PlayerInput.controlEnabled == true && PlayerInput.targetSkill == null;
    }


    public void SetTooltip(int i)
    {
        if (hero.activeSkills.Count > i)
        {
            // Extra text is passed to the tooltip only when it is non-empty.
            bool addTextExists = hero.activeSkills[i].additionalText.Length > 0;
            Tooltip.SetTooltip(hero.activeSkills[i].skillName, hero.activeSkills[i].skillDesc, addTextExists,
                                hero.activeSkills[i].additionalText, hero.activeSkills[i].addTextColor);
        }
    }

    public void CancelTargetSkill()
    {
        PlayerInput.targetSkill = null;
    }
}
