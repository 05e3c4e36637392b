/*
 * Base for passive skills: InitSkill caches the owning Character for subclasses, and RemoveSkill
 * does nothing here.
 */
using UnityEngine;

public class PassiveSkill : Skill {
	protected Character character;
	public override void InitSkill () {
		character = GetComponent<Character> ();
	}

	public virtual void RemoveSkill () {
		
	}
}
