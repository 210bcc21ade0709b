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
		Vector3 start = target.transform.localScale;
		launch(target, "punchscale", start, start, time, false).to = amount;
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Vector3 s = target.transform.localScale;
		Vector3 end = new Vector3(number(args, "x", s.x), number(args, "y", s.y), number(args, "z", s.z));
		iTween tween = launch(target, "scale", s, end, number(args, "time", 1f), args["ignoretimescale"] as bool? == true);
		tween.onComplete = args["oncomplete"] as string;
		tween.onCompleteTarget = args["oncompletetarget"] as GameObject ?? target;
		tween.onCompleteParams = args["oncompleteparams"];
	}

	public static void RotateTo(GameObject target, Vector3 rotation, float time)
	{
		// The shorter way round on each axis.
		Vector3 from = target.transform.rotation.eulerAngles;
		Vector3 turn = new Vector3(shortest(rotation.x - from.x), shortest(rotation.y - from.y), shortest(rotation.z - from.z));
		launch(target, "rotate", from, from + turn, time, false);
	}

	private static float shortest(float degrees)
	{
		float d = ((degrees % 360f) + 540f) % 360f - 180f;
		return d;
	}

	private static float number(Hashtable args, string key, float defaultValue)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : defaultValue;
	}

	private static iTween launch(GameObject target, string kind, Vector3 from, Vector3 to, float time, bool ignoreTimeScale)
	{
		foreach (iTween running in Engine.components(target).OfType<iTween>().ToList())
			if (running.kind == kind) running.finish(false);
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.from = from;
		tween.to = to;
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
