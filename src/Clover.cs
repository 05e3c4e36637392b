using UnityEngine;

/// <summary>
/// Artifact granting LuckyLoot, worth 50 when sold; its fields are filled only once InitArtifact
/// runs.
/// </summary>
public class Clover : Artifact
{
    public Clover()
    {

    }


    public override void InitArtifact()
    {
        base.InitArtifact();

        artifactName = "4-Leaf Clover";
        artifactDesc = "Rumors say, finding 4-leaf clover brings luck";

        skills.Add(typeof(LuckyLoot));

        worth = 50;
    }
}
