/*
 * One body segment of a shishimai chain. Each frame it damps and caps its rigidbody's velocity,
 * and when a head from the other team hits it, it splits the owning shishimai into two halves.
 */
using UnityEngine;
using ELDETEC.Unity;

public class ShishimaiBoneController : MonoBehaviour {
	public Rigidbody2D Rigid { get { return rigid; } }

	protected Rigidbody2D rigid;

	public int teamId;
	public ShishimaiController shishimaiCtrl;


	// Use this for initialization
	void Awake () {
		rigid = GetComponent<Rigidbody2D>();
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// FrictionVelocity multiplies by the same factor again, so velocity is scaled twice per
		// frame (0.995² ≈ 0.990) before the speed cap.
		rigid.velocity *= GameVariables.Instance.shishimaiFriction;
		ShishimaiHeadController.FrictionVelocity(ref rigid);
	}

	public void SetMass(float mass) {
		rigid.mass = mass;
	}

	void OnCollisionEnter2D(Collision2D col) {
		if(col.gameObject.tag == Tags.Head) {
			// Same-team heads are ignored; teamId and shishimaiCtrl are assigned by
			// ShishimaiController.Create.
			if(col.gameObject.GetComponent<ShishimaiHeadController>().TeamId != teamId) {
				shishimaiCtrl.Divide();
			}
		}
	}
}
