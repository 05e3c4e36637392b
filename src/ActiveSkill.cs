/*
 * Base for skills the player triggers: UseSkill does nothing here, and CanUseSkill allows use
 * unless a subclass overrides it.
 */
using UnityEngine;

public class ActiveSkill : Skill {
	public string additionalText = string.Empty;
	public Color addTextColor = Color.white;

	public virtual void UseSkill () {
		
	}

	public virtual bool CanUseSkill () {
		return true;
	}
}
