// Stand-in for iTween (third-party tweening library, not served by any registry): ValueTo tweens
// a float or Vector3 and reports each value through SendMessage; Stop cancels. Eases are the
// usual Penner curves.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutSine, easeOutBack, easeInBack, easeOutExpo, easeInExpo }
	public enum LoopType { none, loop, pingPong }

	public object from;
	public object to;
	public float time = 1f;
	public float delay;
	public EaseType easeType = EaseType.linear;
	public LoopType loopType = LoopType.none;
	public bool ignoreTimeScale;
	public string onUpdate;
	public GameObject onUpdateTarget;
	public string onComplete;
	public GameObject onCompleteTarget;
	public object onCompleteParams;

	float delayLeft;
	float elapsed;
	bool backwards;
	bool running;
	float lastRealTime;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		if (args.Length % 2 != 0)
		{
			Debug.LogError("iTween.Hash: arguments must come in key/value pairs");
		}
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			string key = args[i] as string;
			table[key != null ? key.ToLower() : args[i]] = args[i + 1];
		}
		return table;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		if (target == null || args == null || args["from"] == null || args["to"] == null)
		{
			Debug.LogError("iTween.ValueTo: needs a target and 'from' and 'to'");
			return;
		}
		iTween tween = target.AddComponent<iTween>();
		tween.from = args["from"] is Vector3 ? args["from"] : (object)ToFloat(args["from"], 0f);
		tween.to = args["to"] is Vector3 ? args["to"] : (object)ToFloat(args["to"], 0f);
		tween.time = ToFloat(args["time"], 1f);
		tween.delay = ToFloat(args["delay"], 0f);
		tween.easeType = ToEnum(args["easetype"], EaseType.linear);
		tween.loopType = ToEnum(args["looptype"], LoopType.none);
		tween.ignoreTimeScale = args["ignoretimescale"] is bool && (bool)args["ignoretimescale"];
		tween.onUpdate = args["onupdate"] as string;
		tween.onUpdateTarget = (args["onupdatetarget"] as GameObject) ?? target;
		tween.onComplete = args["oncomplete"] as string;
		tween.onCompleteTarget = (args["oncompletetarget"] as GameObject) ?? target;
		tween.onCompleteParams = args["oncompleteparams"];
		tween.Begin();
	}

	public static void Stop(GameObject target)
	{
		if (target == null) return;
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.running = false;
			Destroy(tween);
		}
	}

	public void Begin()
	{
		delayLeft = delay;
		elapsed = 0f;
		backwards = false;
		running = true;
		lastRealTime = Time.realtimeSinceStartup;
	}

	void Update()
	{
		if (!running) return;
		float now = Time.realtimeSinceStartup;
		float step = ignoreTimeScale ? now - lastRealTime : Time.deltaTime;
		lastRealTime = now;

		if (delayLeft > 0f)
		{
			delayLeft -= step;
			if (delayLeft > 0f) return;
			step = -delayLeft;
			delayLeft = 0f;
		}

		elapsed += step;
		if (elapsed < time)
		{
			float t = time > 0f ? elapsed / time : 1f;
			SendUpdate(Value(backwards ? 1f - t : t));
			return;
		}

		// One run is over.
		float rest = Mathf.Min(elapsed - time, time);
		if (loopType == LoopType.pingPong)
		{
			backwards = !backwards;
			elapsed = rest;
			float t = time > 0f ? rest / time : 0f;
			SendUpdate(Value(backwards ? 1f - t : t));
		}
		else if (loopType == LoopType.loop)
		{
			SendUpdate(to);
			elapsed = rest;
		}
		else
		{
			running = false;
			SendUpdate(to);
			if (!string.IsNullOrEmpty(onComplete) && onCompleteTarget != null)
			{
				if (onCompleteParams != null) onCompleteTarget.SendMessage(onComplete, onCompleteParams);
				else onCompleteTarget.SendMessage(onComplete);
			}
			Destroy(this);
		}
	}

	void SendUpdate(object value)
	{
		if (!string.IsNullOrEmpty(onUpdate) && onUpdateTarget != null)
		{
			onUpdateTarget.SendMessage(onUpdate, value);
		}
	}

	// The tweened value at fraction t (0..1) of the way.
	object Value(float t)
	{
		float e = Ease(easeType, t);
		if (from is Vector3)
		{
			Vector3 a = (Vector3)from;
			Vector3 b = (Vector3)to;
			return a + (b - a) * e;
		}
		float f = (float)from;
		return f + ((float)to - f) * e;
	}

	public static float Ease(EaseType type, float t)
	{
		const float s = 1.70158f;
		switch (type)
		{
		case EaseType.easeInOutSine:
			return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
		case EaseType.easeOutBack:
			t -= 1f;
			return t * t * ((s + 1f) * t + s) + 1f;
		case EaseType.easeInBack:
			return t * t * ((s + 1f) * t - s);
		case EaseType.easeOutExpo:
			return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
		case EaseType.easeInExpo:
			return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
		default:
			return t;
		}
	}

	static float ToFloat(object o, float fallback)
	{
		if (o is float || o is double || o is int || o is long || o is short || o is decimal)
		{
			return Convert.ToSingle(o);
		}
		return fallback;
	}

	static T ToEnum<T>(object o, T fallback)
	{
		if (o is T) return (T)o;
		string name = o as string;
		if (name != null)
		{
			try { return (T)Enum.Parse(typeof(T), name, true); }
			catch (ArgumentException) { Debug.LogError("iTween: unknown value " + name); }
		}
		return fallback;
	}
}
