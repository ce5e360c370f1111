using UnityEngine;
using System.Collections;
using UnityEngine.Audio;

public class BotSFX : MonoBehaviour
{

	public AudioSource vocal;

	// Use this for initialization
	void Start ()
	{
		StartCoroutine (PlayVocals ());
	}

	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
	/// The random first delay staggers the bots. Each repeat waits the clip length plus 1.1–2.1 s,
	/// so plays don't overlap.
	/// </summary>
	IEnumerator PlayVocals ()
	{
		yield return new WaitForSeconds (Random.Range (0.2f, 1.5f));
		while (true) {
			vocal.Play ();
			yield return new WaitForSeconds (vocal.clip.length + Random.Range (1.1f, 2.1f));
		}
	}

}
