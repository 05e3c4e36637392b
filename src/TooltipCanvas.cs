using UnityEngine;

/// <summary>
/// Sizes the RectTransform to the main camera's world view: height twice orthographicSize, width
/// scaled by screen aspect.
/// </summary>
public class TooltipCanvas : MonoBehaviour {

    RectTransform rect;

	// Use this for initialization
	void Start () 
    {
        rect = GetComponent<RectTransform>();
        Vector2 newSize = new Vector2(0, 0);
        newSize.y = Camera.main.orthographicSize * 2;
        newSize.x = newSize.y * Screen.width / Screen.height;

        rect.sizeDelta = newSize;
	}
	
}
