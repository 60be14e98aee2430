// Stand-in for the iTween animation library: MoveTo/ScaleTo/RotateTo/FadeTo run linearly over "time", then SendMessage "oncomplete".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// One running tween, kept as a component of the tweened object, as iTween does. Keys of the argument
/// table are read without regard to case; the ease type is accepted and the motion is linear.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		spring,
		bounce
	}

	static readonly List<iTween> running = new List<iTween>();

	string kind;
	Hashtable args;
	Vector3 from, to;
	float time, delay, elapsed, lastRealTime;
	bool local, realTime, pingPong, loop, started, paused, done;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, "move", args);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, "scale", args);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, "rotate", args);
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		Launch(target, "fade", args);
	}

	public static void FadeTo(GameObject target, float alpha, float time)
	{
		FadeTo(target, Hash("alpha", alpha, "time", time));
	}

	/// <summary>Ends every tween on the object without calling its oncomplete.</summary>
	public static void Stop(GameObject target)
	{
		if (target == null)
			return;
		foreach (Component c in target.GetComponents(typeof(iTween)))
			((iTween)c).Finish(false);
	}

	/// <summary>Pauses the tweens running now; tweens started later run.</summary>
	public static void Pause()
	{
		foreach (iTween t in running)
			t.paused = true;
	}

	public static void Resume()
	{
		foreach (iTween t in running)
			t.paused = false;
	}

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		// A new tween of a kind replaces the one of that kind already running on the object.
		foreach (Component c in target.GetComponents(typeof(iTween)))
			if (((iTween)c).kind == kind)
				((iTween)c).Finish(false);
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = new Hashtable(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry e in args)
			t.args[e.Key.ToString()] = e.Value;
		t.time = Number(t.args["time"], 1);
		t.delay = Number(t.args["delay"], 0);
		t.local = t.args["islocal"] is bool && (bool)t.args["islocal"];
		t.realTime = t.args["ignoretimescale"] is bool && (bool)t.args["ignoretimescale"];
		string loopType = (t.args["looptype"] ?? "none").ToString().ToLowerInvariant();
		t.pingPong = loopType == "pingpong";
		t.loop = loopType == "loop";
		t.lastRealTime = Time.realtimeSinceStartup;
		running.Add(t);
	}

	static float Number(object value, float fallback)
	{
		return value == null ? fallback : Convert.ToSingle(value, CultureInfo.InvariantCulture);
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		float step = realTime ? now - lastRealTime : Time.deltaTime;
		lastRealTime = now;
		if (done || paused)
			return;
		if (delay > 0)
		{
			delay -= step;
			return;
		}
		if (!started)
		{
			started = true;
			Begin();
		}
		elapsed += step;
		float f = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
		Apply(f);
		if (f < 1)
			return;
		if (pingPong)
		{
			Vector3 end = to;
			to = from;
			from = end;
			elapsed = 0;
		}
		else if (loop)
			elapsed = 0;
		else
			Finish(true);
	}

	// The start values are read when the tween begins, after its delay.
	void Begin()
	{
		if (kind == "move")
			from = local ? transform.localPosition : transform.position;
		else if (kind == "scale")
			from = transform.localScale;
		else if (kind == "rotate")
			from = local ? transform.localEulerAngles : transform.eulerAngles;
		else
			from = new Vector3(renderer.material.color.a, 0, 0);
		to = from;
		string key = kind == "move" ? "position" : kind == "scale" ? "scale" : kind == "rotate" ? "rotation" : null;
		if (key != null && args[key] is Vector3)
			to = (Vector3)args[key];
		if (kind == "fade")
			to.x = Number(args["alpha"], 0);
		else
			to = new Vector3(Number(args["x"], to.x), Number(args["y"], to.y), Number(args["z"], to.z));
	}

	void Apply(float f)
	{
		Vector3 v = Vector3.Lerp(from, to, f);
		if (kind == "move" && local)
			transform.localPosition = v;
		else if (kind == "move")
			transform.position = v;
		else if (kind == "scale")
			transform.localScale = v;
		else if (kind == "rotate" && local)
			transform.localEulerAngles = v;
		else if (kind == "rotate")
			transform.eulerAngles = v;
		else
		{
			Color c = renderer.material.color;
			c.a = v.x;
			renderer.material.color = c;
		}
	}

	void Finish(bool completed)
	{
		if (done)
			return;
		done = true;
		running.Remove(this);
		Destroy(this);
		if (!completed || args["oncomplete"] == null)
			return;
		GameObject target = args["oncompletetarget"] as GameObject ?? gameObject;
		object parameter = args["oncompleteparams"];
		if (parameter != null)
			target.SendMessage(args["oncomplete"].ToString(), parameter, SendMessageOptions.DontRequireReceiver);
		else
			target.SendMessage(args["oncomplete"].ToString(), SendMessageOptions.DontRequireReceiver);
	}
}
