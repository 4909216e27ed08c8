// Replacement for the iTween tweening library, which no registry serves: only the two MoveTo calls
// the book makes. The object is moved there over the frames, then onComplete is sent with its
// value to onCompleteTarget (by default the moved object). A new MoveTo replaces a running one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	Vector3 from;
	Vector3 to;
	float time;
	float done;
	string onComplete;
	object onCompleteParams;
	GameObject onCompleteTarget;

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		Hashtable args = new Hashtable();
		args.Add("position", position);
		args.Add("time", time);
		MoveTo(target, args);
	}

	// Keys: position, time or speed, onComplete, oncompleteparams, onCompleteTarget, in any case.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.enabled = true;
		tween.from = target.transform.position;
		tween.to = (Vector3)args["position"];
		tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : (tween.to - tween.from).magnitude / Convert.ToSingle(args["speed"]);
		tween.done = 0;
		tween.onComplete = args["oncomplete"] as string;
		tween.onCompleteParams = args["oncompleteparams"];
		tween.onCompleteTarget = args["oncompletetarget"] as GameObject ?? target;
	}

	void Update()
	{
		float last = done;
		done = Math.Min(done + Time.deltaTime / time, 1f);
		transform.position += (to - from) * (done - last);
		if(done == 1f)
		{
			enabled = false;
			if(onComplete != null)
			{
				onCompleteTarget.SendMessage(onComplete, onCompleteParams);
			}
		}
	}
}
