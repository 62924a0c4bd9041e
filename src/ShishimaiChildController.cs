/*
 * Drives one half of a split shishimai as its own rigidbody, using a small state machine. In idle
 * it takes movement and attack input; attack and divide each last 30 frames before returning to
 * idle; eaten shrinks the half and then destroys it. State changes are queued in nextState and
 * applied at the start of the next Update, which also resets the counter and timer. Touching a
 * same-team half while that team has no whole shishimai merges the two, and touching any head gets
 * the half eaten.
 */
using UnityEngine;
using ELDETEC.Tween;
using ELDETEC.Unity;

public class ShishimaiChildController : MonoBehaviour {
	public Rigidbody2D Rigid { get { return rigid; } }
	public int PlayerId { get { return playerId; } }
	public int TeamId { get { return teamId; } }


	protected enum EState {
		idle,
		eaten,
		attack,
		divide
	}

	// Use this for initialization
	void Awake () {
		rigid = GetComponent<Rigidbody2D>();
		canvas = GameObject.Find("Canvas");

		stateCounter = 0;
		stateTimer = 0.0f;
		state = EState.idle;
		nextState = EState.idle;
	}

	// Update is called once per frame
	void Update () {
		// The counter increments before a pending switch resets it, so the first frame in a new
		// state sees stateCounter 0.
		stateCounter ++;
		stateTimer += Time.deltaTime;
		attackWaitCounter = Mathf.Max(0.0f, attackWaitCounter - Time.deltaTime);

		if(state != nextState) {
			state = nextState;
			stateCounter = 0;
			stateTimer = 0.0f;
		}
		switch(state) {
		case EState.idle:
			updateIdle();
			break;
		case EState.attack:
			updateAttack();
			break;
		case EState.eaten:
			updateEaten();
			break;
		case EState.divide:
			updateDivide();
			break;
		}
	}

	void changeState(EState next_state) {
		nextState = next_state;
	}

	void updateIdle() {
		// The angle is atan2(-x, y): facing (0,1) gives 0 degrees and facing (1,0) gives -90
		// degrees.
		transform.localRotation = Quaternion.Euler(0.0f, 0.0f, Mathf.Atan2(-direction.x, direction.y) * Mathf.Rad2Deg);

		// Only player 1's half reads the keyboard; every half reads its stick while one is connected.
		if(playerId == 1) {
			if(Input.GetKey(KeyCode.LeftArrow)) {
				rigid.AddForce(new Vector2(-1.0f, 0.0f) * power);
				direction += new Vector2(-1.0f, 0.0f) * directSpeed;
			}
			if(Input.GetKey(KeyCode.RightArrow)) {
				rigid.AddForce(new Vector2(1.0f, 0.0f) * power);
				direction += new Vector2(1.0f, 0.0f) * directSpeed;
			}
			if(Input.GetKey(KeyCode.UpArrow)) {
				rigid.AddForce(new Vector2(0.0f, 1.0f) * power);
				direction += new Vector2(0.0f, 1.0f) * directSpeed;
			}
			if(Input.GetKey(KeyCode.DownArrow)) {
				rigid.AddForce(new Vector2(0.0f, -1.0f) * power);
				direction += new Vector2(0.0f, -1.0f) * directSpeed;
			}
			if(Input.GetKeyDown(KeyCode.Space)) {
				attack(direction);
			}

			// Each key adds a directSpeed step of 0.5; for example (1,0) plus Up gives (1,0.5),
			// which normalizes to about (0.89,0.45).
			direction.Normalize();
		}
		if(GameController.isConnected) {
			// The key is built from playerId, so playerId must be 1 to 4 or the lookup throws.
			ShishimaiGameController pad = GameController.shishimaiGameControllers["Player" + playerId];
			Vector2 stick = new Vector2(pad.GetHorizontal(), pad.GetVertical());
			rigid.AddForce(stick * power);
			direction += stick * directSpeed;
			direction.Normalize();
			// GetButton stays true while held, so this calls attack every frame; the cooldown
			// allows only one attack per AttackWaitTime seconds.
			if(pad.GetButton()) {
				attack(direction);
			}
		}

		calcVelocity();
	}

	void updateAttack() {
		// Uses equality, so it relies on the counter starting at 0 on entry and rising by 1 per
		// frame; idle is queued on the 30th frame.
		if(stateCounter == 30) {
			changeState(EState.idle);
		}
	}

