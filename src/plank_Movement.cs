using UnityEngine;

public class plank_Movement : MonoBehaviour {

	Transform myTransform;
	Vector3 amount;
	Vector3 resPos, endPos, curPos; // respawn position, end position, current position
	float endPosx;
	public bool movingRight = true;
	int directionMultiplier = 1;
	public float speed = 0.1F; // placeholder value
	float mapWidth = 24; //total map width in prefab

	/// <summary>
	/// Raises the enable event.
	/// Used to assign variables after prefab is spawned
	/// </summary>
	void OnEnable () {
		// This runs on every enable, so re-enabling keeps halving the speed: 0.1, then 0.05, then
		// 0.025.
		speed /= 2;
		myTransform = this.transform;
		if (!movingRight) {
			directionMultiplier = -1;
		}
		amount = Vector3.right * directionMultiplier * speed; //have to be calculated also after prefab has spawned
		// The plank runs to ±12 (half of 24) and reappears at the opposite edge in the same lane.
		endPos = new Vector3 (mapWidth / 2 * directionMultiplier, myTransform.position.y, myTransform.position.z);
		resPos = new Vector3 (-mapWidth / 2 * directionMultiplier, myTransform.position.y, myTransform.position.z);
		endPosx = endPos.x;
	}

	// Update is called once per frame
	void Update () {
		Move (Time.deltaTime);
	}

	void Move(float time) {
		// Movement is scaled by deltaTime, so speed is per second regardless of frame rate.
		myTransform.Translate (amount * time);
		curPos = myTransform.position;
		if ((movingRight && curPos.x >= endPosx) || ((!movingRight) && curPos.x <= endPosx)) {
			transform.position = resPos; //resPos is the incoming position of the plank
		}
	}
}
