using UnityEngine;

/// <summary>
/// This component is empty, so attaching it changes nothing in play.
/// </summary>
public class SoundManager : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
