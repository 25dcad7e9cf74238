/*
 * Drives a menu avatar that hops one unit per swipe, tap or arrow key, and treats named button
 * objects it lands on as lifts and selectors. Each hop is an iTween path tween whose completion
 * calls StepEnd, which clears moving and probes the ground. Depending on the button name and the
 * floor value, the avatar is parented to the button and the button is tweened; that tween's
 * callback updates floor, unparents the avatar and steps it off. CheckGround fills the shared hit
 * field, and JoinLiftComplete later reuses it to tween the same button back down. A successful
 * join ends by spawning a Photon network player in the avatar's place.
 */
using UnityEngine;

public class MenuPlayer_Movement : MonoBehaviour
{
    /// <summary>
    /// Starts true, so touch input is ignored until the first completed hop's StepEnd clears it;
    /// the arrow keys do not check it.
    /// </summary>
    public bool moving = true;
    public float stepTime = 0.2f;
    public string moveTo_EaseType = "linear";
    /// <summary>
    /// Set to 0, 1 or 2 by the lift callbacks; CheckGround picks a button action from the button
    /// name together with this value.
    /// </summary>
    public int floor;
    /// <summary>
    /// True while the avatar rides a button tween; touch input is blocked while this or moving is
    /// set.
    /// </summary>
    public bool lifting;
    public LayerMask layerMask;
    /// <summary>
    /// Kept between calls: JoinLiftComplete reuses the button found by CheckGround's downward
    /// raycast.
    /// </summary>
    private RaycastHit hit;
    private MenuPlayer_GameManager mGameManager;

    public GameObject mainCamera;
    public GameObject[] selectButtons;
    public GameObject boom;

    // SWIPE DETECTION STUFF
    private Vector3 fp; // first touch position
    private Vector2 lp; // last touch position
    /// <summary>
    /// Read once in Awake, so a later screen size change keeps the old threshold.
    /// Example: a 1080-pixel-high screen gives 54 pixels.
    /// </summary>
    private float dragDistance; //dragDistance is 5% height of the screen

    void Awake()
    {
        dragDistance = Screen.height * 0.05f;
        mGameManager = GetComponent<MenuPlayer_GameManager>();
    }

    // MOVEMENT ASSIGNMENTS
    void Update()
    {
        /* DEBUG MOVEMENT */
        if (Input.GetKeyDown(KeyCode.UpArrow)) // UP
        {
            Move(Vector3.forward);
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow)) // LEFT
        {
            Move(Vector3.left);
        }

