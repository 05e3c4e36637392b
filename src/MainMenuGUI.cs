using UnityEngine;

/// <summary>
/// Draws the main menu with immediate-mode GUI. Each OnGUI builds any missing styles, then calls
/// whatever drawInterface points to, which Start sets to DrawMainMenu. Every drawing step reuses
/// the single pos rectangle, so each one resets the fields it needs before drawing.
/// </summary>
public class MainMenuGUI : MonoBehaviour {

    public delegate void DrawInterface();
    public DrawInterface drawInterface;
    /// <summary>
    /// Shared scratch rectangle; any field a step does not set keeps the value from the step before
    /// it.
    /// </summary>
    Rect pos = new Rect(0, 0, 10, 10);
    float unitSize;
    float gap;

    #region Styles
    GUIStyle largeButtonStyle;
    GUIStyle smallButtonStyle;
    GUIStyle switcherBoxStyle;
    GUIStyle labelStyle;
    #endregion

    //Difficulty switcher
    string[] difficultyItems = { "Unbalanced", "Easy", "Medium", "Hard", "Just die" };
    int difficultyIndex = 0;

    //Distance switcher
    string[] sizeItems = { "Unlimited", "Small", "Medium", "Large" };
    int sizeIndex = 0;

	// Use this for initialization
	void Start () 
    {
        // OnGUI draws nothing until this delegate is set.
        drawInterface = DrawMainMenu;
	}


    void InitLargeButtonStyle()
    {
        largeButtonStyle = new GUIStyle(GUI.skin.button);
        largeButtonStyle.alignment = TextAnchor.MiddleCenter;
        largeButtonStyle.fontSize = 24;
        largeButtonStyle.fontStyle = FontStyle.Bold;
    }

    void InitSmallButtonStyle()
    {
        smallButtonStyle = new GUIStyle(GUI.skin.button);
        smallButtonStyle.alignment = TextAnchor.MiddleCenter;
        smallButtonStyle.fontSize = 14;
    }

    void InitSwitcherBoxStyle()
    {
        switcherBoxStyle = new GUIStyle(GUI.skin.box);
        switcherBoxStyle.alignment = TextAnchor.MiddleCenter;
        switcherBoxStyle.fontSize = 14;
    }

    void InitLabelStyle()
    {
        labelStyle = new GUIStyle(GUI.skin.label);
        labelStyle.alignment = TextAnchor.MiddleCenter;
        labelStyle.fontSize = 18;
    }


    void OnGUI()
    {
        unitSize = GUIData.unitSize;
        gap = GUIData.gap;

        // Styles copy from GUI.skin, which is usable inside OnGUI, so they are created lazily on
        // the first pass.
        if (largeButtonStyle == null)
            InitLargeButtonStyle();

        if (smallButtonStyle == null)
            InitSmallButtonStyle();

        if (switcherBoxStyle == null)
            InitSwitcherBoxStyle();

        if (labelStyle == null)
            InitLabelStyle();

        if 
        (drawInterface != null)
            drawInterface();
    }


    void DrawMainMenu()
    {
        // With unitSize 32 and gap 5 the Play button is 202 by 64, centred horizontally and placed
        // two button heights above mid-screen.
        pos.width = unitSize * 6 + 2 * gap;
        pos.height = 2 * unitSize;
        pos.x = (Screen.width - pos.width) / 2;
        pos.y = Screen.height / 2f - 2 * pos.height;
       

        // Play is clickable only while both switchers stay at index 0, Unlimited size and
        // Unbalanced difficulty.
        GUI.enabled = sizeIndex == 0 && difficultyIndex == 0;
        if (GUI.Button(pos, "Play", largeButtonStyle))
        {
            Application.LoadLevel("CombatFloor");
        }

        // Restores enabled state so the labels and switchers below are not greyed out.
        GUI.enabled = true;

        //draw map size settings
        float offset = pos.y + pos.height + gap;
        // Screen centre minus 101 with the sizes above; the switcher spans 32+5+128+5+32 = 202, so
        // it sits centred.
        float newSwitcherX = Screen.width / 2f - (1.5f * unitSize * 2 + gap);
        pos.x = newSwitcherX;
        pos.y = offset;
        pos.width = unitSize * 6 + 2 * gap;
        pos.height = unitSize;
        GUI.Label(pos, "Select size", labelStyle);

        // The label row is unitSize tall, so the switcher goes right below it.
        offset += unitSize;
        sizeIndex = DrawSwitcher(newSwitcherX, offset, sizeItems, sizeIndex);

        offset += unitSize + gap;
        pos.x = newSwitcherX;
        pos.y = offset;
        pos.width = unitSize * 6 + 2 * gap;
        GUI.Label(pos, "Select difficulty", labelStyle);

        offset += unitSize;
        difficultyIndex = DrawSwitcher(newSwitcherX, offset, difficultyItems, difficultyIndex);
    }

    void DrawStartSettings()
    {

    }


    /// <summary>
    /// Draws left arrow, value box and right arrow in a row and returns the index moved by at most
    /// one step.
    /// </summary>
    int DrawSwitcher(float x, float y, string[] items, int index)
    {
        int newIndex = index;

        //Left
        pos.width = unitSize;
        pos.height = unitSize;
        pos.x = x;
        pos.y = y;

        // The arrows are disabled at either end, so the returned index stays between 0 and
        // items.Length - 1.
        GUI.enabled = index > 0;
        if (GUI.Button(pos, "<", smallButtonStyle))
        {
            newIndex--;
        }


        //Box
        pos.x += (unitSize + gap);
        pos.width = 4 * unitSize;
        GUI.enabled = true;
        GUI.Label(pos, items[index], switcherBoxStyle);

        //Right
        pos.x += (gap + pos.width);
        pos.width = unitSize;
        GUI.enabled = index < items.Length - 1;
        if (GUI.Button(pos, ">", smallButtonStyle))
        {
            newIndex++;
        }


        // Leaves GUI.enabled on for whatever is drawn next.
        GUI.enabled = true;


        return newIndex;
    }
}
