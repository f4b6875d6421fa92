// Replacement for LeanTween: one hidden runner moves every tween over time (every ease is linear).
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { easeInBack, easeInOutSine, easeOutBack }

public class LTDescr
{
	internal GameObject target;
	internal string type;
	internal int axis = -1;
	internal Vector3 from, to;
	internal float time, elapsed;
	internal bool useEstimatedTime;
	internal Action onComplete;

	/// <summary>
	/// Real LeanTween applies the chosen curve, so easeInBack and easeOutBack overshoot past their
	/// ends; this stub drops the argument, and Step clamps progress, so the value never leaves the
	/// from-to range.
	/// </summary>
	public LTDescr setEase(LeanTweenType easeType) { return this; }
	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
	public LTDescr setUseEstimatedTime(bool useEstimatedTime) { this.useEstimatedTime = useEstimatedTime; return this; }

	internal bool Step()
	{
		elapsed += useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		Vector3 v = t < 1f ? from + (to - from) * t : to;
		Transform tr = target.transform;
		if (type == "scale") tr.localScale = v;
		else if (type == "rotate") tr.localEulerAngles = v;
		else
		{
			Vector3 p = tr.localPosition;
			if (axis != 1) p.x = v.x;
			if (axis != 0) p.y = v.y;
			if (axis < 0) p.z = v.z;
			tr.localPosition = p;
		}
		return t >= 1f;
	}
}

public class LeanTween : MonoBehaviour
{
	static LeanTween runner;
	static readonly List<LTDescr> tweens = new List<LTDescr>();

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		return Add(gameObject, "scale", -1, gameObject.transform.localScale, to, time);
	}

	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
	{
		return Add(gameObject, "move", -1, gameObject.transform.localPosition, to, time);
	}

	public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
	{
		Vector3 from = gameObject.transform.localPosition;
		return Add(gameObject, "move", 0, from, new Vector3(to, from.y, from.z), time);
	}

	public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
	{
		Vector3 from = gameObject.transform.localPosition;
		return Add(gameObject, "move", 1, from, new Vector3(from.x, to, from.z), time);
	}

	public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
	{
		Vector3 from = gameObject.transform.localEulerAngles;
		return Add(gameObject, "rotate", -1, from, from + new Vector3(Turn(to.x - from.x), Turn(to.y - from.y), Turn(to.z - from.z)), time);
	}

	public static void cancel(GameObject gameObject)
	{
		tweens.RemoveAll(tween => tween.target == gameObject);
	}

	static float Turn(float angle)
	{
		angle %= 360f;
		return angle > 180f ? angle - 360f : angle < -180f ? angle + 360f : angle;
	}

	static LTDescr Add(GameObject target, string type, int axis, Vector3 from, Vector3 to, float time)
	{
		if (runner == null)
		{
			GameObject go = new GameObject("~LeanTween");
			DontDestroyOnLoad(go);
			runner = go.AddComponent<LeanTween>();
		}
		LTDescr tween = new LTDescr { target = target, type = type, axis = axis, from = from, to = to, time = time };
		tweens.Add(tween);
		return tween;
	}

	void Update()
	{
		foreach (LTDescr tween in tweens.ToArray())
		{
			if (tween.target == null) tweens.Remove(tween);
			else if (tween.Step())
			{
				tweens.Remove(tween);
				if (tween.onComplete != null) tween.onComplete();
			}
		}
	}
}