	void updateEaten() {
		if(stateCounter == 0) {
			// The tween starts only on the entry frame, so it is not restarted each Update; the
			// object is destroyed in the completion callback.
			transform.TwScale(Vector3.zero, 0.5f).OnComplete(()=>{
				Destroy(gameObject);
			});
		}
	}

	void updateDivide() {
		// Keeps a freshly split half out of idle, and so free of input, for its first 30 frames.
		if(stateCounter == 30) {
			changeState(EState.idle);
		}
	}

	/// <summary>
	/// Damps by shishimaiChildFriction, then scales the speed down to at most
	/// maxShishimaiChildVelocity while keeping the direction. For example, 14 becomes 13.93 and
	/// then 10, while 6 becomes 5.97; zero velocity skips the division.
	/// </summary>
	void calcVelocity() {
		rigid.velocity *= GameVariables.Instance.shishimaiChildFriction;

		Vector2 vel = rigid.velocity;
		float vel_len = vel.magnitude;
		if(vel_len != 0.0f) {
			vel /= vel_len;
			vel_len = Mathf.Min(vel_len, GameVariables.Instance.maxShishimaiChildVelocity);
			vel *= vel_len;
			rigid.velocity = vel;
		}
	}

	protected Rigidbody2D rigid;
	protected int playerId;
	protected int teamId;

	[SerializeField] protected GameObject shishimaiPrehab;
	/// <summary>
	/// Seconds left before another attack, counted down in Update and floored at 0.
	/// </summary>
	protected float attackWaitCounter;

	protected GameObject canvas;

	protected EState state;
	protected EState nextState;

	protected int stateCounter;
	protected float stateTimer;

	[SerializeField] protected float power = 50.0f;

	[SerializeField] protected float directSpeed = 0.5f;
	/// <summary>
	/// Facing unit vector, nudged by input on each idle frame and renormalized.
	/// </summary>
	protected Vector2 direction = new Vector2(1.0f, 0.0f);

	/// <summary>
	/// Called right after instantiation. Queueing divide keeps the half from taking input while the
	/// split force carries it away.
	/// </summary>
	public void Init(int team_id, int player_id) {
		teamId = team_id;
		playerId = player_id;

		changeState(EState.divide);
	}

	/// <summary>
	/// Ignored while the cooldown runs. Otherwise it restarts the cooldown and pushes along dir
	/// with childAttackPower, and the z of dir is dropped in the 2D force.
	/// </summary>
	void attack(Vector3 dir) {
		Debug.Log("attack : " + attackWaitCounter);
		if(attackWaitCounter > 0.0f) {
			return;
		}

		attackWaitCounter = GameVariables.Instance.AttackWaitTime;
		rigid.AddForce(dir * GameVariables.Instance.childAttackPower);

		changeState(EState.attack);
	}

	void eaten() {
		changeState(EState.eaten);
	}

	/// <summary>
	/// The half passed as head supplies the position and team. The new shishimai's head and tail
	/// get fresh Player objects carrying the two halves' IDs, and then both halves are destroyed.
	/// </summary>
	void Merge(ShishimaiChildController head, ShishimaiChildController tail) {
		Debug.Log("merge : ");
		GameObject child = Instantiate(shishimaiPrehab, canvas.transform);
		child.transform.position = head.transform.position;
		child.transform.localScale = Vector3.one;
		ShishimaiController child_ctrl = child.GetComponent<ShishimaiController>();
		child_ctrl.Create(head.TeamId);
		child_ctrl.head.SetPlayer(new Player(head.PlayerId));
		child_ctrl.tail.SetPlayer(new Player(tail.PlayerId));

		Destroy(head.gameObject);
		Destroy(tail.gameObject);
	}

	void OnCollisionEnter2D(Collision2D col) {
		if(col.gameObject.tag == Tags.ShishimaiChild) {
			ShishimaiChildController childCtrl = col.gameObject.GetComponent<ShishimaiChildController>();
			// Create inside Merge fills shishimais[teamId] at once. When the other half gets its
			// own callback for the same contact, the slot is no longer null, so only one merge
			// happens.
			if(childCtrl.TeamId == teamId &&
				ShishimaiController.shishimais[teamId] == null) {
				Merge(this, childCtrl);
			}
		}
		else
		if(col.gameObject.tag == Tags.Head &&state != EState.eaten) {
			eaten();
		}
	}
}
