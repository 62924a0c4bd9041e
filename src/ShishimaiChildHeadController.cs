/*
 * Finds the Canvas on Awake and has a private Merge that spawns a new shishimai under it for the
 * head half's team, at the head half's position, then destroys both halves.
 */
using UnityEngine;
using ELDETEC.Tween;
using ELDETEC.Unity;

public class ShishimaiChildHeadController : MonoBehaviour {
	public ShishimaiChildController parentCtrl;
	[SerializeField] protected GameObject shishimaiPrehab;
	protected GameObject canvas;

	// Use this for initialization
	void Awake () {
		canvas = GameObject.Find("Canvas");
	}

	/// <summary>
	/// Unlike the child controller's Merge, this assigns no Player objects to the new head and
	/// tail.
	/// </summary>
	void Merge(ShishimaiChildController head, ShishimaiChildController tail) {
		GameObject child = Instantiate(shishimaiPrehab, canvas.transform);
		child.transform.position = head.transform.position;
		child.transform.localScale = Vector3.one;
		ShishimaiController child_ctrl = child.GetComponent<ShishimaiController>();
		child_ctrl.Create(head.TeamId);

		Destroy(head.gameObject);
		Destroy(tail.gameObject);
	}

	void OnCollisionEnter2D(Collision2D col) {
	}
}
