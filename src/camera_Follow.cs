/*
 * Moves this camera, which persists across scene loads, each frame toward a point 8 units above
 * and 6.5 units behind the target, covering at most smoothTime units per second.
 */
using UnityEngine;

public class camera_Follow : MonoBehaviour 
{

	public Transform target;
    private Vector3 curPos;
    private Vector3 tarPos;
    public float smoothTime;
    public float xDistanceMax = 5f;

	void Awake () 
    {
        DontDestroyOnLoad(this.gameObject);
	}

    void Update()
    {
        curPos = transform.position;
        tarPos = target.position;

        // Target x is clamped to ±xDistanceMax; with the default of 5, a target at x 7 gives a
        // camera goal x of 5.
        if (tarPos.x <= -xDistanceMax)
        {
            transform.position = Vector3.MoveTowards(curPos, new Vector3(-xDistanceMax, tarPos.y + 8, tarPos.z - 6.5f), smoothTime * Time.deltaTime);
        }
        else if (tarPos.x >= xDistanceMax)
        {
            transform.position = Vector3.MoveTowards(curPos, new Vector3(xDistanceMax, tarPos.y + 8, tarPos.z - 6.5f), smoothTime * Time.deltaTime);
        }
        else
        {
            transform.position = Vector3.MoveTowards(curPos, new Vector3(tarPos.x, tarPos.y + 8, tarPos.z - 6.5f), smoothTime * Time.deltaTime);
        }
    }
}
