// Replacement for iTween: a component on the target moves the value over time (every ease is linear).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInCubic, easeOutQuart, easeOutBack, easeOutElastic }

	static readonly List<iTween> tweens = new List<iTween>();

	string type, method;
	Hashtable args;
	bool isLocal, running;
	float time, delay, elapsed;
	Vector3 from, to;
	float fromValue, toValue;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", "to"); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, "move", "by"); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, "move", "from"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", "to"); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, "scale", "from"); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate", "to"); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "rotate", "by"); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, args, "shake", "by"); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value", "to"); }

	static void Launch(GameObject target, Hashtable args, string type, string method)
	{
		args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.method = method;
		tween.args = args;
		tween.isLocal = args.Contains("islocal") && (bool)args["islocal"];
		// Only time is read. Speed, looptype and the easing argument are ignored, so a tween given
		// speed instead of time lasts one second.
		tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		if (method == "from")
		{
			tween.to = tween.Get();
			tween.Set(tween.Target(tween.to));
		}
		tweens.RemoveAll(t => t == null);
		tweens.Add(tween);
	}

	Vector3 Target(Vector3 current)
	{
		string key = type == "move" ? "position" : type == "scale" ? "scale" : type == "shake" ? "amount" : "rotation";
		if (args.Contains(key)) return (Vector3)args[key];
		Vector3 v = method == "to" || method == "from" ? current : Vector3.zero;
		if (args.Contains("x")) v.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) v.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) v.z = Convert.ToSingle(args["z"]);
		return v;
	}

	Vector3 Get()
	{
		if (type == "move") return isLocal ? transform.localPosition : transform.position;
		if (type == "scale") return transform.localScale;
		return transform.localEulerAngles;
	}

	void Set(Vector3 v)
	{
		if (type == "move") { if (isLocal) transform.localPosition = v; else transform.position = v; }
		else if (type == "scale") transform.localScale = v;
		else transform.localEulerAngles = v;
	}

	void Begin()
	{
		running = true;
		foreach (iTween other in tweens)
			if (other != null && other != this && other.running && other.gameObject == gameObject && other.type == type && other.method == method)
			{
				other.enabled = false;
				Destroy(other);
			}
		if (type == "value")
		{
			fromValue = Convert.ToSingle(args["from"]);
			toValue = Convert.ToSingle(args["to"]);
			return;
		}
		from = Get();
		if (method == "by")
			to = type == "rotate" ? from + Target(from) * 360f : type == "shake" ? Target(from) : from + Target(from);
		else if (method == "to")
		{
			to = Target(from);
			if (type == "rotate")
				to = from + new Vector3(Turn(to.x - from.x), Turn(to.y - from.y), Turn(to.z - from.z));
		}
	}

	static float Turn(float angle)
	{
		angle %= 360f;
		return angle > 180f ? angle - 360f : angle < -180f ? angle + 360f : angle;
	}

	void Update()
	{
		if (!running)
		{
			delay -= Time.deltaTime;
			if (delay > 0f) return;
			Begin();
		}
		else elapsed += Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		// onupdate is sent only for ValueTo here. iTween also sends it each frame for the other
		// tween kinds.
		if (type == "value")
			Send("onupdate", t < 1f ? fromValue + (toValue - fromValue) * t : toValue);
		else if (type == "shake")
		{
			Vector3 s = to * (1f - t);
			Set(t < 1f ? from + new Vector3(UnityEngine.Random.Range(-s.x, s.x), UnityEngine.Random.Range(-s.y, s.y), UnityEngine.Random.Range(-s.z, s.z)) : from);
		}
		else Set(t < 1f ? from + (to - from) * t : to);
		if (t < 1f) return;
		enabled = false;
		Destroy(this);
		tweens.Remove(this);
		// oncomplete is sent after this component is destroyed, and onstart is never sent at all.
		if (args.Contains("oncomplete")) Send("oncomplete", args["oncompleteparams"]);
	}

	void Send(string callback, object value)
	{
		if (!args.Contains(callback)) return;
		GameObject target = args[callback + "target"] as GameObject ?? gameObject;
		target.SendMessage((string)args[callback], value, SendMessageOptions.DontRequireReceiver);
	}
}
