/*
 * Holds one player's input names and reads them through Unity's legacy Input manager: two axes for
 * movement and a held button for attack. Each name must exist in the Input settings, or reading it
 * throws.
 */
using UnityEngine;

public class ShishimaiGameController : MonoBehaviour {

	public string keyHorizontal = string.Empty;
	public string keyVertical = string.Empty;
	public string keyButton = string.Empty;

	public float GetHorizontal()
	{
		return Input.GetAxis(keyHorizontal);
	}

	public float GetVertical()
	{
		return Input.GetAxis(keyVertical);
	}

	public bool GetButton()
	{
		return Input.GetButton(keyButton);
	}
}
