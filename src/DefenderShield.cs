using UnityEngine;

/// <summary>
/// Artifact offering PassiveBlock or Barricade, worth 50 when sold; the base InitArtifact first
/// clears skills and loads the default icon.
/// </summary>
public class DefenderShield : Artifact
{
    public DefenderShield()
    {

    }


    public override void InitArtifact()
    {
        base.InitArtifact();

        artifactName = "Last stand shield";
        artifactDesc = "Best friend for those, who has nowhere to retreat";

        skills.Add(typeof(PassiveBlock));
        skills.Add(typeof(Barricade));

        worth = 50;
    }
}
