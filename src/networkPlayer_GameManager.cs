using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Lives on each player object and survives scene loads. It starts the lobby countdown, runs the
/// race countdown, counts finishing places and returns to the menu.
/// </summary>
public class networkPlayer_GameManager : Photon.PunBehaviour {

	public networkPlayer_Movement movScript;
	global_StatusBar statusBar;
	/// <summary>
	/// Counts finishes seen by this client, both from events and from the local finish. Example:
	/// two events arrive (2), then the local finish makes it 3, so third place and 25 points.
	/// </summary>
	int lastFinishedPos = 0;

	GoogleMobileAds.Api.InterstitialAd interstitial;

	public int gameSize = 4;
	public float timer = 5;

	void Awake () {
		// Every raised event bumps the place counter whatever its code, so any other event code
		// sent in the room would skew places.
		PhotonNetwork.OnEventCall += OnEvent;	// To check when someone finishes the game
		statusBar = GameObject.Find("Canvas").GetComponent<global_StatusBar>();
		DontDestroyOnLoad(this.gameObject);
		// Buffered through the server so players who join later still get each player's character
		// choice.
		photonView.RPC("SyncActiveCharacter", PhotonTargets.AllBufferedViaServer, PlayerPrefs.GetString("ActiveCharacter")); // Sends the character name for Syncing
		PhotonNetwork.automaticallySyncScene = true;	// Makes the other clients in the game load the same level as the master client

		interstitial = new GoogleMobileAds.Api.InterstitialAd("YOUR_INTERSTITIAL_AD_UNIT_ID");
		GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}

	void OnDestroy () {
		PhotonNetwork.OnEventCall -= OnEvent;
	}

	// This code synchronizes the characters between clients in the game
	[PunRPC]
	void SyncActiveCharacter (string activeCharacter, PhotonMessageInfo info) {
		// Only the sender's own view activates the child. A child named exactly after the
		// character must exist under this object.
		if (photonView.ownerId == info.sender.ID) {
			transform.FindChild(activeCharacter).gameObject.SetActive(true);
		}
	}

	// This checks the player who joined the game and checks if the gamesize is 4
	// players to start game. If so it sends RPC when everyone joins (RPC method is below.
	public override void OnPhotonPlayerConnected (PhotonPlayer newPlayer) {
		base.OnPhotonPlayerConnected(newPlayer);
		// When there is 4 players in the game then it starts to count down the game; only the master
		// client's own object sends it, so it goes out once
		if (PhotonNetwork.playerList.Length == gameSize && photonView.isMine && PhotonNetwork.isMasterClient) {
			photonView.RPC("AllPlayersConnectedGameStarting",PhotonTargets.All);
		}
	}

	// This method gets called after everyone joins and if the room is still public the auto-join gets
	// shut down
	[PunRPC]
	void AllPlayersConnectedGameStarting () {
		// Hiding and closing the room keeps matchmaking from adding a player while the countdown
		// runs.
		PhotonNetwork.room.visible = false;
		PhotonNetwork.room.open = false;
		statusBar.PrintTheText("All players connected!\nSwitching level in " + (int)timer +" seconds!",0.05f);
		// Only the master loads the level; automaticallySyncScene brings the other clients along.
		if (PhotonNetwork.isMasterClient) {
			Invoke("ChangeLevel", timer);
		}
	}

	void ChangeLevel () {
		PhotonNetwork.LoadLevel(1);
	}

	// In the lobby when a player leaves it sends RPC to cancel the invoke of the ChangeLevel -method
	public override void OnPhotonPlayerDisconnected (PhotonPlayer otherPlayer) {
		base.OnPhotonPlayerDisconnected(otherPlayer);
		// Only in the menu does a leaver reopen the room; during the race it stays closed.
		if (SceneManagerHelper.ActiveSceneName == "Main Menu") {
			photonView.RPC("PlayerDisconnectedWait",PhotonTargets.All);
		}
	}

	// Bieng called and if the master client is true it cancels the invoke and the room gets visible
	// to auto-join
	[PunRPC]
	void PlayerDisconnectedWait () {
		statusBar.PrintTheText("A player has disconnected.\nWaiting for another one.", 0.05f);
		if (PhotonNetwork.isMasterClient) {
			// Only the master scheduled ChangeLevel, so only it has an invoke to cancel.
			CancelInvoke("ChangeLevel");
		}
		PhotonNetwork.room.visible = true;
		PhotonNetwork.room.open = true;
	}

