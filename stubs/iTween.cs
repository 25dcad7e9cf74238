// Stand-in for the iTween animation library, which no registry serves: moves along straight
// segments over time, run by the engine stand-in's frame loop. Every ease type moves linearly here.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour {
	static readonly List<iTween> running = new List<iTween>();
	Vector3[] path;
	bool isLocal;
	float time, elapsed;
	string oncomplete;
	GameObject oncompletetarget;

	public static Hashtable Hash (params object[] args) {
		Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	// Along "path" (world points), or to "position" (local with "isLocal"); a new move on an
	// object replaces the one running on it.
	public static void MoveTo (GameObject target, Hashtable args) {
		Stop(target);
		iTween tween = target.AddComponent<iTween>();
		tween.isLocal = args["isLocal"] is bool local && local;
		Vector3 from = tween.isLocal ? target.transform.localPosition : target.transform.position;
		tween.path = args["path"] as Vector3[] ?? new[] { from, (Vector3)args["position"] };
		tween.time = Convert.ToSingle(args["time"]);
		tween.oncomplete = args["oncomplete"] as string;
		tween.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
		running.Add(tween);
	}

	public static void LookTo (GameObject target, Vector3 looktarget, float time) {
		target.transform.rotation = Quaternion.LookRotation(looktarget - target.transform.position);
	}

	public static void Stop () {
		foreach (iTween tween in running.ToArray()) End(tween);
	}

	public static void Stop (GameObject target) {
		foreach (iTween tween in running.FindAll(t => t.gameObject == target)) End(tween);
	}

	static void End (iTween tween) {
		running.Remove(tween);
		Destroy(tween);
	}

	void Update () {
		elapsed += Time.deltaTime;
		bool done = elapsed >= time - 1e-4f;
		float along = (done ? 1 : elapsed / time) * (path.Length - 1);
		int i = Math.Min((int)along, path.Length - 2);
		Vector3 point = path[i] + (path[i + 1] - path[i]) * (along - i);
		if (isLocal) transform.localPosition = point;
		else transform.position = point;
		if (!done) return;
		End(this);
		if (oncomplete != null) oncompletetarget.SendMessage(oncomplete);
	}
}
