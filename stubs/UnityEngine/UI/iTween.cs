// Stand-in for iTween, the tween library: MoveTo, MoveFrom, ScaleTo and ValueTo add a tween to the
// object that waits "delay" seconds, then runs over "time" seconds (driven by Update and Time.deltaTime;
// every ease is even, as the code asks for linear), sends "onupdate" the value each frame and at the end
// "oncomplete" to "oncompletetarget" (default the object) with "oncompleteparams", then removes itself.
// Moves take "position" or x/y/z or a "path" of points, in local space with "islocal", and turn the
// object along the way with "orienttopath".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear
	}

	Hashtable args;
	string kind;
	bool local;
	float delay;
	float time;
	float elapsed;
	bool begun;
	// Moves and scales: the start, then the points passed through; ValueTo: the two values.
	Vector3[] points;
	object from;
	object to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, "move", args);
	}

	// Puts the object at the given place at once and moves it back to where it was.
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, "move", args);
		Vector3 back = t.Current;
		t.points = new Vector3[] { t.Goal(back), back };
		t.Apply(t.points[0]);
		t.begun = true;
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		Launch(target, "scale", Hash("scale", scale, "time", time));
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, "value", args);
		t.from = args["from"];
		t.to = args["to"];
	}

	static iTween Launch(GameObject target, string kind, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.args = args;
		t.kind = kind;
		t.local = args["islocal"] is bool && (bool)args["islocal"];
		t.delay = Number("delay", args);
		t.time = Number("time", args);
		return t;
	}

	static float Number(string key, Hashtable args)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : 0f;
	}

	Vector3 Current
	{
		get
		{
			if (kind == "scale")
				return transform.localScale;
			return local ? transform.localPosition : transform.position;
		}
	}

	void Apply(Vector3 v)
	{
		if (kind == "scale")
			transform.localScale = v;
		else if (local)
			transform.localPosition = v;
		else
			transform.position = v;
	}

	// Where a move or scale ends: "position" or "scale", else the start with the x, y, z given.
	Vector3 Goal(Vector3 start)
	{
		if (args["position"] is Vector3)
			return (Vector3)args["position"];
		if (args["scale"] is Vector3)
			return (Vector3)args["scale"];
		if (args.Contains("x"))
			start.x = Number("x", args);
		if (args.Contains("y"))
			start.y = Number("y", args);
		if (args.Contains("z"))
			start.z = Number("z", args);
		return start;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;
		if (!begun)
		{
			begun = true;
			if (kind != "value")
			{
				Vector3[] path = args["path"] as Vector3[];
				points = new Vector3[path != null ? path.Length + 1 : 2];
				points[0] = Current;
				if (path != null)
					path.CopyTo(points, 1);
				else
					points[1] = Goal(points[0]);
			}
		}
		float factor = time > 0f ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
		if (kind == "value")
			Send("onupdate", Value(factor));
		else
			Step(factor);
		if (factor < 1f)
			return;
		Send("oncomplete", args["oncompleteparams"]);
		Destroy(this);
	}

	object Value(float factor)
	{
		if (from is Color)
			return Color.Lerp((Color)from, (Color)to, factor);
		return Mathf.Lerp(Convert.ToSingle(from), Convert.ToSingle(to), factor);
	}

	// Moves to the point a share of the way along the lines between the points.
	void Step(float factor)
	{
		float along = factor * (points.Length - 1);
		int i = Math.Min((int)along, points.Length - 2);
		Vector3 before = transform.position;
		Apply(Vector3.Lerp(points[i], points[i + 1], along - i));
		Vector3 moved = transform.position - before;
		if (args["orienttopath"] is bool && (bool)args["orienttopath"] && moved != Vector3.zero)
			transform.LookAt(transform.position + moved);
	}

	void Send(string callback, object value)
	{
		string method = args[callback] as string;
		if (string.IsNullOrEmpty(method))
			return;
		GameObject target = args[callback + "target"] as GameObject;
		(target != null ? target : gameObject).SendMessage(method, value);
	}
}
