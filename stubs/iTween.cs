// Replacement for the iTween tweening library (outside code, not served by any registry): each tween
// is a component on the object it moves, advancing in scaled time, with only the calls that the game
// makes. Written from the game's calls.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutExpo }

	enum Kind { MoveTo, MoveBy, RotateTo, RotateAdd, FadeTo, Shake, Punch }

	Kind kind;
	Hashtable args;
	float delay, time, elapsed;
	bool running;
	Vector3 from, amount, offset;
	float alphaFrom;

	public static Hashtable Hash(params object[] pairs)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < pairs.Length; i += 2)
			h[pairs[i]] = pairs[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.MoveTo, args); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, Kind.MoveBy, args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.RotateTo, args); }
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, Kind.RotateAdd, args); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, Kind.FadeTo, args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Kind.Shake, args); }
	public static void PunchPosition(GameObject target, Hashtable args) { Launch(target, Kind.Punch, args); }

	/// <summary>Stops every tween on the object where it stands.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>())
		{
			t.enabled = false;
			Destroy(t);
		}
	}

	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.delay = Number(args, "delay", 0);
		t.time = Number(args, "time", 1);
	}

	static float Number(Hashtable args, string key, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	/// <summary>The axes that the tween names, the others taken from where the object is.</summary>
	Vector3 Axes(Vector3 otherwise)
	{
		return new Vector3(Number(args, "x", otherwise.x), Number(args, "y", otherwise.y), Number(args, "z", otherwise.z));
	}

	float Ease(float t)
	{
		// A tween without "easetype" runs linear here, where iTween defaults to easeOutExpo; this
		// stub knows only linear and easeInOutExpo.
		if (!args.ContainsKey("easetype") || (EaseType)args["easetype"] == EaseType.linear || t <= 0 || t >= 1)
			return Mathf.Clamp(t, 0, 1);
		return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, -20 * t + 10)) / 2;
	}

	void Update()
	{
		if ((delay -= Time.deltaTime) > 0)
			return;
		if (!running)
			Begin();
		float before = Ease(elapsed / time);
		elapsed = Math.Min(elapsed + Time.deltaTime, time);
		float t = elapsed / time, now = Ease(t);
		Apply(t, before, now);
		if (elapsed >= time)
		{
			enabled = false;
			Destroy(this);
			if (args.ContainsKey("oncomplete"))
				gameObject.SendMessage((string)args["oncomplete"]);
		}
	}

	void Begin()
	{
		running = true;
		elapsed = -delay;
		switch (kind)
		{
			case Kind.MoveTo: from = transform.position; amount = Axes(from) - from; break;
			case Kind.RotateTo:
				from = transform.eulerAngles;
				Vector3 to = Axes(from);
				amount = new Vector3(Turn(from.x, to.x), Turn(from.y, to.y), Turn(from.z, to.z));
				break;
			case Kind.FadeTo: alphaFrom = Alpha(); break;
			default: amount = Axes(Vector3.zero); break;
		}
	}

	static float Turn(float from, float to)
	{
		float d = (to - from) % 360;
		return d > 180 ? d - 360 : d < -180 ? d + 360 : d;
	}

	void Apply(float t, float before, float now)
	{
		switch (kind)
		{
			case Kind.MoveTo: transform.position = from + amount * now; break;
			case Kind.MoveBy: transform.position += transform.rotation * (amount * (now - before)); break;
			case Kind.RotateTo: transform.eulerAngles = from + amount * now; break;
			case Kind.RotateAdd: transform.Rotate(amount.x * (now - before), amount.y * (now - before), amount.z * (now - before)); break;
			// Fades only this object's own texture, text or renderer; iTween's FadeTo also fades
			// the children unless "includechildren" is false.
			case Kind.FadeTo: SetAlpha(alphaFrom + (Number(args, "alpha", 0) - alphaFrom) * now); break;
			case Kind.Shake: Offset(new Vector3(Swing(amount.x), Swing(amount.y), Swing(amount.z)) * (1 - t)); break;
			case Kind.Punch: Offset(amount * ((float)Math.Sin(t * Math.PI * 4) * (1 - t))); break;
		}
	}

	static float Swing(float size) { return UnityEngine.Random.Range(-size, size); }

	/// <summary>Shakes and punches move the object by an offset around wherever it goes, ending at none.</summary>
	void Offset(Vector3 next)
	{
		transform.localPosition += next - offset;
		offset = next;
	}

	float Alpha()
	{
		GUITexture texture = GetComponent<GUITexture>();
		GUIText text = GetComponent<GUIText>();
		Renderer renderer = GetComponent<Renderer>();
		return texture != null ? texture.color.a : text != null ? text.color.a : renderer != null ? renderer.material.color.a : 1;
	}

	void SetAlpha(float a)
	{
		GUITexture texture = GetComponent<GUITexture>();
		GUIText text = GetComponent<GUIText>();
		Renderer renderer = GetComponent<Renderer>();
		if (texture != null)
			texture.color = new Color(texture.color.r, texture.color.g, texture.color.b, a);
		if (text != null)
			text.color = new Color(text.color.r, text.color.g, text.color.b, a);
		if (renderer != null)
			renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, a);
	}
}
