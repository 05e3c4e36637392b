using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds up to capacity artifacts and turns an artifact's chosen skill type into a component on the
/// hero's object. ActivateArtifact records which skill index it used, and DeactivateArtifact relies
/// on that index to find and remove the matching skill.
/// </summary>
public class Inventory : MonoBehaviour {

    Character hero;

    public List<Artifact> items = new List<Artifact>();

    public int capacity = 9;
    
    void Start()
    {
        hero = GetComponent<Character>();
    }

    public void ObtainArtifact(Artifact artifact)
    {
        // When the inventory is full the artifact is dropped silently.
        if (items.Count < capacity)
            items.Add(artifact);
    }


    public void ActivateArtifact(Artifact artifact, int index)
    {
        System.Type skill = artifact.skills[index];

        // Any type that is not a PassiveSkill subclass is added and cast as an ActiveSkill.
        if (skill.IsSubclassOf(typeof(PassiveSkill)))
        {
            PassiveSkill newSkill = (PassiveSkill)hero.gameObject.AddComponent(skill);
            hero.passiveSkills.Add(newSkill);
        }
        else
        {
            ActiveSkill newSkill = (ActiveSkill)hero.gameObject.AddComponent(skill);
            hero.activeSkills.Add(newSkill);
        }

        // DeactivateArtifact reads this index later to know which skill type to remove.
        artifact.currentSkillIndex = index;
    }

    public void SellArtifact(Artifact artifact)
    {
        // Adds the artifact's worth to the shared coin total before removing it from the list.
        CombatHandler.coins += artifact.worth;
        items.Remove(artifact);
    }

    public void DeactivateArtifact(Artifact artifact)
    {
        int index = 0;

        // Requires an active skill index; at -1 this lookup would be out of range.
        System.Type skill = artifact.skills[artifact.currentSkillIndex];
        if (skill.IsSubclassOf(typeof(ActiveSkill)))
        {
            // Matches on exact runtime type and stops at the first hit.
            foreach (ActiveSkill s in hero.activeSkills)
            {
                if (s.GetType() == skill)
                {
                    index = hero.activeSkills.IndexOf(s);
                    break;
                }
            }

            ActiveSkill skillToRemove = hero.activeSkills[index];
            hero.activeSkills.Remove(skillToRemove);
            // An active skill's component is destroyed here, while a passive one is handed to its
            // own RemoveSkill.
            Destroy(skillToRemove);
        }
        else
        {
            foreach (PassiveSkill s in hero.passiveSkills)
            {
                if (s.GetType() == skill)
                {
                    index = hero.passiveSkills.IndexOf(s);
                    break;
                }
            }

            PassiveSkill skillToRemove = hero.passiveSkills[index];
            hero.passiveSkills.Remove(skillToRemove);
            skillToRemove.RemoveSkill();
        }

        artifact.currentSkillIndex = -1;
    }
}
