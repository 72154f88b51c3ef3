// Stand-in for the iTween tween package, written from its callers in src/ (not from the package's source).
// Each tween is an iTween component on the tweened object. In Update it waits its delay, takes the
// current value as the start, eases to the target over "time" seconds, lands exactly on the end value,
// sends "oncomplete" by SendMessage and removes itself; looping tweens go on until stopped. A new tween
// of the same type (move, rotate, scale, value, shakeposition, shakerotation) stops the earlier one.
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc, linear, spring,
		easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack,
		easeInElastic, easeOutElastic, easeInOutElastic, punch
	}

	public enum LoopType { none, loop, pingPong }

	// ---- what the game calls ----

	/// <summary>Key/value pairs into a table whose keys ignore case ("easeType" is "easetype").</summary>
	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		// On an odd count, real iTween logs an error and returns null. This stub logs and still
		// returns a table, dropping the last unpaired argument.
		if (args.Length % 2 != 0) Debug.LogError("iTween.Hash: the arguments must come in key/value pairs.");
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", "to"); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, "move", "from"); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate", "to"); }
	public static void RotateTo(GameObject target, Vector3 rotation, float time) { RotateTo(target, Hash("rotation", rotation, "time", time)); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "rotate", "by"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", "to"); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value", "to"); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "shakeposition", "shake"); }
	public static void ShakePosition(GameObject target, Vector3 amount, float time) { ShakePosition(target, Hash("amount", amount, "time", time)); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, args, "shakerotation", "shake"); }

	/// <summary>Stops the tweens on one object where they are; they apply nothing more.</summary>
	public static void Stop(GameObject target) { Stop(target, (string)null); }

	/// <summary>Stops the tweens of one type on an object: "move", "rotate", "scale", "value", "shake" (or "MoveTo" and the like).</summary>
	public static void Stop(GameObject target, string type)
	{
		if (target == null) return;
		string t = type?.ToLowerInvariant();
		foreach (iTween tween in target.GetComponents<iTween>())
			if (t == null || tween.type.StartsWith(t) || t.StartsWith(tween.type)) tween.TweenHalt();
	}

	static void Launch(GameObject target, Hashtable args, string type, string method)
	{
		if (target == null) throw new ArgumentNullException(nameof(target), "iTween." + type + ": the target GameObject is missing.");
		var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		if (args != null)
			foreach (DictionaryEntry entry in args) table[entry.Key] = entry.Value;
		foreach (iTween old in target.GetComponents<iTween>())
		{
			if (old.type != type) continue;
			if (!old.stopped && old.method == method && Same(old.args, table)) return;   // the same tween asked for again (each frame from an Update) goes on
			old.TweenHalt();
		}
		target.AddComponent<iTween>().TweenSetup(type, method, table);
	}

	static bool Same(Hashtable a, Hashtable b)
	{
		if (a == null || a.Count != b.Count) return false;
		foreach (DictionaryEntry entry in b)
			if (!a.ContainsKey(entry.Key) || !Equals(a[entry.Key], entry.Value)) return false;
		return true;
	}

	// ---- one tween ----

	string type, method;
	Hashtable args;
	float duration, delay, speed, elapsed;
	EaseType ease;
	LoopType loop;
	Space space;
	bool local, unscaled, running, stopped, backward;
	Vector3 from, to, lastOffset, lastPosition;          // start and end; for a shake its base and amount
	Quaternion startRotation, endRotation, lastRotation;
	Vector3[] points;                                    // a "path" to follow
	object valueFrom, valueTo;

	void TweenSetup(string type, string method, Hashtable args)
	{
		this.type = type;
		this.method = method;
		this.args = args;
		bool shake = method == "shake";
		duration = Float("time", 1f);
		delay = Float("delay", 0f);
		speed = Float("speed", 0f);
		ease = args["easetype"] is EaseType e ? e : args["easetype"] is string s && Enum.TryParse(s, true, out EaseType named) ? named : shake ? EaseType.linear : EaseType.easeOutExpo;
		loop = args["looptype"] is LoopType l ? l : args["looptype"] is string ls && Enum.TryParse(ls, true, out LoopType lnamed) ? lnamed : LoopType.none;
		space = args["space"] is Space sp ? sp : method == "by" ? Space.Self : Space.World;
		local = Bool("islocal", false);
		unscaled = Bool("ignoretimescale", false);
		if (method != "from") return;
		// MoveFrom: jump to the given place now and go back to where the object was.
		to = Position();
		if (args["path"] is Vector3[] path && path.Length > 0)
		{
			points = path[path.Length - 1] == to ? path : Append(path, to);
			SetPosition(points[0]);
		}
		else SetPosition(Target("position", to, t => local ? t.localPosition : t.position));
	}

	void Update()
	{
		if (stopped) return;
		if (args == null)
		{
			Destroy(this);   // a copy made by Instantiate carries no tween
			return;
		}
		float dt = unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!running)
		{
			if (delay > dt + 1e-5f)
			{
				delay -= dt;
				return;
			}
			dt -= Mathf.Max(delay, 0f);
			TweenBegin();
		}
		elapsed += dt;
		if (elapsed < duration - 1e-5f)
		{
			float e = Ease(ease, elapsed / duration);
			TweenApply(backward ? 1f - e : e);
			return;
		}
		TweenApply(backward ? 0f : 1f);
		if (loop == LoopType.none) stopped = true;
		else
		{
			elapsed = duration > 0f ? elapsed - duration : 0f;
			if (loop == LoopType.pingPong) backward = !backward;
		}
		Send(args["oncompletetarget"], args["oncomplete"], args["oncompleteparams"]);
		if (loop == LoopType.none) Destroy(this);
	}

	void TweenHalt()
	{
		stopped = true;
		Destroy(this);
	}

	/// <summary>Takes the start values when the delay is over.</summary>
	void TweenBegin()
	{
		running = true;
		float distance = 0f;
		switch (type)
		{
			case "move":
				from = Position();
				if (method == "to" && args["path"] is Vector3[] path && path.Length > 0)
				{
					bool fromHere = !(args["movetopath"] is bool b) || b;
					points = fromHere ? Prepend(from, path) : path;
					if (!fromHere) SetPosition(from = path[0]);
				}
				else if (method == "to") to = Target("position", from, t => local ? t.localPosition : t.position);
				if (points == null) distance = (to - from).magnitude;
				else for (int i = 1; i < points.Length; i++) distance += (points[i] - points[i - 1]).magnitude;
				break;
			case "rotate":
				startRotation = Rotation();
				if (method == "by")
				{
					to = Target("amount", Vector3.zero, null) * 360f;
					endRotation = Turned(to);
					distance = to.magnitude;
				}
				else
				{
					from = startRotation.eulerAngles;
					Vector3 end = Target("rotation", from, t => local ? t.localEulerAngles : t.eulerAngles);
					to = from + new Vector3(Shortest(from.x, end.x), Shortest(from.y, end.y), Shortest(from.z, end.z));
					endRotation = Quaternion.Euler(end);
					distance = (to - from).magnitude;
				}
				break;
			case "scale":
				from = transform.localScale;
				to = Target("scale", from, t => t.localScale);
				distance = (to - from).magnitude;
				break;
			case "value":
				valueFrom = Number(args["from"]);
				valueTo = Number(args["to"]);
				break;
			default:   // shakes
				to = Target("amount", Vector3.zero, null);
				lastOffset = Vector3.zero;
				lastPosition = from = Position();
				lastRotation = startRotation = Rotation();
				break;
		}
		if (speed > 0f) duration = distance / speed;
	}

	/// <summary>Puts the value for eased progress e (0 is the start, 1 the end) on the object.</summary>
	void TweenApply(float e)
	{
		switch (type)
		{
			case "move":
				SetPosition(points != null ? OnPath(e) : Lerp(from, to, e));
				break;
			case "scale":
				transform.localScale = Lerp(from, to, e);
				break;
			case "rotate":
				if (e == 1f) SetRotation(endRotation);
				else if (e == 0f) SetRotation(startRotation);
				else SetRotation(method == "by" ? Turned(to * e) : Quaternion.Euler(from + (to - from) * e));
				break;
			case "value":
				Send(args["onupdatetarget"], args["onupdate"], Value(e));
				return;
			case "shakeposition":
				Vector3 now = Position();
				if (now != lastPosition) from = now - lastOffset;   // something else moved it meanwhile
				lastOffset = e >= 1f ? Vector3.zero : RandomOffset(1f - e);
				SetPosition(lastPosition = e >= 1f ? from : from + lastOffset);
				break;
			case "shakerotation":
				Quaternion current = Rotation(), undo = Quaternion.Inverse(Quaternion.Euler(lastOffset));
				if (current != lastRotation) startRotation = space == Space.Self ? current * undo : undo * current;
				lastOffset = e >= 1f ? Vector3.zero : RandomOffset(1f - e);
				Quaternion shaken = space == Space.Self ? startRotation * Quaternion.Euler(lastOffset) : Quaternion.Euler(lastOffset) * startRotation;
				SetRotation(lastRotation = e >= 1f ? startRotation : shaken);
				break;
		}
		Send(args["onupdatetarget"], args["onupdate"], args["onupdateparams"]);
	}

	object Value(float e)
	{
		if (valueFrom is float f0 && valueTo is float f1) return e == 1f ? f1 : f0 + (f1 - f0) * e;
		if (valueFrom is Vector3 v0 && valueTo is Vector3 v1) return Lerp(v0, v1, e);
		if (valueFrom is Vector2 w0 && valueTo is Vector2 w1) return (Vector2)Lerp(w0, w1, e);
		if (valueFrom is Color c0 && valueTo is Color c1)
			return e == 1f ? c1 : new Color(c0.r + (c1.r - c0.r) * e, c0.g + (c1.g - c0.g) * e, c0.b + (c1.b - c0.b) * e, c0.a + (c1.a - c0.a) * e);
		if (valueFrom is Rect r0 && valueTo is Rect r1)
			return e == 1f ? r1 : new Rect(r0.x + (r1.x - r0.x) * e, r0.y + (r1.y - r0.y) * e, r0.width + (r1.width - r0.width) * e, r0.height + (r1.height - r0.height) * e);
		return e >= 1f ? valueTo : valueFrom;
	}

	void Send(object target, object message, object value)
	{
		if (!(message is string name) || name.Length == 0) return;
		GameObject receiver = target is Component c ? c.gameObject : target as GameObject ?? gameObject;
		if (receiver != null) receiver.SendMessage(name, value, SendMessageOptions.DontRequireReceiver);
	}

	// ---- helpers ----

	Vector3 Position() => local ? transform.localPosition : transform.position;
	Quaternion Rotation() => local ? transform.localRotation : transform.rotation;

	void SetPosition(Vector3 p)
	{
		if (local) transform.localPosition = p;
		else transform.position = p;
	}

	void SetRotation(Quaternion q)
	{
		if (local) transform.localRotation = q;
		else transform.rotation = q;
	}

	/// <summary>The start rotation turned by Euler degrees about its own axes (Space.Self) or the world's.</summary>
	Quaternion Turned(Vector3 degrees) => space == Space.Self ? startRotation * Quaternion.Euler(degrees) : Quaternion.Euler(degrees) * startRotation;

	/// <summary>A Vector3 (or Vector2, or a Transform's value) under key, then the single axes "x", "y", "z".</summary>
	Vector3 Target(string key, Vector3 start, Func<Transform, Vector3> ofTransform)
	{
		object o = args[key];
		Vector3 v = o is Vector3 v3 ? v3 : o is Vector2 v2 ? new Vector3(v2.x, v2.y, start.z) : o is Transform t && ofTransform != null ? ofTransform(t) : start;
		v.x = Float("x", v.x);
		v.y = Float("y", v.y);
		v.z = Float("z", v.z);
		return v;
	}

	float Float(string key, float fallback)
	{
		object o = args[key];
		if (o is string s) return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : fallback;
		return Number(o) is float n ? n : fallback;
	}

	bool Bool(string key, bool fallback) => args[key] is bool b ? b : fallback;

	static object Number(object o) => o is IConvertible c && c.GetTypeCode() >= TypeCode.SByte && c.GetTypeCode() <= TypeCode.Decimal && !(o is Enum) ? Convert.ToSingle(o, CultureInfo.InvariantCulture) : o;

	static Vector3 Lerp(Vector3 a, Vector3 b, float e) => e == 1f ? b : a + (b - a) * e;

	/// <summary>The signed turn from a to b of at most 180 degrees, as Mathf.LerpAngle takes.</summary>
	static float Shortest(float a, float b)
	{
		float d = Mathf.Repeat(b - a, 360f);
		return d > 180f ? d - 360f : d;
	}

	Vector3 RandomOffset(float strength) => new Vector3(UnityEngine.Random.Range(-to.x, to.x), UnityEngine.Random.Range(-to.y, to.y), UnityEngine.Random.Range(-to.z, to.z)) * strength;

	static Vector3[] Prepend(Vector3 first, Vector3[] rest)
	{
		var all = new Vector3[rest.Length + 1];
		all[0] = first;
		rest.CopyTo(all, 1);
		return all;
	}

	static Vector3[] Append(Vector3[] rest, Vector3 last)
	{
		var all = new Vector3[rest.Length + 1];
		rest.CopyTo(all, 0);
		all[rest.Length] = last;
		return all;
	}

	/// <summary>The point at progress e along a Catmull-Rom curve through the path points.</summary>
	Vector3 OnPath(float e)
	{
		int last = points.Length - 1;
		if (e >= 1f || last == 0) return points[last];
		if (e <= 0f) return points[0];
		float u = e * last;
		int i = Mathf.Min((int)u, last - 1);
		float s = u - i;
		// At the ends of the path this stub reuses the first or last point as the outer control
		// point. Real iTween extrapolates an extra control point beyond each end, so curves near
		// the ends differ slightly.
		Vector3 p0 = points[Mathf.Max(i - 1, 0)], p1 = points[i], p2 = points[i + 1], p3 = points[Mathf.Min(i + 2, last)];
		return 0.5f * (2f * p1 + (p2 - p0) * s + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (s * s) + (3f * p1 - p0 - 3f * p2 + p3) * (s * s * s));
	}

	// ---- easing: progress t from 0 to 1 into eased progress (0 at the start, 1 at the end) ----

	public static float Ease(EaseType type, float t)
	{
		t = Mathf.Clamp01(t);
		const float back = 1.70158f, backInOut = back * 1.525f;
		switch (type)
		{
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutQuad: return 1f - (1f - t) * (1f - t);
			case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - Mathf.Pow(2f - 2f * t, 2f) / 2f;
			case EaseType.easeInCubic: return t * t * t;
			case EaseType.easeOutCubic: return 1f - Mathf.Pow(1f - t, 3f);
			case EaseType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(2f - 2f * t, 3f) / 2f;
			case EaseType.easeInQuart: return Mathf.Pow(t, 4f);
			case EaseType.easeOutQuart: return 1f - Mathf.Pow(1f - t, 4f);
			case EaseType.easeInOutQuart: return t < 0.5f ? 8f * Mathf.Pow(t, 4f) : 1f - Mathf.Pow(2f - 2f * t, 4f) / 2f;
			case EaseType.easeInQuint: return Mathf.Pow(t, 5f);
			case EaseType.easeOutQuint: return 1f - Mathf.Pow(1f - t, 5f);
			case EaseType.easeInOutQuint: return t < 0.5f ? 16f * Mathf.Pow(t, 5f) : 1f - Mathf.Pow(2f - 2f * t, 5f) / 2f;
			case EaseType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
			case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
			case EaseType.easeInOutSine: return (1f - Mathf.Cos(t * Mathf.PI)) / 2f;
			case EaseType.easeInExpo: return t == 0f ? 0f : Mathf.Pow(2f, 10f * t - 10f);
			case EaseType.easeOutExpo: return t == 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			case EaseType.easeInOutExpo:
				if (t == 0f || t == 1f) return t;
				return t < 0.5f ? Mathf.Pow(2f, 20f * t - 10f) / 2f : (2f - Mathf.Pow(2f, 10f - 20f * t)) / 2f;
			case EaseType.easeInCirc: return 1f - Mathf.Sqrt(1f - t * t);
			case EaseType.easeOutCirc: return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
			case EaseType.easeInOutCirc: return t < 0.5f ? (1f - Mathf.Sqrt(1f - 4f * t * t)) / 2f : (1f + Mathf.Sqrt(1f - Mathf.Pow(2f - 2f * t, 2f))) / 2f;
			case EaseType.easeInBounce: return 1f - BounceOut(1f - t);
			case EaseType.easeOutBounce: return BounceOut(t);
			case EaseType.easeInOutBounce: return t < 0.5f ? (1f - BounceOut(1f - 2f * t)) / 2f : (1f + BounceOut(2f * t - 1f)) / 2f;
			case EaseType.easeInBack: return (back + 1f) * t * t * t - back * t * t;
			case EaseType.easeOutBack: return 1f + (back + 1f) * Mathf.Pow(t - 1f, 3f) + back * Mathf.Pow(t - 1f, 2f);
			case EaseType.easeInOutBack:
				return t < 0.5f
					? 4f * t * t * ((backInOut + 1f) * 2f * t - backInOut) / 2f
					: (Mathf.Pow(2f * t - 2f, 2f) * ((backInOut + 1f) * (2f * t - 2f) + backInOut) + 2f) / 2f;
			case EaseType.easeInElastic:
				if (t == 0f || t == 1f) return t;
				return -Mathf.Pow(2f, 10f * t - 10f) * Mathf.Sin((10f * t - 10.75f) * 2f * Mathf.PI / 3f);
			case EaseType.easeOutElastic:
				if (t == 0f || t == 1f) return t;
				return Mathf.Pow(2f, -10f * t) * Mathf.Sin((10f * t - 0.75f) * 2f * Mathf.PI / 3f) + 1f;
			case EaseType.easeInOutElastic:
				if (t == 0f || t == 1f) return t;
				float wave = Mathf.Sin((20f * t - 11.125f) * 2f * Mathf.PI / 4.5f);
				return t < 0.5f ? -Mathf.Pow(2f, 20f * t - 10f) * wave / 2f : Mathf.Pow(2f, 10f - 20f * t) * wave / 2f + 1f;
			// Real iTween's spring uses a different formula, so the overshoot shape differs here,
			// though both curves end at 1 when t is 1.
			case EaseType.spring: return 1f - (1f - t) * Mathf.Exp(-4f * t) * Mathf.Cos(2.5f * Mathf.PI * t);
			case EaseType.punch: return 1f - (1f - t) * Mathf.Exp(-6f * t) * Mathf.Cos(5f * Mathf.PI * t);
			default: return t;   // linear
		}
	}

	static float BounceOut(float t)
	{
		const float k = 7.5625f, d = 2.75f;
		if (t < 1f / d) return k * t * t;
		if (t < 2f / d) return k * (t - 1.5f / d) * (t - 1.5f / d) + 0.75f;
		if (t < 2.5f / d) return k * (t - 2.25f / d) * (t - 2.25f / d) + 0.9375f;
		return k * (t - 2.625f / d) * (t - 2.625f / d) + 0.984375f;
	}
}