	// When the race scene is loaded it resets the position, and the master client invokes the SendRPC method.
	// Back in the main menu it destroys this component
	void OnLevelWasLoaded (int level) {
		// Build index 1 is the race scene and 0 is the menu.
		if (level == 1) {
			this.transform.position = Vector3.zero;
		}
		statusBar.PrintTheText("Waiting on other players..", 0.05f);
		if (PhotonNetwork.isMasterClient) {
			// The 5 second delay gives the other clients time to finish loading before the
			// countdown is sent to all.
			Invoke("SendRPC", 5);
		}
		if (level == 0) {
			// This removes only the component, not the persistent game object.
			Destroy (this);
		}
	}

	void SendRPC () {
		photonView.RPC("LastGameTimer",PhotonTargets.All, null);
	}

	[PunRPC]
	IEnumerator LastGameTimer () {
		statusBar.PrintTheText("Race starts in 5 seconds!", 0.02f);
		yield return new WaitForSeconds(1);
		statusBar.PrintTheText("4", 0.05f);
		// The first two children of Moving Objects are enabled here, so their OnEnable setup runs
		// during the countdown.
		GameObject.Find("Moving Objects").transform.GetChild(0).gameObject.SetActive(true);
		GameObject.Find("Moving Objects").transform.GetChild(1).gameObject.SetActive(true);
		yield return new WaitForSeconds(1);
		statusBar.PrintTheText("3", 0.05f);
		yield return new WaitForSeconds(1);
		statusBar.PrintTheText("2", 0.05f);
		yield return new WaitForSeconds(1);
		statusBar.PrintTheText("1", 0.05f);
		yield return new WaitForSeconds(1);
		this.transform.position = Vector3.zero;
		// Clearing moving unlocks input, which stays locked from race load until GO.
		movScript.moving = false;
		statusBar.PrintTheText("GO!!!", 0.002f);
	}

	// What happens when you reach the finish line
	public void FinishedTheRace () {
		if (!photonView.isMine) {
			return;
		}
		PhotonNetwork.RaiseEvent(1, null, true, RaiseEventOptions.Default);
		lastFinishedPos++;
		// Places beyond 4 show no message and award no points.
		if (lastFinishedPos == 1) {
			statusBar.PrintTheText("Congratz! You finished first!\nYou receive 100 points!", 0.05f);
			PlayerPrefs.SetInt("Points", PlayerPrefs.GetInt("Points") + 100);
		}
		else if (lastFinishedPos == 2) {
			statusBar.PrintTheText("Not bad! You finished second!\nYou receive 50 points!", 0.05f);
			PlayerPrefs.SetInt("Points", PlayerPrefs.GetInt("Points") + 50);
		}
		else if (lastFinishedPos == 3) {
			statusBar.PrintTheText("You finished third!\nYou receive 25 points!", 0.05f);
			PlayerPrefs.SetInt("Points", PlayerPrefs.GetInt("Points") + 25);
		}
		else if (lastFinishedPos == 4) {
			statusBar.PrintTheText("Damn, you finished last!\nYou receive 10 points!", 0.05f);
			PlayerPrefs.SetInt("Points", PlayerPrefs.GetInt("Points") + 10);
		}
		// The result stays on screen for 5 seconds before leaving the room.
		Invoke("ChangeScene", 5);
	}

	// OnEvent code gets called when another player raises an event, and counts the place when you finish
	void OnEvent(byte eventcode, object content, int senderid) 
	{
		lastFinishedPos++;
		statusBar.PrintTheText("Someone finished the race!!!", 0.05f);
	}

	// Changes the scene after finishing the race: leaves the room, removes the menu canvas and camera,
	// unloads the race scene and loads the main menu
	void ChangeScene () {
		// Shows the ad when the game is done
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		}
		PhotonNetwork.LeaveRoom();
		Destroy(GameObject.Find("Canvas"));
		Destroy(GameObject.Find("Main Camera"));
		// The race scene is unloaded before the menu loads.
		SceneManager.UnloadScene(1);
		SceneManager.LoadScene(0);
	}

	public override void OnDisconnectedFromPhoton () {
		base.OnDisconnectedFromPhoton();
	}
}
