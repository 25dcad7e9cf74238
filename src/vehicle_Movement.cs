using UnityEngine;

public class vehicle_Movement : MonoBehaviour {

	Transform myTransform;
	Vector3 amount;
	Vector3 resPos, endPos, curPos; // respawn position, end position, current position
	float endPosx;
	public bool movingRight = true;
	int directionMultiplier = 1;
	public float speed = 0.1F; // placeholder value
	float mapWidth = 24; //total map width in prefab

	void OnEnable () {
		// This divides the speed on every enable, so re-enabling keeps slowing the vehicle.
		speed /= 3;
		myTransform = this.transform;
		if (!movingRight) {
			directionMultiplier = -1;
			// Vehicles going left are turned to face their travel; position is still changed in
			// world space below.
			myTransform.Rotate (0, 180, 0, Space.World);
		}
		amount = Vector3.right * directionMultiplier * speed;
		endPos = new Vector3 (mapWidth / 2 * directionMultiplier, myTransform.position.y, myTransform.position.z);
		resPos = new Vector3 (-mapWidth / 2 * directionMultiplier, myTransform.position.y, myTransform.position.z);
		endPosx = endPos.x;
	}
	
	void FixedUpdate () {
		Move ();
	}

	void Move() {
		// A fixed amount is added per physics step, so speed is per FixedUpdate, not per second.
		myTransform.position += amount;
		curPos = myTransform.position;
		if ((movingRight && curPos.x >= endPosx) || ((!movingRight) && curPos.x <= endPosx)) {
			transform.position = resPos; //resPos is the incoming position of the vehicle
		}
	}
}
