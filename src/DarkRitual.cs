/*
 * Offensive skill that, after an attack leaves the target at zero health or below, grants 0–2
 * essence at random and shows a blue notice whenever any is gained.
 */
using UnityEngine;

public class DarkRitual : OffensiveSkill {

	public override void GetSkillDesc ()
	{
		base.GetSkillDesc ();
		skillName = "Dark Ritual";
		skillDesc = "You have chance to get bonus magic for killing enemy";
		skillIcon = Resources.Load<Sprite>("Icons/Skills/Passive/Hero/DarkRitual");
	}

	public override void AttackAction (Character target)
	{
		base.AttackAction (target);

		if(target.currentHealth <= 0)
		{
			int rnd = Random.Range(0, 3);
			if(rnd > 0)
			{
				CombatHandler.essence += rnd;
				Notificator.AddNewNotify(rnd, character.transform.position, Color.blue);
			}
		}
	}

}
