/*
 * A single shared action button that other code retargets through static calls. Start caches the
 * Button, hides it and stores this component as the instance, so the static methods work only
 * after that Start has run. Each update swaps in one click callback, sets the label and optional
 * extra text, and records availability, which Update combines every frame with the player's input
 * state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActionButton : MonoBehaviour {

    Button button;

    public Text buttonText;
    public Text additionalText;

    static ActionButton instance;

    bool available;

    public delegate void Method();
    Method method;


    void Start()
    {
        button = GetComponent<Button>();
        gameObject.SetActive(false);
        instance = this;
    }

    void UpdateButton(Method newEvent, string newText, bool isActive, bool enableAddText, string addText, Color addColor)
    {
        // Removing old listeners first keeps only the newest callback bound to the click.
        button.onClick.RemoveAllListeners();
        button.gameObject.SetActive(true);

        button.onClick.AddListener(() => { newEvent();});
        
        buttonText.text = newText;

        if (enableAddText == true)
        {
            additionalText.gameObject.SetActive(true);
            additionalText.text = addText;
            additionalText.color = addColor;
        }
        else
            additionalText.gameObject.SetActive(false);

        available = isActive;
    }


//Используется для обновления назначения кнопки
    public static void UpdateActionButton(Method newEvent, string newText, bool isActive, bool enableAddText, string addText, Color addColor)
    {

        instance.UpdateButton(newEvent, newText, isActive, enableAddText, addText, addColor);
    }
    public static void UpdateActionButton(Method newEvent, string newText, bool isActive)
    {
        // This overload hides the extra text, so the colour passed here has no visible effect.
        instance.UpdateButton(newEvent, newText, isActive, false, string.Empty, Color.yellow);
    }


//Деактивация кнопки
    public static void ClearActionButton()
    {
        instance.button.gameObject.SetActive(false);
    }



    void Update()
    {
        // Clickable only while control is enabled, the caller marked it available, and no skill is
        // waiting for a target.
        button.interactable = PlayerInput.controlEnabled == true && available == true && PlayerInput.targetSkill == null;
    }
}
