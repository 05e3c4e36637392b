/*
 * Turns screen clicks into game actions through raycasts. Room rotation spends a player action and
 * starts Rotator. A hero action passes the chosen collider to CharacterMotor. The static
 * NextHeroAction, which Rotator calls after each player rotation, either re-enables control for
 * another action or starts the enemy turn.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public delegate void DeathAction(Transform target);
public delegate void ProcessTurn();
public delegate bool TargetSkillDelegate(Vector3 pos);

public class PlayerInput : MonoBehaviour {
    [HideInInspector]
	public CharacterMotor hero;
    [HideInInspector]
	public GameObject heroGO;
	public bool canRotateRoom = true;
	public static bool controlEnabled = true;

	public static TargetSkillDelegate targetSkill;

	public static PlayerInput instance;

	// Use this for initialization
	void Start () {
		instance = this;
		controlEnabled = true;
	}

	public void RotateRoom(Vector2 position)
	{
		if(!controlEnabled || !canRotateRoom)
			return;

		Ray r = Camera.main.ScreenPointToRay(position);
		RaycastHit2D hit = Physics2D.GetRayIntersection(r, 20f, 256);
		if(hit.collider != null)
		{
			Room room = hit.transform.GetComponent<Room>();
			if(!room.locked && !room.lockedForPlayer)
			{
	        	Rotator.StartRotation(hit.transform, true);
            	// Each successful rotation costs one player action. The count is checked in
            	// NextHeroAction once the rotation ends.
            	CombatHandler.currentPlayerActions--;
				room.PlaySound();
			}
		}
	}

	public void HeroAction(Vector2 position)
	{
		if(!controlEnabled)
			return;

		Ray r = Camera.main.ScreenPointToRay(position);
		RaycastHit2D[] hit = Physics2D.GetRayIntersectionAll(r);

		if(hit.Length > 0 && hero.gameObject)
		{
			RaycastHit2D bestMatch = new RaycastHit2D();
			// Enemies take priority: the first hit tagged enemy wins, and otherwise the first hit
			// in the array is used.
			foreach(RaycastHit2D rh in hit)
			{
				if(rh.collider.CompareTag("enemy"))
				{
					bestMatch = rh;
					break;
				}
			}

			if(!bestMatch.collider)
				bestMatch = hit[0];


			Debug.Log("Clicked on " + bestMatch.transform.name);
	        hero.ProcessClick(bestMatch.transform);
		}
	}

	public void HeroActionTowardsPosition(Vector2 direction)
	{
		// Turns a world-space offset from the hero into a screen point so that HeroAction can
		// raycast it. For example, (1,0) targets one unit to the hero's right.
		Vector3 tg = hero.transform.position + (Vector3)direction;
		HeroAction(Camera.main.WorldToScreenPoint(tg));
	}

    public static void NextHeroAction()
    {
		// Without a live, active hero, control stays off and no turn continues.
		if(!instance.heroGO || !instance.heroGO.activeSelf)
		{	
			controlEnabled = false;
			return;
		}

        // While actions remain, turn subscribers run and input is allowed again. At zero, control
        // passes to the enemies.
        if (CombatHandler.currentPlayerActions > 0)
        {
            if (Character.processTurn != null)
                Character.processTurn();
            controlEnabled = true;
        }
        else
		{
            CombatHandler.StartEnemyTurn();
		}
    }
}
