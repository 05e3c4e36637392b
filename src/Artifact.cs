/*
 * Base artifact data: name, description, sell worth, icon and skill types it can grant;
 * currentSkillIndex is -1 while none is active.
 */
using UnityEngine;
using System.Collections.Generic;

public class Artifact
{
    public Sprite artifactIcon;
    public string artifactName = string.Empty;
    public string artifactDesc = string.Empty;
    public int worth;

    public List<System.Type> skills = new List<System.Type>();
    public int currentSkillIndex = -1;

    public Artifact()
    {

    }




    public virtual void InitArtifact()
    {
        skills.Clear();
        artifactIcon = Resources.Load<Sprite>("icons/Artifacts/DefaultArtifact");
    }
}
