using UnityEngine;

/// <summary>
/// Artifact granting DarkRitual, worth 50 when sold; its fields are set only once InitArtifact
/// runs.
/// </summary>
public class Necronomicon : Artifact
{
    public Necronomicon()
    {

    }


    public override void InitArtifact()
    {
        base.InitArtifact();

        artifactName = "Necronomicon";
        artifactDesc = "This book contains the darkest secrets of magic";

        skills.Add(typeof(DarkRitual));

        worth = 50;
    }
}
