/*
 * Wall traps register in a static list and fire when they come within 0.5 units of their paired
 * trap. A lock trap also locks its room.
 */
using UnityEngine;
using System.Collections.Generic;

public class LockTrap:WallTrap {
	protected override void ActivateTrap ()
	{
		base.ActivateTrap ();
		room.locked = true;
		room.lockedForPlayer = true;
	}
}

public class WallTrap : MonoBehaviour {
	public Sprite activeSprite;

	public static List<WallTrap> traps = new List<WallTrap>();

	[HideInInspector]
	public Room room;

	public WallTrap pairedTrap;

	void Start()
	{
		// The trap's room is the Room on its grandparent transform.
		room = transform.parent.parent.GetComponent<Room>();
		traps.Add(this);
	}

	public static void CheckLocks()
	{
		foreach(WallTrap wt in traps)
			if(wt.enabled)
				wt.Check();
	}
	
	public void Check()
	{
		if(Vector3.Distance(transform.position, pairedTrap.transform.position) < 0.5f)
			ActivateTrap();
	}

	protected virtual void ActivateTrap()
	{
		GetComponent<SpriteRenderer>().sprite = activeSprite;
		// Disabling the trap makes CheckLocks skip it, so it fires only once.
		this.enabled = false;
	}
}
