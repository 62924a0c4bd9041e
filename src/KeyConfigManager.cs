/*
 * Button handlers for the key configuration scene: one only logs, the other loads the Title scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class KeyConfigManager : MonoBehaviour {
	public void OnSetKeyButton()
	{
		Debug.Log("OnSetKeyButton");
	}

	public void OnMoveTitleButton()
	{
		SceneManager.LoadScene("Title");
	}
}
