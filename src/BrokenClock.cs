/*
 * Artifact offering TimeEconomy or DelayEnemy, worth 50 when sold; fields stay empty until
 * InitArtifact runs.
 */
using UnityEngine;

public class BrokenClock : Artifact
{
    public BrokenClock()
    {

    }


    public override void InitArtifact()
    {
        base.InitArtifact();

        artifactName = "Broken Clockwatch";
        artifactDesc = "It has power to slow time";

        skills.Add(typeof(TimeEconomy));
        skills.Add(typeof(DelayEnemy));

        worth = 50;
    }
}
