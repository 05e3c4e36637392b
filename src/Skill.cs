/*
 * Base for skills: Start runs InitSkill, then GetSkillDesc, which subclasses override to set their
 * name, description and icon after calling base.
 */
using UnityEngine;

public class Skill : MonoBehaviour {

	public Sprite skillIcon;
	public string skillName = string.Empty;
	public string skillDesc = string.Empty;

	// Use this for initialization
	void Start () {
		InitSkill ();
		GetSkillDesc ();
	}

	public virtual void GetSkillDesc()
	{
		skillIcon = Resources.Load<Sprite>("icons/Artifacts/DefaultArtifact");
	}

	public virtual void InitSkill()
	{

	}
}
