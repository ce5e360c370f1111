// Stand-in for iTween: moves an object along a path of points on the engine's clock.
using System;
using System.Collections;
using UnityEngine;

// As in iTween, the running tween is an iTween component on the moved object.
public class iTween : MonoBehaviour
{
	public enum LoopType { none, loop, pingPong }

	Vector3[] points;
	float time, elapsed;
	bool local;
	LoopType loop;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	// Like iTween's default "movetopath", the move starts from where the object is.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.local = args["islocal"] is bool && (bool)args["islocal"];
		tween.loop = args["looptype"] is LoopType ? (LoopType)args["looptype"] : LoopType.none;
		tween.time = Math.Max(Convert.ToSingle(args["time"] ?? 1f), 0.0001f);
		Vector3[] path = (Vector3[])args["path"];
		tween.points = new Vector3[path.Length + 1];
		tween.points[0] = tween.local ? target.transform.localPosition : target.transform.position;
		path.CopyTo(tween.points, 1);
	}

	void Update()
	{
		// A copy made by Instantiate carries no tween.
		if (points == null)
		{
			Destroy(this);
			return;
		}
		elapsed += Time.deltaTime;
		float k = elapsed / time;
		if (loop == LoopType.loop)
		{
			k %= 1f;
		}
		else if (loop == LoopType.pingPong)
		{
			k %= 2f;
			k = k > 1f ? 2f - k : k;
		}
		k = Math.Min(k, 1f);
		if (local)
		{
			transform.localPosition = PointAt(k);
		}
		else
		{
			transform.position = PointAt(k);
		}
		if (loop == LoopType.none && k >= 1f)
		{
			Destroy(this);
		}
	}

	// The point at fraction k of the path's length.
	Vector3 PointAt(float k)
	{
		float length = 0f;
		for (int i = 1; i < points.Length; i++)
		{
			length += (points[i] - points[i - 1]).magnitude;
		}
		float left = k * length;
		for (int i = 1; i < points.Length; i++)
		{
			float step = (points[i] - points[i - 1]).magnitude;
			if (left <= step && step > 0f)
			{
				return points[i - 1] + (points[i] - points[i - 1]) * (left / step);
			}
			left -= step;
		}
		return points[points.Length - 1];
	}
}
