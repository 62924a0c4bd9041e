/*
 * Builds and owns one shishimai. Create spawns a head, a tail and a row of bones as children,
 * links them with HingeJoint2D joints into an angle-limited chain, and registers this object in
 * the static per-team table. Divide reverses this: it spawns two independent halves pushed apart
 * along the body axis, clears the team slot and destroys the whole. Child halves check the table
 * to decide whether they may merge back. GameManager assigns players to head and tail after
 * Create, and Divide needs those players.
 */
using UnityEngine;
using ELDETEC.Unity;

public class ShishimaiController : MonoBehaviour {
	[SerializeField] protected int teamId; 
	[SerializeField] protected GameObject headPrehab;
	[SerializeField] protected GameObject tailPrehab;
	[SerializeField] protected GameObject bonePrehab;
	[SerializeField] protected GameObject childPrehab;
	[SerializeField] protected GameObject canvas;

	protected ShishimaiBoneController[] bones;
	protected HingeJoint2D[] hinges;
	public int TeamId { get { return teamId; } }

	/// <summary>
	/// One slot per team, indexed by teamId 0 or 1; null means that team has no whole shishimai at
	/// the moment.
	/// </summary>
	public static ShishimaiController[] shishimais = new ShishimaiController[2];
	public ShishimaiHeadController head { get; private set; }
	public ShishimaiTailController tail { get; private set; }

	[ContextMenu("Divide")]
	public void Divide() {
		
		// Axis from tail to head, so the head half is pushed forward and the tail half backward
		// with equal force.
		Vector3 dir = head.transform.position - tail.transform.position;
		dir.Normalize();

		// HEAD
		GameObject child = Instantiate(childPrehab, canvas.transform);
		ShishimaiChildController headChild = child.GetComponent<ShishimaiChildController>();
		headChild.Init(teamId, this.head.player.playerID);
		headChild.transform.position = this.head.transform.position;
		headChild.transform.localScale = Vector3.one;
		headChild.Rigid.AddForce(dir * GameVariables.Instance.dividePower);

		// TAIL
		child = Instantiate(childPrehab, canvas.transform);
		ShishimaiChildController tailChild = child.GetComponent<ShishimaiChildController>();
		tailChild.Init(teamId, this.tail.player.playerID);
		tailChild.transform.position = this.tail.transform.position;
		tailChild.transform.localScale = Vector3.one;
		tailChild.Rigid.AddForce(-dir * GameVariables.Instance.dividePower);

		// Freeing the slot lets same-team halves merge again.
		shishimais[teamId] = null;
		Destroy(gameObject);
	}

	public static void Clear() {
		shishimais[0] = null;
		shishimais[1] = null;
	}

	[ContextMenu("Create")]
	public void Create(int team_id) {
		teamId = team_id;
		int boneNum = GameVariables.Instance.shishimaiNumBone;
		bones = new ShishimaiBoneController[boneNum];
		// There is one more joint than bones: joint k sits on the head for k=0 or on bone k-1, and
		// it links to the next body, with the last joint linking the final bone to the tail.
		hinges = new HingeJoint2D[boneNum+1];

		Vector3 ofs = Vector3.zero;
		float movePower = GameVariables.Instance.shishimaiMovePower;

		// init head
		GameObject go = Instantiate(headPrehab, transform);
		go.name = "Head " + teamId;
		head = go.GetComponent<ShishimaiHeadController>();
		head.SetMass(GameVariables.Instance.shishimaiHeadMass);
		head.Init(teamId, movePower);
		head.TeamId = teamId;
		head.transform.localPosition = ofs;
		// Head and tail are drawn at double scale and rotated in opposite directions, -90 and +90
		// degrees.
		head.transform.localScale = Vector3.one * 2;
		head.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, -90.0f);
		hinges[0] = go.AddComponent<HingeJoint2D>();

		// init tail
		go = Instantiate(tailPrehab, transform);
		go.name = "Tail " + teamId;
		tail = go.GetComponent<ShishimaiTailController>();
		tail.SetMass(GameVariables.Instance.shishimaiHeadMass);
		tail.Init(teamId, movePower);
		// The tail sits shishimaiBodyLength along +x from the head in local space.
		tail.transform.localPosition = ofs + GameVariables.Instance.shishimaiBodyLength * new Vector3(1.0f, 0.0f, 0.0f);
		tail.transform.localScale = Vector3.one * 2;
		tail.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 90.0f);

		// init bone
		float unit_len = GameVariables.Instance.shishimaiBodyLength / (boneNum + 1);
		for(int i = 0; i < boneNum; ++ i) {
			go = Instantiate(bonePrehab, transform);
			ShishimaiBoneController bone = go.GetComponent<ShishimaiBoneController>();

			go.name = "Bone " + teamId + ":" + i;
			bone.SetMass(GameVariables.Instance.shishimaiBoneMass);
			bone.transform.localPosition = ofs + (i + 1) * unit_len * new Vector3(1.0f, 0.0f, 0.0f);
			bone.transform.localScale = Vector3.one;
			bone.transform.localRotation = Quaternion.identity;
			bone.teamId = teamId;
			bone.shishimaiCtrl = this;
			hinges[i+1] = go.AddComponent<HingeJoint2D>();
			// Each new bone becomes the connected body of the joint created one step earlier, so
			// joints must be added in this order.
			hinges[i].connectedBody = bone.Rigid;

			// nextBone is the segment next to each end, and the ends use it to aim attacks away
			// from the body.
			if(i == 0) {
				head.nextBone = bone;
			}
			if(i == boneNum - 1) {
				tail.nextBone = bone;
			}
		}
		hinges[boneNum].connectedBody = tail.Rigid;

		// set angle limit
		for(int i = 0; i < hinges.Length; ++ i) {
			JointAngleLimits2D limits = new JointAngleLimits2D();
			float ang = GameVariables.Instance.shishimaiAngleLimit;
			limits.min = -ang;
			limits.max = ang;
			hinges[i].limits = limits;
			hinges[i].useLimits = true;
		}

		// Head and tail both move to index boneNum+1, the last index; the tail moves second, so it
		// ends last with the head just before it.
		head.transform.SetSiblingIndex(boneNum + 1);
		tail.transform.SetSiblingIndex(boneNum + 1);

		shishimais[teamId] = this;
	}


	// Use this for initialization
	void Start () {
		// Overwrites any inspector value with the scene's Canvas, which Divide uses as the parent
		// for the halves.
		canvas = GameObject.Find("Canvas");
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnCollisionEnter2D(Collision2D col) {
		Debug.Log("collide : " + col.gameObject.tag);
	}
}
