/*
 * Runs whole scenes of the play example through Program's own command lines and checks the
 * objects, positions and velocities that result. Every test starts through play, which clears held
 * input, loads a scene and runs its commands. Objects are reached by the labels Program.Find gives
 * them. Host keeps its static state between tests, so play's clearing and the serial run keep the
 * tests apart.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test loads a scene of examples/Play and drives it with the example's own commands.
public class SceneTests {
	static void play(string scene, params string[] commands) {
		Host.keys.Clear();
		Host.axes.Clear();
		Host.buttons.Clear();
		Host.joysticks.Clear();
		Program.Start(scene);
		foreach(string command in commands) Program.Command(command);
	}

	static T part<T>(string label) { return Program.Find(label).GetComponent<T>(); }

	/// <summary>
	/// The creature is the head's parent. It must hold as many Bone-tagged children as
	/// GameVariables sets, with its head on firstPlayer and its tail on the next player, so team 1
	/// gives players 3 and 4.
	/// </summary>
	static void assertWhole(string team, int firstPlayer) {
		Transform creature = Program.Find("Head_" + team).transform.parent;
		int bones = 0;
		for(int i = 0; i < creature.childCount; ++ i) {
			if(creature.GetChild(i).gameObject.tag == "Bone") ++ bones;
		}
		Assert.Equal(GameVariables.Instance.shishimaiNumBone, bones);
		Assert.Equal(firstPlayer, part<ShishimaiHeadController>("Head_" + team).player.playerID);
		Assert.Equal(firstPlayer + 1, part<ShishimaiTailController>("Tail_" + team).player.playerID);
	}

	/// <summary>
	/// The child prefab carries this tag too, but prefabs are not in Host.objects, so only split
	/// halves in the scene count.
	/// </summary>
	static int halves() { return Host.objects.FindAll(go => go.tag == "ShishimaiChild").Count; }

	[Fact]
	public void TitleAndKeyConfigMoveBetweenScenes() {
		// Start has already run one frame; the next frame sees the held Space and loads Main at
		// its end.
		play("Title", "hold Space", "frames 1");
		Assert.Equal("Main", Host.scene);
		play("Title", "click OnKeyConfigButton", "frames 1");
		Assert.Equal("KeyConfig", Host.scene);
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		play("KeyConfig", "click OnSetKeyButton", "click OnMoveTitleButton", "frames 1");
		Console.SetOut(console);
		Assert.Contains("OnSetKeyButton", output.ToString());
		Assert.Equal("Title", Host.scene);
	}

	[Fact]
	public void MainHoldsTwoWholeCreaturesAndKeepsGameManager() {
		play("Main", "frames 1");
		assertWhole("0", 1);
		assertWhole("1", 3);
		Assert.Equal(-200.0f, Program.Find("Head_0").transform.position.x);
		Assert.Equal(200.0f, Program.Find("Head_1").transform.position.x);
		HingeJoint2D hinge = part<HingeJoint2D>("Head_0");
		Assert.Equal(part<Rigidbody2D>("Bone_0:0"), hinge.connectedBody);
		Assert.Equal(GameVariables.Instance.shishimaiAngleLimit, hinge.limits.max);
		Assert.True(hinge.useLimits);
		GameManager manager = GameManager.Instance;
		Program.Command("click OnMoveTitleButton");
		Program.Command("frames 1");
		Assert.Equal("Title", Host.scene);
		// The old GameManager is still live after the load. After Main loads again, the new one
		// built by common removes itself, leaving one.
		Assert.True(manager == GameManager.Instance);
		play("Main", "frames 1");
		Assert.True(manager == GameManager.Instance);
		Assert.Single(Host.objects.FindAll(go => go.GetComponent<GameManager>() != null));
	}

	[Fact]
	public void PlayerOneSteersWithArrowsAndAttacksOncePerWait() {
		// 120 frames are two seconds of holding the up arrow.
		play("Main", "frames 1", "hold UpArrow", "frames 120");
		Rigidbody2D head = part<Rigidbody2D>("Head_0");
		Assert.InRange(head.velocity.y, 9.0f, GameVariables.Instance.maxShishimaiVelocity);
		Assert.True(Program.Find("Head_0").transform.position.y > 10.0f);
		Assert.Equal(0.0f, part<Rigidbody2D>("Tail_0").velocity.magnitude);
		// Space is released right after, so the next hold counts as a fresh press.
		play("Main", "frames 1", "hold Space", "frames 1", "release Space");
		head = part<Rigidbody2D>("Head_0");
		Assert.True(head.velocity.x < -9.0f);
		// One second after the first attack, a second press gives no new burst; after four more
		// seconds, one does.
		Program.Command("frames 60");
		Program.Command("hold Space");
		Program.Command("frames 1");
		Assert.True(head.velocity.x > -9.0f);
		Program.Command("release Space");
		Program.Command("frames 240");
		Program.Command("hold Space");
		Program.Command("frames 1");
		Assert.True(head.velocity.x < -9.0f);
	}

	[Fact]
	public void OtherTeamsHeadDividesABoneAndOwnHeadDoesNot() {
		// A head meeting a bone of its own team leaves the creature whole.
		play("Main", "frames 1", "hit Head_0 Bone_0:3", "frames 1");
		Assert.Equal(0, halves());
		Assert.NotNull(GameObject.Find("Bone 0:3"));
		Program.Command("hit Head_1 Bone_0:3");
		Program.Command("frames 1");
		Assert.Null(GameObject.Find("Head 0"));
		Assert.Equal(2, halves());
		// The two halves are labeled by creation order and move apart on x.
		Assert.True(part<Rigidbody2D>("child(Clone)").velocity.x < 0.0f);
		Assert.True(part<Rigidbody2D>("child(Clone)#2").velocity.x > 0.0f);
	}

	[Fact]
	public void HalvesOfOneTeamMergeIntoAWholeCreature() {
		play("Main", "frames 1", "hit Head_1 Bone_0:3", "frames 10", "hit child(Clone) child(Clone)#2", "frames 1");
		Assert.Equal(0, halves());
		assertWhole("0", 1);
	}

	[Fact]
	public void HalfTouchedByAHeadShrinksAndGoes() {
		// After 15 frames the touched half is partly shrunk. After 17 more, 32 in all, it is
		// destroyed, which the stub's == null reports.
		play("Main", "frames 1", "hit Head_1 Bone_0:3", "frames 1", "hit Head_1 child(Clone)", "frames 15");
		GameObject half = Program.Find("child(Clone)");
		Assert.InRange(half.transform.localScale.x, 0.1f, 0.9f);
		Program.Command("frames 17");
		Assert.True(half == null);
		Assert.Equal(1, halves());
	}

	[Fact]
	public void TailShowsItemOnItsPanelAndHeadDoesNot() {
		// Team 1's tail is player 4, so its pickup shows on the fourth panel, while Panel_1 stays
		// empty after Head_0's pickup.
		play("Main", "frames 1", "hit Head_0 Zouri", "hit Tail_1 Shooter");
		Assert.Null(part<Image>("Panel_1").sprite);
		Assert.Equal("Shooter", part<Image>("Panel_4").sprite.name);
	}

	[Fact]
	public void WakenTestPlacesCreaturesAndPlayers() {
		play("WakenTest", "frames 1");
		Assert.Equal(-200.0f, Program.Find("Head_0").transform.position.x);
		Assert.Equal(200.0f, Program.Find("Head_1").transform.position.x);
		assertWhole("0", 1);
		assertWhole("1", 3);
	}

	[Fact]
	public void HalfReturnsFromDivideToIdleAndKeepsTheSpeedCap() {
		play("Main", "frames 1", "hit Head_1 Bone_0:3", "frames 40");
		Assert.InRange(part<Rigidbody2D>("child(Clone)").velocity.magnitude, 1.0f, GameVariables.Instance.maxShishimaiChildVelocity);
	}

	[Fact]
	public void PlayerOnesHalfSteersOnTheArrowKeys() {
		play("Main", "frames 1", "hit Head_1 Bone_0:3", "frames 32", "hold UpArrow", "frames 20");
		Assert.True(part<Rigidbody2D>("child(Clone)").velocity.y > 5.0f);
		Assert.Equal(0.0f, part<Rigidbody2D>("child(Clone)#2").velocity.y);
	}

	[Fact]
	public void ConnectedStickMovesPlayerTwosTailAndAttacksOnItsButton() {
		// After 61 frames with a stick listed, GameController reports it connected. Joy1's right
		// stick and r1 button then steer and push team 0's tail, player 2, while the head stays
		// still.
		play("Main", "joystick Pad", "frames 61");
		Assert.True(GameController.isConnected);
		Program.Command("axis shishimai_joy1_right_vertical 1");
		Program.Command("frames 30");
		Assert.True(part<Rigidbody2D>("Tail_0").velocity.y > 5.0f);
		Assert.Equal(0.0f, part<Rigidbody2D>("Head_0").velocity.magnitude);
		Program.Command("axis shishimai_joy1_right_vertical 0");
		Program.Command("button shishimai_joy1_button_r1 on");
		Program.Command("frames 1");
		Assert.True(part<Rigidbody2D>("Tail_0").velocity.x > 5.0f);
	}
}
