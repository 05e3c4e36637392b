/*
 * Static layout values shared by GUI code; MainMenuGUI reads unitSize and gap.
 */
using UnityEngine;

public static class GUIData {

    public static float scale;


    public static float unitSize = 32;
    public static float gap = 5;

    public static float commonGap = 5;
    public static float commonPixelPerUnit = 70;

	
}
