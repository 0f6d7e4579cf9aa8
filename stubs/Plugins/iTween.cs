// Stand-in for iTween (third-party tweening library, not served by any registry): ValueTo tweens
// a float or Vector3 from "from" to "to" over "time" after "delay", eased, and reports each value
// by SendMessage of its "onupdate" method to the target; pingPong loops back and forth; Stop
// cancels. Only the options the game passes are known.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutSine, easeOutBack, easeInBack }
	public enum LoopType { none, pingPong }

	object from;
	object to;
	float time;
	float delayLeft;
	EaseType easeType;
	LoopType loopType;
	bool ignoreTimeScale;
	string onUpdate;

	float elapsed;
	bool backwards;
	float lastRealTime;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.from = args["from"] is Vector3 ? args["from"] : Convert.ToSingle(args["from"]);
		tween.to = args["to"] is Vector3 ? args["to"] : Convert.ToSingle(args["to"]);
		tween.time = args["time"] != null ? Convert.ToSingle(args["time"]) : 1f;
		tween.delayLeft = args["delay"] != null ? Convert.ToSingle(args["delay"]) : 0f;
		tween.easeType = args["easetype"] != null ? (EaseType)args["easetype"] : EaseType.linear;
		tween.loopType = args["looptype"] != null ? (LoopType)args["looptype"] : LoopType.none;
		tween.ignoreTimeScale = args["ignoretimescale"] is bool && (bool)args["ignoretimescale"];
		tween.onUpdate = args["onupdate"] as string;
		tween.lastRealTime = Time.realtimeSinceStartup;
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			Destroy(tween);
		}
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		float step = ignoreTimeScale ? now - lastRealTime : Time.deltaTime;
		lastRealTime = now;

		if (delayLeft > 0f)
		{
			delayLeft -= step;
			if (delayLeft > 0f)
				return;
			step = -delayLeft;
		}

		elapsed += step;
		if (elapsed >= time)
		{
			if (loopType != LoopType.pingPong)
			{
				gameObject.SendMessage(onUpdate, to);
				Destroy(this);
				return;
			}
			// One way is over: turn around and go on with the time left.
			backwards = !backwards;
			elapsed = Mathf.Min(elapsed - time, time);
		}

		float t = time > 0f ? elapsed / time : 1f;
		gameObject.SendMessage(onUpdate, Value(backwards ? 1f - t : t));
	}

	// The tweened value at fraction t (0..1) of the way.
	object Value(float t)
	{
		float e = Ease(t);
		if (from is Vector3)
		{
			Vector3 a = (Vector3)from;
			return a + ((Vector3)to - a) * e;
		}
		float f = (float)from;
		return f + ((float)to - f) * e;
	}

	float Ease(float t)
	{
		const float s = 1.70158f;
		switch (easeType)
		{
		case EaseType.easeInOutSine:
			return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
		case EaseType.easeOutBack:
			t -= 1f;
			return t * t * ((s + 1f) * t + s) + 1f;
		case EaseType.easeInBack:
			return t * t * ((s + 1f) * t - s);
		default:
			return t;
		}
	}
}
