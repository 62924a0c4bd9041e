/*
 * Persistent singleton that caps the frame rate and, when a match starts, creates four Player
 * objects and binds them to the heads and tails of two shishimai.
 */
using UnityEngine;
using ELDETEC.Unity;

public class GameManager : SingletonMonoBehaviour<GameManager> {
	public GameObject canvas;
	public GameObject shishimaiPrefab;
	private Player[] players;
	private int playerNum = 4;

	protected override void Awake () {
		base.Awake ();
	}

	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 60;

		DontDestroyOnLoad(this.transform.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void StartMain(ShishimaiController[] shishimais) {
		// プレイヤーをきめてコントローラを戸紐つけている
		Instantiate(shishimaiPrefab);

		// Sized playerNum+1 so that the index equals the playerID 1 to 4; index 0 stays null.
		players = new Player[playerNum+1];
		players[1] = new Player(1);
		players[2] = new Player(2);
		players[3] = new Player(3);
		players[4] = new Player(4);

		// Team 0 gets players 1 and 2, and team 1 gets players 3 and 4, so the array must hold at
		// least two built shishimai.
		shishimais[0].head.SetPlayer(players[1]);
		shishimais[0].tail.SetPlayer(players[2]);
		shishimais[1].head.SetPlayer(players[3]);
		shishimais[1].tail.SetPlayer(players[4]);
	}
}
