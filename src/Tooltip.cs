using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Single scene-wide tooltip panel. Callers reach it through the static methods, which need Start
/// to have run first.
/// </summary>
public class Tooltip : MonoBehaviour {

    public Text nameText;
    public Text descText;
    public Text additionalText;

    static Tooltip instance;


    void Start()
    {
        // Hidden until the first SetTooltip call shows it again.
        gameObject.SetActive(false);
        instance = this;
    }

    void UpdateTooltip(string newName, string newDesc, bool enableAddText, string addText, Color addColor)
    {
        gameObject.SetActive(true);

        nameText.text = newName;
        descText.text = newDesc;

        if (enableAddText == true)
        {
            additionalText.gameObject.SetActive(true);
            additionalText.text = addText;
            additionalText.color = addColor;
        }
        else
            additionalText.gameObject.SetActive(false);
    }


    public static void SetTooltip(string newName, string newDesc, bool addTextExists, string addText, Color addColor)
    {
        instance.UpdateTooltip(newName, newDesc, addTextExists, addText, addColor);
    }
    public static void SetTooltip(string newName, string newDesc)
    {
        instance.UpdateTooltip(newName, newDesc, false, string.Empty, Color.white);
    }
}
