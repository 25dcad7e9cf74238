/*
 * Drives the locally owned player across a grid of one-unit hops. Keyboard or swipe input calls
 * Move, which checks the way ahead and starts an arcing iTween hop. StepEnd then unlocks input and
 * calls GroundCheck, which classifies the tile underneath: grass saves the respawn point, water
 * kills, a plank is ridden, and the finish line reports to networkPlayer_GameManager. Remote
 * copies exit early from input and death logic. The moving flag is the input lock, and only the
 * game manager's countdown first clears it.
 */
using UnityEngine;

public class networkPlayer_Movement : Photon.PunBehaviour {

	Transform myTransform;
	RaycastHit hit, hitLR, hitFront;
	public LayerMask layerMask;
	Vector3 grassLastPos;
	
	bool onPlank;
	Transform plankTransform;
	public LayerMask layerMaskLR;
	Vector3 plankOffset;

	Vector3 fp;
	Vector2 lp;

	public GameObject boom;
	ParticleSystem pSystem;

	/// <summary>
	/// Starts true so input stays locked after spawn. It is set true again during each hop, on
	/// loading level 1 and on reaching the finish.
	/// </summary>
	public bool moving = true;
	public float stepTime = 0.2f;
	public string moveTo_EaseType = "linear";
	
	bool isMine = true;
	/// <summary>
	/// A player riding a plank dies once x leaves -11..11 with the default value.
	/// </summary>
	public float mapWidthDiv2 = 11; //total map width is 22
	float dragDistance;

	void Awake () {
		// Swipe threshold is 5% of screen height; for example, 1920 px tall gives 96 px.
		dragDistance = Screen.height * 0.05f;
		if (photonView.isMine) {
			// Only set for the owner; remote copies never reach the code that reads it, since
			// isMine is false for them.
			myTransform = this.transform;
		}
		if (!photonView.isMine) {
			isMine = false;
		}
		pSystem = boom.GetComponentInChildren<ParticleSystem>();
	}

	// for checking if you die or not
	void FixedUpdate () {
		LeftAndRightCheck();
	}

	void Update () {
		if (!isMine) {
			return;
		}

		if (!moving && Input.GetKeyDown (KeyCode.UpArrow)) {
			Move (Vector3.forward);
		}

		// Input is ignored mid-hop, until the countdown ends and after the finish.
		if (!moving) {
			// The break below means only the first touch is read each frame. A touch moving no
			// more than dragDistance on both axes counts as a tap and hops forward. For example,
			// from (100,100) to (300,150): 200 > 50 on x, and x grew, so the hop goes right.
			foreach (Touch touch in Input.touches) {
				if (touch.phase == TouchPhase.Began) {
					fp = touch.position;
					lp = touch.position;
				}
				if (touch.phase == TouchPhase.Ended) {
					lp = touch.position;
					float xDifference = Mathf.Abs(lp.x - fp.x);
					float yDifference = Mathf.Abs(lp.y - fp.y);
					if (xDifference > dragDistance || yDifference > dragDistance) {
						if (xDifference > yDifference) {
							if (lp.x > fp.x) {
								Move (Vector3.right);
							} else {
								Move (Vector3.left);
							}

						} else {
							if (lp.y > fp.y) {
								Move (Vector3.forward);
							} else {
								Move (Vector3.back);
							}
						}

					} else {
						Move(Vector3.forward);
					}
				}
				break;
			}
		}

		if (onPlank) {
			// Keeps the offset captured in GroundCheck, so the player rides along with the plank.
			myTransform.position = plankTransform.position + plankOffset;

			if (myTransform.position.x < -mapWidthDiv2 || myTransform.position.x > mapWidthDiv2) {
				onPlank = false;
				Die();
			}
		}
	}

	// Code for Moving with iTween
	public void Move(Vector3 direction) {
		if (!isMine) {
			return;
		}

		boom.SetActive(false);

		// Checks obstacle in front
		if (Physics.Raycast (transform.position + Vector3.up*0.5f, direction, out hitFront, 0.5f, layerMaskLR)) {
			// A blocker on layerMaskLR within half a unit ahead kills. Otherwise the hop starts
			// only if nothing on any layer lies within one unit.
			Die ();
		}
		else if (!Physics.Raycast (transform.position + Vector3.up*0.25f, direction, 1)) {
			onPlank = false;
			moving = true;
			
			iTween.LookTo(this.gameObject, transform.position + direction, stepTime);
			// The path arcs through a point half a step ahead and one unit up. StepEnd runs when
			// the hop completes.
			iTween.MoveTo(this.gameObject, iTween.Hash("easetype", moveTo_EaseType, "time", stepTime, "movetopath", false,
			      "oncomplete", "StepEnd", "path", new Vector3[] {transform.position,
				transform.position + direction*0.5f + Vector3.up,
				transform.position + direction }));
		}
	}
	
	void StepEnd () {
		if (!isMine) {
			return;
		}

		moving = false;
		GroundCheck ();
		
	}

	void OnLevelWasLoaded (int level) {
		if (level == 1) {
			iTween.Stop();// clear all iTween actions
			this.transform.position = Vector3.zero;
			moving = true;
		}
	}

	void GroundCheck () {
		if (Physics.Raycast (transform.position + Vector3.up*0.5f, Vector3.down, out hit, 1f, layerMask)) {
			if (hit.collider.CompareTag ("Grass")) {
				grassLastPos = transform.position;
			}
			else if (hit.collider.CompareTag ("Water")) {
				Die ();
			}
			else if (hit.collider.CompareTag ("Plank")) {
				plankTransform = hit.transform;
				plankOffset = transform.position - plankTransform.position;
				onPlank = true;
			} else if (hit.collider.CompareTag("Finish")) {
				// Locks input for good once the race is finished.
				moving = true;
				this.gameObject.GetComponent<networkPlayer_GameManager>().FinishedTheRace();
			}
		}
		
		LeftAndRightCheck ();
	}

	void LeftAndRightCheck () {
		if (!isMine) {
			return;
		}

		if (Physics.Raycast (transform.position + Vector3.up*0.5f, Vector3.left, out hitLR, 0.5f, layerMaskLR)) {
			Die();
		}
		
		else if (Physics.Raycast (transform.position + Vector3.up*0.5f, Vector3.right, out hitLR, 0.5f, layerMaskLR)) {
			Die ();
		}
	}

	void Die () {
		if (!isMine) {
			return;
		}

		// Placed relative to the respawn point, because the player is moved back to grassLastPos
		// below.
		boom.transform.localPosition = myTransform.position - grassLastPos;
		boom.SetActive(true);
		Handheld.Vibrate();
		// A death ends the hop and the plank ride, so neither moves the player from where it respawns.
		iTween.Stop(this.gameObject);
		moving = false;
		onPlank = false;
		myTransform.position = grassLastPos;
	}
}
