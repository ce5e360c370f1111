// Stand-in for FingerGestures' drag recognizer: reports the frame's movement of a single moving touch.
using System;
using UnityEngine;

public class DragGesture
{
	public Vector2 DeltaMove;
}

public class DragRecognizer : MonoBehaviour
{
	public event Action<DragGesture> OnGesture;

	void Update()
	{
		if (Input.touchCount != 1 || OnGesture == null)
		{
			return;
		}
		Touch touch = Input.GetTouch(0);
		if (touch.phase == TouchPhase.Moved)
		{
			OnGesture(new DragGesture { DeltaMove = touch.deltaPosition });
		}
	}
}
