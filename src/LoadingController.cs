/*
 * Before five levels are played it forces the next unplayed level, then loads the gameplay scene
 * with whatever level is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingController : MonoBehaviour
{
	private void Start()
	{
		if (PreferenceManager.getLevelsPlayed() < 5)
		{
			GameConstants.selectedLevel = PreferenceManager.getLevelsPlayed() + 1;
		}

		SceneManager.LoadScene("TutorialMode");
	}

	private void Update()
	{
	}

}
