// The engine's part, played in a console: builds the scenes and the Network Player prefab in code
// (boxes with colliders stand for the art), turns typed commands into input and other players, and
// prints the game's state after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host {
	public const int Buttons = 8, Ground = 9, Vehicles = 10;
	public static readonly string[] Characters = { "Frog", "Chicken" };
	const string Commands = "commands: up | left | swipe DX DY | tap | wait S | join | leave | finish | offline";

	public static void Main () {
		Start();
		Console.WriteLine(State());
		for (string line; (line = Console.ReadLine()) != null;) {
			if (!Do(line)) Console.WriteLine(Commands);
			Console.WriteLine(State());
		}
	}

	/// <summary>A fresh world: no objects, prefs or rooms; the scenes registered and the menu loaded.</summary>
	public static void Start () {
		PlayerLoop.Reset();
		PhotonServer.Reset();
		PlayerPrefs.DeleteAll();
		SceneManager.Register("Main Menu", BuildMenu);
		SceneManager.Register("Race", BuildRace);
		PhotonNetwork.PrefabPool = new NetworkPlayerPool();
		SceneManager.LoadScene(0);
	}

	/// <summary>Runs one command; false when it is not one.</summary>
	public static bool Do (string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		PhotonPlayer latest = PhotonNetwork.playerList.LastOrDefault(p => p != PhotonNetwork.player);
		float[] n = new float[2];
		bool numbers = words.Length <= 3 && words.Skip(1).Select((w, i) => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out n[i])).All(ok => ok);
		switch (numbers ? words.FirstOrDefault() + "/" + (words.Length - 1) : "") {
			case "up/0": Press(KeyCode.UpArrow); break;
			case "left/0": Press(KeyCode.LeftArrow); break;
			case "swipe/2": Swipe(n[0], n[1]); break;
			case "tap/0": Swipe(0, 0); break;
			case "wait/1": PlayerLoop.Run(n[0]); break;
			case "join/0": PhotonServer.Join(); break;
			case "leave/0": if (latest != null) PhotonServer.Leave(latest); break;
			case "finish/0": if (latest != null) PhotonServer.RaiseEvent(latest, 1, null); break;
			case "offline/0": PhotonServer.online = false; break;
			default: return false;
		}
		return true;
	}

	static void Press (KeyCode key) {
		Input.Press(key);
		PlayerLoop.Run(0.52f);
	}

	// A touch that begins at the screen's centre, one frame, and ends dx, dy pixels away the next.
	static void Swipe (float dx, float dy) {
		Vector2 centre = new Vector2(Screen.width / 2, Screen.height / 2);
		Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = centre } };
		PlayerLoop.Run(0.02f);
		Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(centre.x + dx, centre.y + dy) } };
		PlayerLoop.Run(0.52f);
	}

	public static string State () {
		GameObject camera = GameObject.Find("Main Camera");
		Room room = PhotonNetwork.room;
		return string.Join(" | ", SceneManager.GetActiveScene().name,
			"player " + camera.GetComponent<camera_Follow>().target.position,
			"camera " + camera.transform.position,
			"status \"" + GameObject.Find("Canvas").GetComponent<global_StatusBar>().txt.text?.Replace("\n", " ") + "\"",
			"Points " + PlayerPrefs.GetInt("Points"),
			"ActiveCharacter " + PlayerPrefs.GetString("ActiveCharacter"),
			"players " + PhotonNetwork.playerList.Length + (room == null ? ", no room" : room.open ? ", room open" : ", room closed"));
	}

	// A box collider whose top is at top above the object's position.
	static GameObject Box (string name, Vector3 position, float top, float width, int layer, string tag = "Untagged", Transform parent = null) {
		GameObject box = new GameObject(name) { layer = layer, tag = tag };
		box.transform.position = position;
		BoxCollider collider = box.AddComponent<BoxCollider>();
		collider.center = new Vector3(0, top - 0.5f, 0);
		collider.size = new Vector3(width, 1, 1);
		box.transform.parent = parent;
		return box;
	}

	static GameObject Child (GameObject parent, string name, bool active = true) {
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = Vector3.zero;
		child.SetActive(active);
		return child;
	}

	static void Models (GameObject player) {
		foreach (string character in Characters) Child(player, character, false);
	}

	// The player starts at the origin; the rock stands to the right of (0, 0, 1), the join pad is at
	// (0, 0, 2), the character pad at (-1, 0, 0) and the select pads on floor 2 at (-3, 2, z).
	static void BuildMenu () {
		GameObject camera = new GameObject("Main Camera");
		camera.transform.position = new Vector3(0, 8, -6.5f);
		camera_Follow follow = camera.AddComponent<camera_Follow>();
		follow.smoothTime = 20;
		global_StatusBar statusBar = new GameObject("Canvas").AddComponent<global_StatusBar>();
		statusBar.txt = statusBar.gameObject.AddComponent<Text>();
		statusBar.audioSource = statusBar.gameObject.AddComponent<AudioSource>();
		statusBar.keyPress = new AudioClip();

		GameObject player = new GameObject("Menu Player");
		follow.target = player.transform;
		MenuPlayer_Movement movement = player.AddComponent<MenuPlayer_Movement>();
		player.AddComponent<MenuPlayer_GameManager>().defaultCharacter = Characters[1];
		Models(player);
		movement.boom = Child(player, "boom");
		movement.boom.AddComponent<ParticleSystem>();
		movement.mainCamera = camera;
		movement.layerMask = 1 << Buttons;

		Box("Rock", new Vector3(1, 0, 1), 1, 1, 0);
		Transform lifts = new GameObject("Lifts").transform;
		lifts.position = new Vector3(-1.5f, 0, 1.5f);
		Box("btn_Join", new Vector3(0, 0, 2), 0, 1, Buttons, parent: lifts);
		Box("btn_Chars", new Vector3(-1, 0, 0), 0, 1, Buttons, parent: lifts);
		movement.selectButtons = new GameObject[Characters.Length];
		for (int z = 0; z < Characters.Length; z++) {
			GameObject pad = movement.selectButtons[z] = Box("btn_Select", new Vector3(-3, 2, z), 0, 1, Buttons);
			Child(pad, "frame");
			Child(pad, "arrow");
			Box(Characters[z], new Vector3(-4, 2, z), 1, 1, Buttons);
		}
	}

	// Rows forward from the start; the vehicle crosses the road at z 1 and the plank the water at z 3.
	static void BuildRace () {
		string[] rows = { "Grass", "Road", "Grass", "Water", "Finish" };
		for (int z = 0; z < rows.Length; z++) Box(rows[z], new Vector3(0, 0, z), 0, 22, Ground, rows[z]);
		Transform moving = new GameObject("Moving Objects").transform;
		GameObject plank = Box("Plank", new Vector3(0, 0, 3), 0.1f, 4, Ground, "Plank", moving);
		plank.SetActive(false);
		plank.AddComponent<plank_Movement>().speed = 0.4f;
		GameObject vehicle = Box("Vehicle", new Vector3(-11, 0, 1), 1, 1, Vehicles, parent: moving);
		vehicle.SetActive(false);
		vehicle.AddComponent<vehicle_Movement>();
	}

	class NetworkPlayerPool : IPunPrefabPool {
		public GameObject Instantiate (string prefabId, Vector3 position, Quaternion rotation) {
			GameObject player = new GameObject(prefabId);
			player.SetActive(false);
			player.transform.position = position;
			player.transform.rotation = rotation;
			player.AddComponent<PhotonView>();
			networkPlayer_Movement movement = player.AddComponent<networkPlayer_Movement>();
			movement.boom = Child(player, "boom");
			movement.boom.AddComponent<ParticleSystem>();
			movement.layerMask = 1 << Ground;
			movement.layerMaskLR = 1 << Vehicles;
			player.AddComponent<networkPlayer_GameManager>().movScript = movement;
			Models(player);
			return player;
		}

		public void Destroy (GameObject gameObject) { UnityEngine.Object.Destroy(gameObject); }
	}
}
