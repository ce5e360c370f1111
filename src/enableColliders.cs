using UnityEngine;

/// <summary>
/// At start, turns on the tutorial trigger for the selected level if that tutorial is not yet
/// stored as complete.
/// </summary>
public class enableColliders : MonoBehaviour {
    public GameObject collider1;
    public GameObject collider2;
    public GameObject collider3;
    public int[] enableLevels;
	void Start () {
        for (int i = 0; i < enableLevels.Length; i++)
        {



            // Only entries equal to selectedLevel can match. With enableLevels holding 1 and
            // selectedLevel 1, collider1 turns on only while the movement preference is not 1, and
            // the other entries change nothing.
            if (enableLevels[i] == 1 && GameConstants.selectedLevel == enableLevels[i] && PreferenceManager.getMovementTutorial() != 1)
            {
                collider1.SetActive(true);
            }
            else if (enableLevels[i] == GameConstants.punchTutorial && GameConstants.selectedLevel == enableLevels[i] && PreferenceManager.getPunchTutorial() != 1)
            {
                collider2.SetActive(true);
            }
            else if (enableLevels[i] == GameConstants.firingTutorial && GameConstants.selectedLevel == enableLevels[i] && PreferenceManager.getShootingTutorial() != 1)
            {
                collider3.SetActive(true);
            }
            
        }

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