        if (!moving && !lifting) // if not already moving
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began) // when user first touches the screen
                {
                    fp = touch.position;
                    lp = touch.position;
                }

                if (touch.phase == TouchPhase.Ended) // when user lifts finger off the screen
                {
                    lp = touch.position;
                    // Example with dragDistance 54: a swipe with dx 100 and dy 30 passes the
                    // threshold and x wins, so the sign of the x change picks right or left; equal
                    // differences fall to the vertical branch.
                    float xDifference = Mathf.Abs(lp.x - fp.x);
                    float yDifference = Mathf.Abs(lp.y - fp.y);

                    if (xDifference > dragDistance || yDifference > dragDistance) //if it's a drag
                    {
                        if (xDifference > yDifference)// If the horizontal swipe if longer than the vertical swipe
                        {
                            if (lp.x > fp.x)//If the movement was to the right)
                            {   //Right swipe
                                Move(Vector3.right);
                            }
                            else
                            {   //Left swipe
                                Move(Vector3.left);
                            }
                        }
                        else 
                        {   //the vertical swipe is longer than the horizontal swipe
                            if (lp.y > fp.y)//If the movement was up)
                            {   //Up swipe
                                Move(Vector3.forward);
                            }
                            else
                            {   //Down swipe
                                Move(Vector3.back);
                            }
                        }
                    }
                    else
                    {   //It's a tap as the drag distance is less than 5% of the screen height
                        Move(Vector3.forward);
                    }
                }
                // The loop also stops after a first touch in any other phase, such as Moved,
                // without looking at later touches.
                break; // only the first touch is handled
            }
        }
    }

    public void Move(Vector3 direction)
    {
        // Probes one unit ahead from a quarter unit above the pivot against every layer; if
        // anything is hit, the call does nothing and moving keeps its value.
        if (!Physics.Raycast(transform.position + Vector3.up * 0.25f, direction, 1.0f))
        {
            moving = true;
            iTween.LookTo(this.gameObject, transform.position + direction, stepTime);
            // Hops along a three-point path: the start, a point half a step ahead and one unit up,
            // then one full unit ahead; StepEnd is invoked on this object when it ends.
            iTween.MoveTo(this.gameObject, 
                iTween.Hash(
	                "easetype", moveTo_EaseType,
					"time", stepTime,
                    "movetopath", false,
	                "oncomplete", "StepEnd",
                    "path", new Vector3[] 
                    {
                        transform.position,
                        transform.position + direction * 0.5f + Vector3.up * 1.0f,
                         transform.position + direction,
                    }
                )
            );
        }	
    }

    void StepEnd()
    {
        moving = false;
        CheckGround();
    }

    void CheckGround()
    {
        // Casts down one unit from half a unit above, limited to layerMask, to find the button
        // under the avatar; if nothing is hit, no action is taken.
        if (Physics.Raycast(transform.position + Vector3.up * 0.5f, Vector3.down, out hit, 1.0f, layerMask))
        {
            // JOIN BUTTON
            if (hit.collider.name == "btn_Join" && floor == 0)
            {
                // Matchmaking starts before the lift, so the room state can be checked when the
                // three-second tween ends.
                mGameManager.JoinRandomRoom();
                // Parenting makes the avatar ride along as the button moves to its local target
                // position.
                transform.parent = hit.transform;
                lifting = true;
                iTween.MoveTo(hit.collider.gameObject, iTween.Hash(
                    "position", new Vector3(1.5f, 1.0f, 0.5f),
                    "isLocal", true,
                    "time", 3f,
                    "easeType", "easeInOutBounce",
                    "oncomplete", "JoinLiftComplete",
                    "oncompletetarget", this.gameObject
                    )
                );
            }
            else if (hit.collider.name == "btn_Chars" && floor == 0)
            {
                transform.parent = hit.transform;
                lifting = true;
                iTween.MoveTo(hit.collider.gameObject, iTween.Hash(
                    "position", new Vector3(0.5f, 2.0f, -1.5f),
                    "isLocal", true,
                    "time", 3f,
                    "easeType", "easeInOutBounce",
                    "oncomplete", "CharsLiftComplete",
                    "oncompletetarget", this.gameObject
                    )
                );
            }
            else if (hit.collider.name == "btn_Chars" && floor == 2)
            {
                // From floor 2 the same button lowers to local height 0, and CharsLowerComplete
                // returns the avatar to floor 0.
                transform.parent = hit.transform;
                lifting = true;
                iTween.MoveTo(hit.collider.gameObject, iTween.Hash(
                    "position", new Vector3(0.5f, 0f, -1.5f),
                    "isLocal", true,
                    "time", 3f,
                    "easeType", "easeInOutBounce",
                    "oncomplete", "CharsLowerComplete",
                    "oncompletetarget", this.gameObject
                    )
                );
            }
            else if (hit.collider.name == "btn_Select" && floor == 2)
            {
                // Shows child 1 on every select button, then hides it on the button stood on.
                for (int i = 0; i < selectButtons.Length; i++)
                {
                    selectButtons[i].transform.GetChild(1).gameObject.SetActive(true);
                }
                hit.transform.GetChild(1).gameObject.SetActive(false);
                
                // A second cast to the left at 0.75 height overwrites hit with the object beside
                // the button; the stored character child is hidden, that object's name becomes
                // ActiveCharacter, and the avatar child with that name is shown.
                if (Physics.Raycast(transform.position + Vector3.up * 0.75f, Vector3.left, out hit, 1.0f, layerMask))
                {
                    transform.FindChild(PlayerPrefs.GetString("ActiveCharacter")).gameObject.SetActive(false);
                    PlayerPrefs.SetString("ActiveCharacter", hit.collider.name);
                    transform.FindChild(PlayerPrefs.GetString("ActiveCharacter")).gameObject.SetActive(true);

                    boom.transform.position = this.transform.position;
                    boom.GetComponent<ParticleSystem>().Play();                    
                }
            }
        }
    }

    void JoinLiftComplete()
    {
        // If a room was joined during the lift, the avatar steps one unit forward off the button
        // and MyLastStep finishes; otherwise the button is lowered back to local height 0.
        if (PhotonNetwork.inRoom)
        {
            lifting = false;
            floor = 1;
            transform.parent = null;
            moving = true;
            iTween.MoveTo(this.gameObject,
                 iTween.Hash(
                     "easetype", moveTo_EaseType,
                     "time", stepTime,
                     "movetopath", false,
                     "oncomplete", "MyLastStep",
                     "path", new Vector3[]
                    {
                        transform.position,
                        transform.position + Vector3.forward * 0.5f + Vector3.up * 1.0f,
                         transform.position + Vector3.forward,
                    }
                )
            );
        }
        else
        {
            iTween.MoveTo(hit.collider.gameObject, iTween.Hash(
                    "position", new Vector3(1.5f, 0f, 0.5f),
                    "isLocal", true,
                    "time", 3f,
                    "easeType", "easeInOutBounce",
                    "oncomplete", "JoinLiftCompleteFailed",
                    "oncompletetarget", this.gameObject
                    )
                );
        }
    }

    void JoinLiftCompleteFailed()
    {
        // Steps back one unit off the lowered button and resets to floor 0.
        Move(Vector3.back);
        lifting = false;
        floor = 0;
        transform.parent = null;
    }

    void MyLastStep()
    {
        // Stops every running iTween so none keep driving the avatar before it is destroyed.
        iTween.Stop();
        GameObject netPlayer = PhotonNetwork.Instantiate("Network Player", this.transform.position, this.transform.rotation, 0);
        // The camera switches to the spawned network player, which replaces this avatar at the
        // same position and rotation.
        mainCamera.GetComponent<camera_Follow>().target = netPlayer.transform;
        DestroyObject(this.gameObject);
    }

    void CharsLiftComplete()
    {
        floor = 2;
        transform.parent = null;
        lifting = false;
        // Steps off the raised button toward the left.
        Move(Vector3.left);
    }

    void CharsLowerComplete()
    {
        floor = 0;
        transform.parent = null;
        lifting = false;
        // Steps off to the right, the reverse of the left step taken on the way up.
        Move(Vector3.right);
    }
}
