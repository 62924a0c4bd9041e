/*
 * Controls one end of a whole shishimai, and the tail reuses it by subclassing. It runs a
 * three-state machine: idle applies keyboard or joystick force and may attack, attack returns to
 * idle after more than 30 frames, and paralyzed does nothing. Pending states take effect at the
 * start of the next Update. The static FrictionVelocity damping and cap is shared with the bones.
 * It also records an item type and forwards item display and use to ItemController.
 */
using UnityEngine;
using ELDETEC.Unity;

public class ShishimaiHeadController : MonoBehaviour {
	public Rigidbody2D Rigid { get { return rigid; } }
	public int TeamId { 
		get {
			return teamId;
		}
		set {
			teamId = value;
		}
	}
	/// <summary>
	/// Set by GameManager.StartMain after Create; updateIdle dereferences it, so it must be
	/// assigned before the first Update.
	/// </summary>
	public Player player  { get; private set; }
	public ItemController.ItemType itemType  { get; private set; }
	/// <summary>
	/// Bone next to this end, set by ShishimaiController.Create; it defines the attack direction.
	/// </summary>
	public ShishimaiBoneController nextBone;

	protected enum EState {
		idle,
		attack,
		paralyzed
	}

	protected Rigidbody2D rigid;
	protected int teamId;
	protected float attackWaitCounter;

	protected EState state;
	protected EState nextState;

	protected int stateCounter;
	protected float stateTimer;

	/// <summary>
	/// Replaced by shishimaiMovePower through Init.
	/// </summary>
	protected float power = 100.0f;

	// Use this for initialization
	void Awake () {
		rigid = GetComponent<Rigidbody2D>();

		stateCounter = 0;
		stateTimer = 0.0f;
		state = EState.idle;
		nextState = EState.idle;
	}

	// Update is called once per frame
	void Update () {
		// The counter increments before a pending switch resets it, so the first frame in a new
		// state sees 0.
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
		case EState.paralyzed:
			updateParalyzed();
			break;
		}

		// Runs in every state. Idle frames also pass through FrictionVelocity, so they are damped
		// twice (0.995² ≈ 0.990) and capped; other states are damped once without the cap.
		rigid.velocity *= GameVariables.Instance.shishimaiFriction;
	}

	void changeState(EState next_state) {
		nextState = next_state;
	}

	void updateIdle() {
		// Only player 1 is read from the keyboard, every player from its stick while one is connected;
		// player must be set before Update runs.
		if(player.playerID == 1) {

			if(Input.GetKey(KeyCode.LeftArrow)) {
				rigid.AddForce(new Vector2(-1.0f, 0.0f) * power);
			}
			if(Input.GetKey(KeyCode.RightArrow)) {
				rigid.AddForce(new Vector2(1.0f, 0.0f) * power);
			}
			if(Input.GetKey(KeyCode.UpArrow)) {
				rigid.AddForce(new Vector2(0.0f, 1.0f) * power);
			}
			if(Input.GetKey(KeyCode.DownArrow)) {
				rigid.AddForce(new Vector2(0.0f, -1.0f) * power);
			}
			if(Input.GetKeyDown(KeyCode.Space)) {
				attack();
			}
		}
		if(GameController.isConnected) {
			ShishimaiGameController pad = GameController.shishimaiGameControllers["Player" + player.playerID];
			rigid.AddForce(new Vector2(pad.GetHorizontal(), pad.GetVertical()) * power);
			if(pad.GetButton()) {
				attack();
			}
		}

		FrictionVelocity(ref rigid);
	}

	void updateAttack() {
		// Strictly greater than 30, so idle is queued on the frame where the counter reaches 31.
		if(stateCounter > 30) {
			changeState(EState.idle);
		}
	}

	void updateParalyzed() {
	}

	/// <summary>
	/// Damps by shishimaiFriction, then scales the speed down to at most maxShishimaiVelocity while
	/// keeping the direction. For example, 20 becomes 19.9 and then 10; zero velocity is left as it
	/// is, which avoids a division by zero.
	/// </summary>
	public static void FrictionVelocity(ref Rigidbody2D rigid_body_2d) {
		rigid_body_2d.velocity *= GameVariables.Instance.shishimaiFriction;

		Vector2 vel = rigid_body_2d.velocity;
		float vel_len = vel.magnitude;
		if(vel_len != 0.0f) {
			vel /= vel_len;
			vel_len = Mathf.Min(vel_len, GameVariables.Instance.maxShishimaiVelocity);
			vel *= vel_len;
			rigid_body_2d.velocity = vel;
		}
	}

	public void Init(int teamId, float p) {
		this.teamId = teamId;
		this.power = p;
	}

	public void SetPlayer(Player player) {
		this.player = player;
	}

	public void SetMass(float mass) {
		rigid.mass = mass;
	}

	Vector3 getAttackDirection() {
		// Points from the neighbouring bone to this end, so the attack goes outward along the
		// body.
		Vector3 dir = transform.position - nextBone.transform.position;
		dir.Normalize();
		return dir;
	}

	void attack() {
		Debug.Log("attack : " + attackWaitCounter);
		if(attackWaitCounter > 0.0f) {
			return;
		}

		// Any press during the cooldown returns early. Otherwise the cooldown restarts at
		// AttackWaitTime and a force of shishimaiAttackPower pushes this end outward.
		attackWaitCounter = GameVariables.Instance.AttackWaitTime;
		rigid.AddForce(getAttackDirection() * GameVariables.Instance.shishimaiAttackPower);

		changeState(EState.attack);
	}

	void OnCollisionEnter2D(Collision2D col) {
	}

	/// <summary>
	/// Stores the type on this end and shows it in the given player's panel.
	/// </summary>
	public void PickUpItem(Player player, ItemController.ItemType itemType)
	{
		this.itemType = itemType;
		ItemController.Instance.ShowItem(player.playerID, itemType);
	}

	void UseItem()
	{
		ItemController.Instance.UseItem(player.playerID, itemType);
	}
}
