using UnityEngine;

/// <summary>
/// While enabled, pulses its object's scale around its own size; disabled, restores that size.
/// </summary>
public class TransitionScale : MonoBehaviour
{
	public float amplitude = 0.1f;
	public float speed = 6f;

	private Vector3 baseScale;
	private float startTime;

	private void OnEnable()
	{
		baseScale = transform.localScale;
		startTime = Time.time;
	}

	private void Update()
	{
		transform.localScale = baseScale * (1f + amplitude * Mathf.Sin((Time.time - startTime) * speed));
	}

	private void OnDisable()
	{
		transform.localScale = baseScale;
	}
}
