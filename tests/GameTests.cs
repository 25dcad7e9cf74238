/*
 * Drives the game through text commands and checks where the followed player stands, which scene
 * is active, the status bar text, room state and stored prefs. Every command goes through Host.Do,
 * and Host.Start runs again before each test, or mid-test to begin over. Timings are reached by
 * "wait" commands, so the expected numbers below follow from the seconds each test adds up. Tests
 * run one at a time because they share a single game world and static state.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game as the example hosts it, from a fresh world.
public class GameTests {
	/// <summary>
	/// xUnit builds a new instance for every test, so this restart runs before each one.
	/// </summary>
	public GameTests () { Host.Start(); }

	/// <summary>
	/// Follows whatever the camera targets, so the same property gives the menu player before the
	/// lift and the network player after it.
	/// </summary>
	static GameObject Player => GameObject.Find("Main Camera").GetComponent<camera_Follow>().target.gameObject;
	static Vector3 At => Player.transform.position;
	static string Scene => SceneManager.GetActiveScene().name;
	static string Status => GameObject.Find("Canvas").GetComponent<global_StatusBar>().txt.text;
	static Transform MovingObjects => GameObject.Find("Moving Objects").transform;

	/// <summary>
	/// The command text is the assertion message, so a failure names the command that was refused.
	/// </summary>
	static void Run (params string[] commands) {
		foreach (string command in commands) Assert.True(Host.Do(command), command);
	}

	/// <summary>
	/// Compares the printed form, so positions match at the one-decimal precision of the expected
	/// strings rather than exactly.
	/// </summary>
	static void Is (string expected, Vector3 actual) { Assert.Equal(expected, actual.ToString()); }

	// Onto the join pad, up the lift as the Network Player, and three more players join.
	static void Lobby () { Run("up", "up", "wait 3", "join", "join", "join"); }

	// The race loads 5 s after the lobby fills, and GO comes 10 s after that.
	static void Go () {
		Lobby();
		Run("wait 15");
	}

	[Fact]
	public void MenuHopsFollowKeysAndSwipesAndStopAtColliders () {
		// A collider beside z 1 blocks the right hop, and the 50-pixel swipe is expected to count
		// as a forward hop rather than a sideways one.
		Run("up");
		Is("(0.0, 0.0, 1.0)", At);
		Run("swipe 100 0");
		Is("(0.0, 0.0, 1.0)", At);
		Run("swipe 0 -100");
		Is("(0.0, 0.0, 0.0)", At);
		Run("swipe 50 0");
		Is("(0.0, 0.0, 1.0)", At);
	}

	[Fact]
	public void JoinPadLiftsIntoTheRoomOrBackDownWhenOffline () {
		Run("up", "up");
		Assert.True(PhotonNetwork.inRoom && PhotonNetwork.isMasterClient);
		GameObject menuPlayer = Player;
		Run("wait 3");
		Assert.Equal("Network Player", Player.name);
		Is("(0.0, 1.0, 3.0)", At);
		// Uses == because a destroyed Unity object compares equal to null while the reference is
		// still set.
		Assert.True(menuPlayer == null);

		// Starts over within the same test so the offline case begins from a fresh world.
		Host.Start();
		Run("offline", "up", "up", "wait 6");
		Assert.False(PhotonNetwork.inRoom);
		Is("(0.0, 0.0, 1.0)", At);
		Assert.Equal(0, Player.GetComponent<MenuPlayer_Movement>().floor);
	}

	[Fact]
	public void CharacterPadLiftsToFloorTwoAndBack () {
		Run("left", "wait 3");
		Is("(-2.0, 2.0, 0.0)", At);
		Assert.Equal(2, Player.GetComponent<MenuPlayer_Movement>().floor);
		Run("swipe 100 0", "wait 3");
		Is("(0.0, 0.0, 0.0)", At);
		Assert.Equal(0, Player.GetComponent<MenuPlayer_Movement>().floor);
	}

	[Fact]
	public void SelectPadStoresAndShowsTheTilesCharacter () {
		Run("left", "wait 3", "left");
		Assert.Equal("Frog", PlayerPrefs.GetString("ActiveCharacter"));
		Transform player = Player.transform;
		Assert.True(player.FindChild("Frog").gameObject.activeSelf);
		Assert.False(player.FindChild("Chicken").gameObject.activeSelf);
		Assert.True(player.FindChild("boom").GetComponent<ParticleSystem>().isPlaying);
	}

	[Fact]
	public void FourPlayersStartTheRaceUnlessOneLeaves () {
		Lobby();
		// A full room is closed and hidden, and reopens once a player leaves.
		Assert.False(PhotonNetwork.room.open || PhotonNetwork.room.visible);
		Run("wait 4");
		Assert.StartsWith("All players connected!", Status);
		Run("leave", "wait 3");
		Assert.True(PhotonNetwork.room.open && PhotonNetwork.room.visible);
		Assert.StartsWith("A player has disconnected.", Status);
		Run("wait 5");
		Assert.Equal("Main Menu", Scene);
		// The returning join fills the room again, and the race loads after the same 5 s.
		Run("join", "wait 5");
		Assert.Equal("Race", Scene);
	}

	[Fact]
	public void NetworkPlayerShowsTheStoredCharacter () {
		PlayerPrefs.SetString("ActiveCharacter", "Frog");
		Run("up", "up", "wait 3");
		Assert.True(Player.transform.FindChild("Frog").gameObject.activeSelf);
		Assert.False(Player.transform.FindChild("Chicken").gameObject.activeSelf);
	}

	[Fact]
	public void CountdownEnablesTheCourseAndUnlocksSwipesAtGo () {
		Lobby();
		Run("wait 7");
		Assert.Equal("Race", Scene);
		Assert.Equal("Waiting on other players..", Status);
		// Before GO, swipes are ignored and the course objects stay disabled.
		Run("swipe 0 100");
		Is("(0.0, 0.0, 0.0)", At);
		Assert.False(MovingObjects.GetChild(0).gameObject.activeSelf);
		Run("wait 5");
		// 7 s plus 5 s, 12 s after the lobby fills, the plank and vehicle are active; GO is due at
		// 15 s, so the next 4 s pass it.
		Assert.True(MovingObjects.GetChild(0).gameObject.activeSelf && MovingObjects.GetChild(1).gameObject.activeSelf);
		Run("wait 4");
		Assert.Equal("GO!!!", Status);
		Run("swipe 100 0");
		Is("(1.0, 0.0, 0.0)", At);
	}

	[Fact]
	public void DeathsSendThePlayerBackToTheLastGrassAndPlanksCarryIt () {
		Go();
		Transform plank = MovingObjects.GetChild(0), vehicle = MovingObjects.GetChild(1);
		GameObject boom = Player.transform.FindChild("boom").gameObject;
		// A vehicle parked on the z 1 lane kills the hop, and the boom effect shows.
		vehicle.position = new Vector3(0, 0, 1);
		Run("up");
		Is("(0.0, 0.0, 0.0)", At);
		Assert.True(boom.activeSelf);

		vehicle.position = new Vector3(-11, 0, 1);
		Run("up", "up");
		Is("(0.0, 0.0, 2.0)", At);
		Assert.False(boom.activeSelf);
		// With the plank off to the side, landing on z 3 sends the player back to the grass at z
		// 2.
		plank.position = new Vector3(8, 0, 3);
		Run("up");
		Is("(0.0, 0.0, 2.0)", At);
		Assert.True(boom.activeSelf);

		plank.position = new Vector3(0, 0, 3);
		Run("up", "wait 1");
		Assert.Equal(3, At.z);
		// Riding the plank for 1 s carries the player about 0.2 along x, the plank's speed checked
		// in the wrap test.
		Assert.InRange(At.x, 0.15f, 0.35f);
		// Moving the plank past the edge drops the rider back to z 2.
		plank.position = new Vector3(11.5f, 0, 3);
		Run("wait 0.02");
		Is("(0.0, 0.0, 2.0)", At);

		vehicle.position = new Vector3(5, 0, 1);
		// A vehicle arriving within 0.9 on either side of a standing player at z 1 also sends it
		// back.
		foreach (float beside in new[] { 0.9f, -0.9f }) {
			Run("swipe 0 -100");
			Is("(0.0, 0.0, 1.0)", At);
			vehicle.position = new Vector3(beside, 0, 1);
			Run("wait 0.02");
			Is("(0.0, 0.0, 2.0)", At);
		}

		// A vehicle that comes beside the player as a hop starts sends it back to the last grass, and the hop ends.
		vehicle.position = new Vector3(5, 0, 1);
		Run("swipe 0 -100");
		vehicle.position = new Vector3(-1.05f, 0, 1);
		Run("swipe 100 0");
		Is("(0.0, 0.0, 2.0)", At);
		vehicle.position = new Vector3(5, 0, 1);
		Run("swipe 0 -100");
		Is("(0.0, 0.0, 1.0)", At);
	}

	[Theory]
	[InlineData(0, 100)]
	[InlineData(1, 50)]
	[InlineData(2, 25)]
	[InlineData(3, 10)]
	[InlineData(4, 0)]
	public void FinishPaysByPlace (int finishedAhead, int points) {
		Go();
		// Each "finish" puts one more player ahead, so the place rises from 1 to 5 and the pay
		// falls from 100 to 0.
		for (int i = 0; i < finishedAhead; i++) Run("finish");
		Player.transform.position = new Vector3(0, 0, 3);
		Run("up");
		Assert.Equal(points, PlayerPrefs.GetInt("Points"));
	}

	[Fact]
	public void FinishShowsTheAdThenLeavesTheRoomForTheMenu () {
		Go();
		Player.transform.position = new Vector3(0, 0, 3);
		// Console output is captured to see when the ad prints, and restored in finally so a
		// failed assertion leaves later tests writing to the real console.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			Run("up", "wait 4");
			// Nothing is printed 4 s after finishing; by 5 s the ad has shown and the room is
			// left.
			Assert.Equal("", output.ToString());
			Assert.True(PhotonNetwork.inRoom);
			Run("wait 1");
		} finally {
			Console.SetOut(console);
		}
		Assert.StartsWith("Interstitial ad", output.ToString());
		Assert.False(PhotonNetwork.inRoom);
		Assert.Equal("Main Menu", Scene);
		Assert.Equal("Menu Player", Player.name);

		// The next race counts places afresh.
		Go();
		Run("finish");
		Player.transform.position = new Vector3(0, 0, 3);
		Run("up");
		// 100 from the first race plus 50 for second place gives 150, so places reset while points
		// add up.
		Assert.Equal(150, PlayerPrefs.GetInt("Points"));
	}

	[Fact]
	public void PlanksMovePerSecondAndVehiclesPerStepAndBothWrap () {
		SceneManager.LoadScene(1);
		GameObject plank = MovingObjects.GetChild(0).gameObject, vehicle = MovingObjects.GetChild(1).gameObject;
		vehicle.GetComponent<vehicle_Movement>().movingRight = false;
		vehicle.transform.position = new Vector3(0, 0, 1);
		plank.SetActive(true);
		vehicle.SetActive(true);
		Assert.True((vehicle.transform.rotation * Vector3.forward).z < -0.99f);
		Run("wait 1");
		// In 1 s the plank moves 0.2 and the vehicle 1.7.
		Is("(0.2, 0.0, 3.0)", plank.transform.position);
		Is("(-1.7, 0.0, 1.0)", vehicle.transform.position);
		// Placed just short of each edge, both pass it within 0.02 s and reappear at the opposite
		// side, 12 or -12.
		plank.transform.position = new Vector3(11.999f, 0, 3);
		vehicle.transform.position = new Vector3(-11.99f, 0, 1);
		Run("wait 0.02");
		Is("(-12.0, 0.0, 3.0)", plank.transform.position);
		Is("(12.0, 0.0, 1.0)", vehicle.transform.position);
	}

	[Fact]
	public void CameraFollowsAtItsOffsetUpToTheSideLimits () {
		Transform camera = GameObject.Find("Main Camera").transform;
		Run("up");
		Is("(0.0, 8.0, -5.5)", camera.position);
		Player.transform.position = new Vector3(-9, 0, 1);
		Run("wait 1");
		// Player x of -9 and 9 leaves the camera at -5 and 5, its side limits.
		Is("(-5.0, 8.0, -5.5)", camera.position);
		Player.transform.position = new Vector3(9, 0, 1);
		Run("wait 1");
		Is("(5.0, 8.0, -5.5)", camera.position);
	}

	[Fact]
	public void StatusBarTypesOneCharacterPerDelayAndANewTextStopsTheOld () {
		global_StatusBar statusBar = GameObject.Find("Canvas").GetComponent<global_StatusBar>();
		statusBar.PrintTheText("abc", 0.1f);
		Run("wait 0.1");
		Assert.Equal("a", Status);
		Run("wait 0.1");
		Assert.Equal("ab", Status);
		// The second text replaces the first, so after 0.5 s only "xy" shows, with no "c" left
		// over from "abc".
		statusBar.PrintTheText("xy", 0.1f);
		Run("wait 0.5");
		Assert.Equal("xy", Status);
	}
}
