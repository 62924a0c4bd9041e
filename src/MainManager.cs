/*
 * Sets up the match scene. Awake spawns two shishimai under the Canvas, builds them as teams 0 and
 * 1 and places them at the team marker positions. Start then empties the static team table and
 * hands both shishimai to GameManager to bind players. Awake runs before Start, so StartMain
 * receives shishimai that are already built.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using ELDETEC.Unity;

public class MainManager : SingletonMonoBehaviour<MainManager> {
	[SerializeField] protected GameObject shishimaiPrefab;
	protected GameObject canvas;
	[SerializeField] protected GameObject team1Pos;
	[SerializeField] protected GameObject team2Pos;

	protected ShishimaiController[] shishimais = new ShishimaiController[2];

	protected override void Awake () {
		base.Awake ();
		canvas = GameObject.Find("Canvas");
		
		GameObject shishimai = Instantiate(shishimaiPrefab, canvas.gameObject.transform);
		shishimais[0] = shishimai.GetComponent<ShishimaiController>();
		shishimais[0].Create(0);
		shishimais[0].transform.position = team1Pos.transform.position;
		// Forces unit local scale under the Canvas, whatever the prefab's own scale is.
		shishimais[0].transform.localScale = Vector3.one;

		shishimai = Instantiate(shishimaiPrefab, canvas.gameObject.transform);
		shishimais[1] = shishimai.GetComponent<ShishimaiController>();
		shishimais[1].Create(1);
		shishimais[1].transform.position = team2Pos.transform.position;
		shishimais[1].transform.localScale = Vector3.one;
	}

	private void Start() {
		Application.targetFrameRate = 60;

		// Empties the static per-team slots that Create filled during Awake.
		ShishimaiController.Clear();
		GameManager.Instance.StartMain(shishimais);
	}

	void Update () {
		
	}
	public void OnMoveTitleButton()
	{
		Debug.Log("Titleへ");
		SceneManager.LoadScene("Title");
	}
}
