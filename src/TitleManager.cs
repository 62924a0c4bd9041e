/*
 * Title scene navigation: the space key or a button loads Main, and another button loads
 * KeyConfig.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleManager : MonoBehaviour {
	void OnGUI()
	{
		if(Input.GetKeyDown("space"))
		{
			SceneManager.LoadScene("Main");
		}
	}

	public void OnMoveMainButton()
	{
		SceneManager.LoadScene("Main");
	}
	public void OnKeyConfigButton()
	{
		SceneManager.LoadScene("KeyConfig");
	}
}
