using UnityEngine;

/// <summary>
/// Gives the live T of the scene (found again after a scene change), or a new GameObject with a T
/// when there is none.
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			// Unity's == null is also true for a destroyed instance.
			if (instance == null)
			{
				instance = FindObjectOfType<T>();
				if (instance == null)
				{
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return instance;
		}
	}
}
