// Stand-in for the iTween plugin (not the real one): MoveTo, ScaleTo and PunchPosition run linearly on an iTween component, then send "oncomplete" to the target.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { easeInCubic, easeOutBounce, easeOutExpo, easeOutQuad, linear }
	public enum LoopType { none, loop, pingPong }

	static readonly List<iTween> live = new List<iTween>();

	static iTween() { Engine.OnReset += live.Clear; }

	string kind, oncomplete;
	Hashtable args;
	Vector3 from, to;
	float time, delay, elapsed;
	bool unscaled, begun, done;
	LoopType loop;

	public static Hashtable Hash(params object[] args) {
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale"); }

	public static void PunchPosition(GameObject target, Hashtable args) { Launch(target, args, "punch"); }

	public static void Stop(GameObject target) {
		live.RemoveAll(t => t == null);
		foreach (iTween t in live.ToArray()) if (t.gameObject == target) t.End();
	}

	static void Launch(GameObject target, Hashtable args, string kind) {
		// As in iTween, a new tween replaces the target's running tween of the same kind.
		live.RemoveAll(t => t == null);
		foreach (iTween t in live.ToArray()) if (t.gameObject == target && t.kind == kind) t.End();
		iTween tw = target.AddComponent<iTween>();
		tw.kind = kind;
		tw.args = args;
		tw.time = Get(args, "time", 1f);
		tw.delay = Get(args, "delay", 0f);
		tw.unscaled = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		tw.loop = args.Contains("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		tw.oncomplete = args["oncomplete"] as string;
		live.Add(tw);
	}

	static float Get(Hashtable h, string key, float def) { return h.Contains(key) ? Convert.ToSingle(h[key]) : def; }

	void Update() {
		if (done) return;
		float dt = unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		if (delay > 0) { delay -= dt; return; }
		if (!begun) Begin();
		elapsed += dt;
		float p = time <= 0 ? 1f : Math.Min(elapsed / time, 1f);
		Apply(p);
		if (p < 1f) return;
		if (loop == LoopType.none) End();
		else {
			elapsed = 0;
			if (loop == LoopType.pingPong && kind != "punch") { Vector3 v = from; from = to; to = v; }
		}
		if (oncomplete != null && gameObject) gameObject.SendMessage(oncomplete, null, SendMessageOptions.DontRequireReceiver);
	}

	void Begin() {
		begun = true;
		// Start values are taken when the tween starts, after its delay; "x"/"y"/"z" set one axis of the end (punch: its amplitude).
		from = kind == "scale" ? transform.localScale : transform.position;
		Vector3 end = kind == "punch" ? new Vector3(0, 0, 0) : kind == "move" && args.Contains("position") ? (Vector3)args["position"] : from;
		to = new Vector3(Get(args, "x", end.x), Get(args, "y", end.y), Get(args, "z", end.z));
	}

	void Apply(float p) {
		if (kind == "scale") transform.localScale = Lerp(p);
		else if (kind == "move") transform.position = Lerp(p);
		else {
			// A decaying oscillation around the start that is back at the start when p reaches 1.
			float k = p >= 1f ? 0f : (float)(Math.Pow(2, -10 * p) * Math.Sin(p * 2 * Math.PI / 0.3));
			transform.position = new Vector3(from.x + to.x * k, from.y + to.y * k, from.z + to.z * k);
		}
	}

	Vector3 Lerp(float p) { return new Vector3(from.x + (to.x - from.x) * p, from.y + (to.y - from.y) * p, from.z + (to.z - from.z) * p); }

	void End() {
		done = true;
		live.Remove(this);
		Destroy(this);
	}

	void OnDestroy() { live.Remove(this); }
}
