/*
 * Animates one 90-degree room turn at a time through a static instance. StartRotation records the
 * target and disables its collider and player control. Update interpolates the turn, and when it
 * finishes it checks the wall traps, restores the collider, and hands control back to the player
 * or the enemy turn.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
    public float rotationTime = 0.5f;
    private Transform objectToRotate;
    private float timeElapsed;
    private float angle = 90;
    private Quaternion startRotation, endRotation;
	private bool playerOrder = true;

	private static Rotator instance;
	
	void Start()
	{
		instance = this;
	}

	public static void ToggleAngle()
	{
		instance.angle *= -1;
	}

	public static void StartRotation(Transform target, bool playerOrder)
	{
		instance.playerOrder = playerOrder;
        instance.objectToRotate = target;
        instance.startRotation = target.rotation;
        // The target is the current z angle minus angle. ToggleAngle flips the sign, which
        // reverses the direction.
        instance.endRotation = Quaternion.Euler(0f, 0f, target.rotation.eulerAngles.z - instance.angle);
        instance.timeElapsed = 0;
        // Calling again mid-turn replaces the target, and the earlier object keeps its disabled
        // collider.
        target.collider2D.enabled = false;
		PlayerInput.controlEnabled = false;
	}

    void Update()
    {
        if (objectToRotate)
        {
            timeElapsed += Time.deltaTime;
            objectToRotate.rotation = Quaternion.Lerp(startRotation, endRotation, Mathf.Min(1, timeElapsed/rotationTime));

            if (timeElapsed >= rotationTime)
            {
				// Traps are checked only after the room reaches its final angle, so paired traps
				// are compared in their settled positions.
				WallTrap.CheckLocks();
                objectToRotate.collider2D.enabled = true;
                this.objectToRotate = null;

				if(playerOrder)
                	PlayerInput.NextHeroAction();
				else
					CombatHandler.NextEnemyAction();
            }
        }
    }
}
