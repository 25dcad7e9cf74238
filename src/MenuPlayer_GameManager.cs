using UnityEngine;

/// <summary>
/// Lives on the menu player. It connects to Photon, joins or creates a room for the join pad and
/// shows the stored character.
/// </summary>
public class MenuPlayer_GameManager : Photon.PunBehaviour {

	// The character stored when PlayerPrefs holds none; a child of this object has its name.
	public string defaultCharacter;

	void Start () {
		PhotonNetwork.ConnectUsingSettings("1.0");
		if (!PlayerPrefs.HasKey("ActiveCharacter")) {
			PlayerPrefs.SetString("ActiveCharacter", defaultCharacter);
		}
		transform.FindChild(PlayerPrefs.GetString("ActiveCharacter")).gameObject.SetActive(true);
	}

	// Called when the player lands on the join pad; the room must be joined before the lift tops out
	public void JoinRandomRoom () {
		PhotonNetwork.JoinRandomRoom();
	}

	// No open room was found, so this client creates one and becomes its master client
	public override void OnPhotonRandomJoinFailed (object[] codeAndMsg) {
		base.OnPhotonRandomJoinFailed(codeAndMsg);
		PhotonNetwork.CreateRoom(null);
	}
}
