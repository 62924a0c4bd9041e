/*
 * Singleton holding tunable gameplay values, which the controllers read through Instance each time
 * they use them.
 */
using ELDETEC.Unity;

public class GameVariables : SingletonMonoBehaviour<GameVariables> {
	public float vvvvvvvvvvvvvvvvvvvvvvvvv;
	public float vvvvvvvvChildvvvvvvvvvvvvvvvv;
	public float AttackWaitTime = 4.0f;

	public float shishimaiAttackPower = 10000.0f;
	/// <summary>
	/// Multiplied into velocity on each damping pass, so 0.995 keeps 99.5% of the speed per pass.
	/// </summary>
	public float shishimaiFriction = 0.995f;
	public float maxShishimaiVelocity = 10.0f;
	public float shishimaiAngleLimit = 30.0f;
	
	public float shishimaiMovePower = 100.0f;

	public float shishimaiBoneMass = 0.1f;
	public float shishimaiHeadMass = 1.0f;

	public float shishimaiBodyLength = 200.0f;
	public int shishimaiNumBone = 10;

	public float dividePower = 10000.0f;
	public float childAttackPower = 5000.0f;

	public float shishimaiChildFriction = 0.995f;
	public float maxShishimaiChildVelocity = 10.0f;

	protected override void Awake () {
		base.Awake ();
	}

}
