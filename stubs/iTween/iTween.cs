// Stand-in for the iTween tween plug-in: a small working replacement with the calls the game
// makes. A tween is a component on the tweened object that runs over game time; it reads the
// keys x, y, z, scale, amount, time, delay, easetype, looptype, oncomplete, oncompletetarget and
// oncompleteparams, whatever their case. At its end it sends oncomplete to oncompletetarget; pingPong and loop never end.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInCubic,
		easeInBack,
		easeOutBack,
		easeInOutBack,
		easeInBounce,
		easeOutBounce
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong
	}

	enum Kind
	{
		Move,
		Rotate,
		Scale,
		Shake
	}

	Kind kind;
	Hashtable args;
	float elapsed;
	bool begun;
	Vector3 from;
	Vector3 to;

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Kind.Shake, args); }

	/// <summary>Stops every running tween.</summary>
	public static void Stop()
	{
		foreach (iTween tween in FindObjectsOfType<iTween>()) {
			tween.End();
		}
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) {
			tween.End();
		}
	}

	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
	}

	float Number(string key, float otherwise)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	Vector3 Current()
	{
		switch (kind) {
			case Kind.Rotate: return transform.eulerAngles;
			case Kind.Scale: return transform.localScale;
			default: return transform.position;
		}
	}

	void Apply(Vector3 value)
	{
		switch (kind) {
			case Kind.Rotate: transform.eulerAngles = value; break;
			case Kind.Scale: transform.localScale = value; break;
			default: transform.position = value; break;
		}
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float delay = Number("delay", 0f), time = Number("time", 1f);
		if (elapsed < delay - 1e-4f) {
			return;
		}
		if (!begun) {
			begun = true;
			from = Current();
			// Scale targets come only from the scale key here, while iTween's ScaleTo also accepts
			// x, y and z.
			to = kind == Kind.Scale ? (Vector3)args["scale"] : new Vector3(Number("x", from.x), Number("y", from.y), Number("z", from.z));
		}
		float t = time <= 0f ? 1f : (elapsed - delay) / time;
		LoopType loop = args.Contains("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		if (loop == LoopType.loop) {
			t %= 1f;
		} else if (loop == LoopType.pingPong) {
			t %= 2f;
			t = t > 1f ? 2f - t : t;
		}
		t = Math.Min(t, 1f);
		if (kind == Kind.Shake) {
			Vector3 amount = (Vector3)args["amount"];
			float left = t < 1f ? 1f - t : 0f;
			Apply(from + new Vector3(amount.x * UnityEngine.Random.Range(-1f, 1f), amount.y * UnityEngine.Random.Range(-1f, 1f), amount.z * UnityEngine.Random.Range(-1f, 1f)) * left);
		} else {
			// With no easetype this stub eases linearly, while iTween's default ease is
			// easeOutExpo.
			Apply(Vector3.Lerp(from, to, Ease(args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.linear, t)));
		}
		if (loop == LoopType.none && t >= 1f) {
			End();
			string method = args["oncomplete"] as string;
			GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
			if (!string.IsNullOrEmpty(method)) {
				receiver.SendMessage(method, args["oncompleteparams"]);
			}
		}
	}

	void End()
	{
		enabled = false;
		Destroy(this);
	}

	static float Ease(EaseType ease, float t)
	{
		switch (ease) {
			case EaseType.easeInCubic: return t * t * t;
			case EaseType.easeInBack: return t * t * (2.70158f * t - 1.70158f);
			case EaseType.easeOutBack: t -= 1f; return t * t * (2.70158f * t + 1.70158f) + 1f;
			case EaseType.easeInOutBack: return t < 0.5f ? Ease(EaseType.easeInBack, 2f * t) / 2f : 0.5f + Ease(EaseType.easeOutBack, 2f * t - 1f) / 2f;
			case EaseType.easeInBounce: return 1f - Ease(EaseType.easeOutBounce, 1f - t);
			case EaseType.easeOutBounce:
				if (t < 1f / 2.75f) return 7.5625f * t * t;
				if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
				if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
				t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
			default: return t;
		}
	}
}
