using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Static hero stats and passive skills kept outside any scene object; each stat starts at -1.
/// </summary>
public static class HeroInfo {


    public static int maxHealth = -1;
    public static int currentHealth = -1;                                                     

    public static int pureDamage = -1;


    public static List<PassiveSkill> skills = new List<PassiveSkill>();  
}
