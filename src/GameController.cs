/*
 * Maps four player names to joystick axis and button names, and keeps a static flag saying whether
 * any joystick is attached. Awake fills the static dictionary under the keys "Player1" to
 * "Player4". It then starts a coroutine that polls Input.GetJoystickNames once per second. The
 * head and child controllers read both statics and build the key as "Player" plus their player ID.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameController : MonoBehaviour {

	private void Awake() {
		
		// Player1 and Player2 share joystick 1 through its left and right halves; Player3 and
		// Player4 share joystick 2 the same way.
		ShishimaiGameController shishimaiGameController1 = new ShishimaiGameController();
		shishimaiGameController1.keyHorizontal = "shishimai_joy1_left_horizontal"; 
		shishimaiGameController1.keyVertical = "shishimai_joy1_left_vertical"; 
		shishimaiGameController1.keyButton = "shishimai_joy1_button_l1"; 
		// The indexer is used instead of Add, so a second Awake overwrites these entries rather
		// than throwing on duplicate keys.
		shishimaiGameControllers["Player1"] = shishimaiGameController1;

		ShishimaiGameController shishimaiGameController2 = new ShishimaiGameController();
		shishimaiGameController2.keyHorizontal = "shishimai_joy1_right_horizontal"; 
		shishimaiGameController2.keyVertical = "shishimai_joy1_right_vertical"; 
		shishimaiGameController2.keyButton = "shishimai_joy1_button_r1"; 
		shishimaiGameControllers["Player2"] = shishimaiGameController2;

		ShishimaiGameController shishimaiGameController3 = new ShishimaiGameController();
		shishimaiGameController3.keyHorizontal = "shishimai_joy2_left_horizontal"; 
		shishimaiGameController3.keyVertical = "shishimai_joy2_left_vertical"; 
		shishimaiGameController3.keyButton = "shishimai_joy2_button_l1"; 
		shishimaiGameControllers["Player3"] = shishimaiGameController3;

		ShishimaiGameController shishimaiGameController4 = new ShishimaiGameController();
		shishimaiGameController4.keyHorizontal = "shishimai_joy2_right_horizontal"; 
		shishimaiGameController4.keyVertical = "shishimai_joy2_right_vertical"; 
		shishimaiGameController4.keyButton = "shishimai_joy2_button_r1"; 
		shishimaiGameControllers["Player4"] = shishimaiGameController4;
		Debug.Log ("GameControler Awake");
		StartCoroutine(CheckForControllers());
	}
	
	void Update () {
		
	}
	
	/// <summary>
	/// The coroutine's first pass runs inside StartCoroutine during Awake, so this flag is set
	/// before any Update reads it.
	/// </summary>
	public static bool isConnected = false;

	IEnumerator CheckForControllers()
	{
	    // Loops for the object's lifetime, and isConnected reflects the latest one-second poll; an
	    // empty name array counts as no joystick.
	    while(true)
	    {
	        string[] joystics = Input.GetJoystickNames();
	        if(joystics.Length>0)
	        {
	            isConnected = true;
	        }
	        else
	        {
	            isConnected = false;
	        }
	        yield return new WaitForSeconds(1);
	    }
	}

	/// <summary>
	/// Reading a key before any GameController has run Awake throws KeyNotFoundException.
	/// </summary>
	public static Dictionary<string, ShishimaiGameController> shishimaiGameControllers = new Dictionary<string, ShishimaiGameController>();
}
