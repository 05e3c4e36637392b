using UnityEngine;
using System.Collections.Generic;                   //Lists of skills use access to this space

public class Character : MonoBehaviour 
{

    public delegate void ProcessTakingDamage(Character damageDealer);
    public ProcessTakingDamage processTakingDamage;

    public delegate void ProcessDealingDamage(Character target);
    public ProcessDealingDamage processDealingDamage;

    public int maxHealth = 20;                                                          //Max hero health
    public int currentHealth = 20;                                                      //Current hero health

    public int pureDamage = 5;                                                          //Hero damage without modifications

    public string additionalMessage = string.Empty;                                     //Additional message
                                                                                        //This message can be shown, 
                                                                                        //when character deal damage
                                                                                        //to another character



    public List<PassiveSkill> passiveSkills = new List<PassiveSkill>();                 //List of hero`s passive skills

    public List<ActiveSkill> activeSkills = new List<ActiveSkill>();                    //List of hero`s active skills


    public int attackSpeedBonus = 0;                                                    //Attack speed bonus

    public Room currentRoom;                                                            //Current room, in which the character is placed

    Enemy enemyControl;                                                                 //Component, that responsible for enemy AI

    AudioSource soundSource;                                                            //Sound component

    AudioClip hitSound;                                                                 //Sound, that applying when character take a damage

    public Transform corpsePrefab;                                                      //Corpse prefab for enemy

    public static ProcessTurn processTurn;

    public DeathAction deathAction;

    
    void Awake()
    {
        //If sound component don`t exist on the game object, then add it here
        if (!soundSource)
        {
            soundSource = gameObject.AddComponent<AudioSource>();
            soundSource.loop = false;
            soundSource.volume = 0.4f;
            soundSource.playOnAwake = false;
        }

        hitSound = Resources.Load<AudioClip>("Sounds/swing");



        // processTurn is static, so every Character's Awake resets it. Handlers added before the
        // last Awake are lost.
        processTurn = null;

        //Finding all passive skills, which attached to game object
        //and add them to list
        foreach (PassiveSkill skill in GetComponents<PassiveSkill>())
        {
            passiveSkills.Add(skill);
        }


        //Finding all active skills, which attached to game object
        //and add them to list
        foreach (ActiveSkill skill in GetComponents<ActiveSkill>())
        {
            activeSkills.Add(skill);
        }


        enemyControl = GetComponent<Enemy>();
    }


    public void TakeDamage(int value, Character damageDealer, bool skillResponce)
    {
        // Health stays in 0 to maxHealth. A negative value heals, but never past maxHealth.
        int previousHealth = currentHealth;
        currentHealth = Mathf.Clamp(currentHealth - value, 0, maxHealth);       //Recalculate character health, clamping result value

        // Damage passed with skillResponce false skips the reaction handlers, so skill-dealt
        // damage triggers no further responses.
        if (processTakingDamage != null && skillResponce)
            processTakingDamage(damageDealer);

        // The corpse falls back to this transform when no prefab is set, so deathAction always
        // gets a Transform. Death runs once, on the hit that brings health down to 0.
        if (currentHealth == 0 && previousHealth > 0)
        {
            Transform corpse;
            if (corpsePrefab != null)
                corpse = (Instantiate(corpsePrefab, transform.position, Quaternion.identity)) as Transform;
            else
                corpse = this.transform;

            if (deathAction != null)
                deathAction(corpse);

        }
    }

    public void Attack(Character enemy)
    {
        // Reset before the hit so the handlers during this attack can append text to the
        // notification.
        additionalMessage = string.Empty;

        //Saving current health, because enemy can use skills to reduce damage in processTakingDamage function
        int lastHealth = enemy.currentHealth;
        enemy.TakeDamage(pureDamage, this, true);

        // Runs after the damage is applied. Health changes it makes are still counted in
        // dealedDamage.
        if (processDealingDamage != null)
            processDealingDamage(enemy);


        // Measured from health rather than pureDamage. With 3 health left and 5 damage, this shows
        // 3 because of the clamp.
        int dealedDamage = lastHealth - enemy.currentHealth;

        AttackMove.StartAttackAnim(this.transform, enemy.transform.position, transform.CompareTag("Player"));

        Notificator.AddNewNotify(dealedDamage.ToString() + additionalMessage, enemy.transform.position, Color.red);

        PlaySound(hitSound);
    }


    //Checking collisions with rooms, to determine, the room the character is in
    void OnTriggerEnter2D(Collider2D other)
    {
        // Only counts as entering a room when within 1 unit of its center, not on touching its
        // edge.
        if (other.CompareTag("room") && Vector3.Distance(transform.position, other.transform.position) < 1)
        {
            // currentRoom must already be set, since its content is cleared before switching
            // rooms.
            currentRoom.content = null;
            currentRoom = other.GetComponent<Room>();
            currentRoom.content = this.transform;



            if (enemyControl)
            {
                if (enemyControl.roomsHistory.Contains(currentRoom.transform))
                    enemyControl.roomsHistory.Remove(currentRoom.transform);

                // roomsHistory keeps the latest room first and holds each room once.
                enemyControl.roomsHistory.Insert(0, currentRoom.transform);
            }
        }
    }



    public void PlaySound(AudioClip sound)
    {
        soundSource.clip = sound;
        soundSource.Play();
    }



}
