/*
 * Test scene setup that, all inside Awake, builds two shishimai 200 units left and right of the
 * Canvas origin and hands them to GameManager for player binding. The static team table is emptied
 * before StartMain and again in Start.
 */
using UnityEngine;

using ELDETEC.Unity;

public class WakenTestManager : SingletonMonoBehaviour<WakenTestManager> {
	[SerializeField] protected GameObject shishimaiPrefab;
	protected GameObject canvas;
	/// <summary>
	/// Sized four, but only indices 0 and 1 are filled, and StartMain reads only those two.
	/// </summary>
	protected ShishimaiController[] shishimais = new ShishimaiController[4];

	protected override void Awake () {
		base.Awake ();
		canvas = GameObject.Find("Canvas");
		
		GameObject shishimai = Instantiate(shishimaiPrefab, canvas.gameObject.transform);
		shishimais[0] = shishimai.GetComponent<ShishimaiController>();
		shishimais[0].Create(0);
		shishimais[0].transform.localPosition = new Vector3(-200.0f, 0.0f, 0.0f);
		shishimais[0].transform.localScale = Vector3.one;

		shishimai = Instantiate(shishimaiPrefab, canvas.gameObject.transform);
		shishimais[1] = shishimai.GetComponent<ShishimaiController>();
		shishimais[1].Create(1);
		shishimais[1].transform.localPosition = new Vector3(200.0f, 0.0f, 0.0f);
		shishimais[1].transform.localScale = Vector3.one;

		ShishimaiController.Clear();
		// GameManager.Instance must already exist when this Awake runs.
		GameManager.Instance.StartMain(shishimais);
	}

	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 60;

		ShishimaiController.Clear();
	}

	void Update () {
	}
}
