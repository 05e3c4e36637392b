using UnityEngine;

/// <summary>
/// Artifact offering Evasion or Blink, worth 50 when sold; the index passed to
/// Inventory.ActivateArtifact picks which one.
/// </summary>
public class ShredBox : Artifact
{
    public ShredBox()
    {

    }


    public override void InitArtifact()
    {
        base.InitArtifact();

        artifactName = "Shreddinger box";
        artifactDesc = "Mysterious item with power of ambiguity. It smells fur";

        skills.Add(typeof(Evasion));
        skills.Add(typeof(Blink));

        worth = 50;
    }
}
