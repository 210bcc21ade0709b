// Stand-in for the iTween asset: a component added to the target runs the tween over its time (unscaled where
// "ignoretimescale"), ends exactly on the target value (a punch returns to the start), then sends "oncomplete"
// with "oncompleteparams" to "oncompletetarget" (default: the target) and removes itself.
// A new tween of the same kind on a target ends the running one at its end value.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private string kind;
	private Vector3 from, to;
	private float time, elapsed;
	private bool ignoreTimeScale;
	private string onComplete;
	private GameObject onCompleteTarget;
	private object onCompleteParams;

	public static void PunchScale(GameObject target, Vector3 amount, float time)
	{
		launch(target, "punchscale", time, false).to = amount;
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		iTween tween = launch(target, "scale", number(args, "time", 1f), args["ignoretimescale"] as bool? == true);
		tween.to = new Vector3(number(args, "x", tween.from.x), number(args, "y", tween.from.y), number(args, "z", tween.from.z));
		tween.onComplete = args["oncomplete"] as string;
		tween.onCompleteTarget = args["oncompletetarget"] as GameObject ?? target;
		tween.onCompleteParams = args["oncompleteparams"];
	}

	public static void RotateTo(GameObject target, Vector3 rotation, float time)
	{
		// The shorter way round on each axis.
		iTween tween = launch(target, "rotate", time, false);
		Vector3 from = tween.from;
		tween.to = from + new Vector3(shortest(rotation.x - from.x), shortest(rotation.y - from.y), shortest(rotation.z - from.z));
	}

	private static float shortest(float degrees)
	{
		return ((degrees % 360f) + 540f) % 360f - 180f;
	}

	private static float number(Hashtable args, string key, float defaultValue)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : defaultValue;
	}

	// Ends a running tween of the same kind, then starts from the target's scale or rotation as it is.
	private static iTween launch(GameObject target, string kind, float time, bool ignoreTimeScale)
	{
		foreach (iTween running in Engine.components(target).OfType<iTween>().ToList())
			if (running.kind == kind) running.finish(false);
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.from = kind == "rotate" ? target.transform.rotation.eulerAngles : target.transform.localScale;
		tween.time = time;
		tween.ignoreTimeScale = ignoreTimeScale;
		return tween;
	}

	void Update()
	{
		elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (elapsed >= time) finish(true);
		else apply(elapsed / time);
	}

	private void apply(float t)
	{
		if (kind == "punchscale") {
			// Swings out to the amount times the start scale and back, dying away.
			float swing = (float)(Math.Sin(t * Math.PI * 3) * (1 - t));
			transform.localScale = new Vector3(from.x * (1 + (to.x - 1) * swing), from.y * (1 + (to.y - 1) * swing), from.z * (1 + (to.z - 1) * swing));
		} else {
			Vector3 value = from + (to - from) * t;
			if (kind == "scale") transform.localScale = value;
			else transform.rotation = Quaternion.Euler(value.x, value.y, value.z);
		}
	}

	private void finish(bool notify)
	{
		if (kind == "punchscale") transform.localScale = from;
		else apply(1f);
		Destroy(this);
		if (notify && onComplete != null) onCompleteTarget.SendMessage(onComplete, onCompleteParams);
	}
}
