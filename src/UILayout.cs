/*
 * Picks the on-screen control from the PlayerPrefs key joystick: 1 or unset shows the move button,
 * 2 shows the fire button, and other values change nothing.
 */
using UnityEngine;

public class UILayout : MonoBehaviour
{
	public GameObject FireButton;
	public GameObject MoveButton;

	// Use this for initialization
	void Start ()
	{
		int joystickType = PlayerPrefs.GetInt("joystick", 1);
		if (joystickType == 1)
		{
			FireButton.SetActive(false);
			MoveButton.SetActive(true);
		}
		else if (joystickType == 2)
		{
			FireButton.SetActive(true);		
			MoveButton.SetActive(false);
		}
	}
}
