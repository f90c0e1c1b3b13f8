/*
 * Checks the game scripts end to end through the host. Each test builds a Game at a level, feeds
 * it input lines as frames, and then reads either the printed output or the objects' fields.
 * Console output is redirected into one buffer, which Frames clears first. The engine stubs keep
 * their state in statics, so each test starts a new Game, whose constructor resets the scene, held
 * input and screen height.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests {
	StringWriter output = new StringWriter();
	Game game;

	void Start(string level) {
		Console.SetOut(output);
		game = new Game(level);
	}

	string Frames(params string[] lines) {
		// Clearing first keeps the constructor's "level" line and earlier frames out of the
		// result.
		output.GetStringBuilder().Clear();
		foreach (string line in lines) game.Frame(line);
		return output.ToString();
	}

	Transform Place(string name) => game.Find(name).transform;

	T Part<T>(string name) where T : Component => (T)game.Find(name).GetComponent(typeof(T));

	[Fact]
	public void WalkMovesAtSpeedWhileGravityPullsOntoTheFloor() {
		Start("level1");
		Place("player").position = new Vector3(0, 3, 0);
		// Fifty frames of 0.02 s make one second, so x 6 and z -6 expect 6 units a second per
		// axis, and by then the fall from y 3 has ended on the floor at 1.
		Frames(Enumerable.Repeat("Horizontal=1 Vertical=-1", 50).ToArray());
		Assert.Equal(6, Place("player").position.x, 2);
		Assert.Equal(-6, Place("player").position.z, 2);
		Assert.Equal(1, Place("player").position.y);
	}

	[Fact]
	public void JumpWorksOnlyWhenTheLastMoveEndedOnTheFloor() {
		Start("level1");
		// The first Jump frame leaves y at 1 because no move has yet ended on the floor;
		// CharacterController.Move reports Below only when the move ends at or below y 1.
		Frames("Jump");
		Assert.Equal(1, Place("player").position.y);
		Frames("Jump");
		Assert.Equal(1 + 7.6f * Time.deltaTime, Place("player").position.y, 4);
		// The second rise is 7.2 × 0.02, which is 0.4 less than the first rise of 7.6 × 0.02, so
		// gravity takes 20 units a second each second.
		Frames("Jump");
		Assert.Equal(1 + 14.8f * Time.deltaTime, Place("player").position.y, 4);
	}

	[Fact]
	public void GrapplevectorReplacesWalkingJumpingAndGravity() {
		Start("level1");
		Frames("");
		Part<ModifiedFPSWalker>("player").grapplevector = new Vector3(0, 5, 0);
		Frames("Horizontal=1 Jump");
		// y rises by 5 × 0.02 to 1.1, and x stays 0 even though Horizontal is 1.
		Assert.Equal(0, Place("player").position.x);
		Assert.Equal(1.1f, Place("player").position.y, 4);
	}

	[Fact]
	public void AimHighlightsTheBodyAtTheCentreAndWhitensTheOneBefore() {
		Start("level1");
		Assert.Contains("crate (0, 1, 5) color (1, 0, 0)", Frames(""));
		Place("player").position = new Vector3(3, 1, 0);
		string seen = Frames("");
		Assert.Contains("crate (0, 1, 5) color (1, 1, 1)", seen);
		Assert.Contains("wall (3, 1, 5) color (1, 1, 1)", seen);
	}

	[Fact]
	public void AimPassesOverKinematicBodiesBodiesOutOfRangeAndObjectsWithNoBody() {
		Start("level1");
		Part<Rigidbody>("crate").isKinematic = true;
		Assert.Contains("crate (0, 1, 5) color (1, 1, 1)", Frames(""));
		Part<Rigidbody>("crate").isKinematic = false;
		// The crate's sphere starts 4.5 ahead (5 to its centre less the radius of 0.5), which is
		// beyond a range of 4.
		Part<gravityGun>("player").detectionDistance = 4;
		Assert.Contains("crate (0, 1, 5) color (1, 1, 1)", Frames(""));
		// Only needs the frame to run: ahead is now the target, which has a collider but no
		// Rigidbody.
		Place("player").position = new Vector3(-3, 1, 0);
		Frames("");
	}

	[Fact]
	public void GrabHoldsTheBodyThreeUnitsAheadAndReleaseRestoresItsDrags() {
		Start("level1");
		Frames("mouse0", "mouse0");
		GameObject dragger = game.Find("Rigidbody dragger");
		SpringJoint joint = (SpringJoint)dragger.GetComponent(typeof(SpringJoint));
		Rigidbody crate = Part<Rigidbody>("crate");
		Assert.Equal(new Vector3(0, 1, 3), dragger.transform.position);
		Assert.True(((Rigidbody)dragger.GetComponent(typeof(Rigidbody))).isKinematic);
		Assert.Same(crate, joint.connectedBody);
		Assert.Equal((300f, 5f, 0.5f), (joint.spring, joint.damper, joint.maxDistance));
		Assert.Equal((10f, 5f), (crate.drag, crate.angularDrag));
		Frames("");
		Assert.Null(joint.connectedBody);
		Assert.Equal((0f, 0.05f), (crate.drag, crate.angularDrag));
	}

	[Fact]
	public void FlingMovesTheDraggerTenAheadAndLetsGoAfterFiftyMilliseconds() {
		Start("level1");
		Frames("mouse0", "mouse0 f");
		GameObject dragger = game.Find("Rigidbody dragger");
		SpringJoint joint = (SpringJoint)dragger.GetComponent(typeof(SpringJoint));
		Assert.Equal(new Vector3(0, 1, 10), dragger.transform.position);
		// Time advances 0.02 a frame. A 0.05 s wait begun in the fling frame is still pending 0.02
		// and 0.04 later, and it runs out on the third frame, at 0.06.
		Frames("", "");
		Assert.NotNull(joint.connectedBody);
		Frames("");
		Assert.Null(joint.connectedBody);
		Assert.Equal(0, Part<Rigidbody>("crate").drag);
	}

	[Fact]
	public void LevelSelectShowsAButtonPerLevelAndAClickLoadsIt() {
		Start("confined");
		string menu = Frames("");
		Assert.Contains("box \"Select a level\" (190, 0, 420, 600)", menu);
		Assert.Contains("button \"credits\" (200, 484, 400, 96)", menu);
		Assert.Contains("level level3", Frames("at=300,295 mouse0"));
		Start("confined");
		// Set after Start because the Game constructor resets the height to 600.
		Screen.height = 400;
		Assert.Contains("level level2", Frames("at=300,120 mouse0"));
	}

	[Fact]
	public void PauseFlipsOnceForEachPressOfP() {
		Start("level1");
		Assert.EndsWith("cursor locked\n", Frames(""));
		// Holding p across two frames counts as one press, so the menu stays open.
		string paused = Frames("p", "p");
		Assert.Contains("box \"Pause Menu\" (200, 150, 400, 300)", paused);
		Assert.EndsWith("cursor free\n", paused);
		Frames("");
		string resumed = Frames("p");
		Assert.EndsWith("cursor locked\n", resumed);
		Assert.DoesNotContain("Pause Menu", resumed);
	}

	[Fact]
	public void PauseMenuReloadsTheLoadedLevelOrGoesToLevelSelect() {
		Start("level2");
		Frames("p");
		Assert.Contains("level level2", Frames("at=400,230 mouse0"));
		Frames("p");
		Assert.Contains("level confined", Frames("at=400,350 mouse0"));
	}

	[Fact]
	public void HittingTheTargetSlidesTheBridge57UnitsOnlyOnce() {
		Start("level1");
		Frames("hit=target");
		// The bridge has moved 1 by the end of the hit frame and 57 once it has stopped; the
		// second hit moves it no further.
		Assert.Equal(-1, Place("bridge").position.x);
		Frames(Enumerable.Repeat("", 60).ToArray());
		Frames("hit=target", "");
		Assert.Equal(-57, Place("bridge").position.x);
	}

	[Fact]
	public void ThePlayerEnteringTheGoalWinsAndOkGoesToLevelSelect() {
		Start("level1");
		string won = Frames("enter=goal");
		Assert.Contains("box \"Congratulations!\" (200, 150, 400, 300)", won);
		Assert.EndsWith("cursor free\n", won);
		Assert.Contains("level confined", Frames("at=400,300 mouse0"));
	}

	[Fact]
	public void AnotherColliderEnteringTheGoalDoesNotWin() {
		Start("level1");
		// Sent directly, since Frame's enter event always passes the player's collider.
		game.Find("goal").SendMessage("OnTriggerEnter", Part<Collider>("crate"));
		string seen = Frames("");
		Assert.DoesNotContain("Congratulations!", seen);
		Assert.EndsWith("cursor locked\n", seen);
	}

	[Fact]
	public void HittingTheCratePlaysItsSound() {
		Start("level1");
		Assert.Contains("sound crate", Frames("hit=crate"));
	}

	[Fact]
	public void TheFirstMusicObjectSurvivesLevelLoadsAndStaysAlone() {
		Start("confined");
		GameObject music = game.Find("music");
		// Clicks in the menu, pauses, then clicks again, putting the music object through level
		// loads.
		Frames("at=300,60 mouse0", "p", "at=400,350 mouse0");
		Assert.Same(music, game.Find("music"));
		Assert.Single(GameObject.scene, o => o.name == "music");
	}
}
