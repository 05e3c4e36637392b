using UnityEngine;

/// <summary>
/// Artifact granting QuickAttack, worth 50 when sold; InitArtifact calls the base first so the
/// skill list starts empty.
/// </summary>
public class QuickDagger : Artifact
{
    public QuickDagger()
    {

    }


    public override void InitArtifact()
    {
        base.InitArtifact();

        artifactName = "Assassins Dagger";
        artifactDesc = "Every assassin is able to quickly stab target and immediately fade out";

        skills.Add(typeof(QuickAttack));

        worth = 50;
    }
}
