/*
 * Fills one skill row with the skill's name, description, activate label and button state. The
 * text comes from a Skill component that is briefly added to this object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SkillInfo : MonoBehaviour
{
	public Text skillName;
	public Text skillDesc;

	public Button activate;
	public Text activateText;

	public void UpdateSkillInfo(Type skill, bool isActivated, bool isEnabled)
	{
		string s_name = string.Empty;
		string s_desc = string.Empty;
		GetSkillData(skill, ref s_name, ref s_desc);

		skillName.text = s_name;
		skillDesc.text = s_desc;
		
		activateText.text = isActivated ? "Disactivate" : "Activate";
		activate.interactable = isEnabled;

		gameObject.SetActive(true);
	}
	
	void GetSkillData(Type skill, ref string skillName, ref string skillDesc)
	{
		// The component exists only to call GetSkillDesc and read its text, and it is destroyed
		// right afterwards.
		Skill st = (Skill)gameObject.AddComponent(skill);
		st.GetSkillDesc();

		skillName = st.skillName;
		skillDesc = st.skillDesc;
		
		Destroy(st);
	}
}
