// Stand-in for LeanTween: tweens an object's local position or scale frame by frame on the engine's clock.
using System;
using UnityEngine;

/// <summary>
/// Only ping-pong looping is settable here; real LeanTween's LTDescr also sets easing, delays and
/// callbacks.
/// </summary>
public class LTDescr
{
	internal bool pingPong;

	public LTDescr setLoopPingPong()
	{
		pingPong = true;
		return this;
	}
}

public static class LeanTween
{
	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
	{
		return Tween(gameObject, false, 7, to, time);
	}

	public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
	{
		return Tween(gameObject, false, 1, new Vector3(to, 0f, 0f), time);
	}

	public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
	{
		return Tween(gameObject, false, 2, new Vector3(0f, to, 0f), time);
	}

	public static LTDescr moveLocalZ(GameObject gameObject, float to, float time)
	{
		return Tween(gameObject, false, 4, new Vector3(0f, 0f, to), time);
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		return Tween(gameObject, true, 7, to, time);
	}

	static LTDescr Tween(GameObject gameObject, bool scale, int axes, Vector3 to, float time)
	{
		// Each tween is a component on its own object here; real LeanTween updates all tweens from
		// one manager object.
		LeanTweenRunner runner = gameObject.AddComponent<LeanTweenRunner>();
		runner.Begin(scale, axes, to, Math.Max(time, 0.0001f));
		return runner.descr;
	}
}

// One running tween; it lives on the tweened object, so it ends with it.
class LeanTweenRunner : MonoBehaviour
{
	internal readonly LTDescr descr = new LTDescr();
	bool scale;
	int axes;
	Vector3 from, to;
	float time, elapsed;

	internal void Begin(bool scale, int axes, Vector3 to, float time)
	{
		this.scale = scale;
		this.axes = axes;
		this.to = to;
		this.time = time;
		from = scale ? transform.localScale : transform.localPosition;
	}

	void Update()
	{
		// A copy made by Instantiate carries no tween.
		if (time == 0f)
		{
			Destroy(this);
			return;
		}
		elapsed += Time.deltaTime;
		float k = elapsed / time;
		if (descr.pingPong)
		{
			k %= 2f;
			k = k > 1f ? 2f - k : k;
		}
		k = Math.Min(k, 1f);
		Vector3 at = from + (to - from) * k;
		Vector3 v = scale ? transform.localScale : transform.localPosition;
		v.x = (axes & 1) != 0 ? at.x : v.x;
		v.y = (axes & 2) != 0 ? at.y : v.y;
		v.z = (axes & 4) != 0 ? at.z : v.z;
		if (scale)
		{
			transform.localScale = v;
		}
		else
		{
			transform.localPosition = v;
		}
		if (!descr.pingPong && k >= 1f)
		{
			Destroy(this);
		}
	}
}
