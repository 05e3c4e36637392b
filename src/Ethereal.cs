/*
 * Lets an enemy pass through walls: InitSkill sets the owner's Enemy.ignoreWalls, which
 * TryReachRoom checks when its path is blocked.
 */
using UnityEngine;

public class Ethereal : PassiveSkill {
	Enemy enemy;
	public override void InitSkill () {
		base.InitSkill ();
		enemy = GetComponent<Enemy> ();
		enemy.ignoreWalls = true;
	}

	public override void GetSkillDesc () {
		base.GetSkillDesc ();
		skillName = "Ethereal";
		skillDesc = "Can move through walls";
	}
}
