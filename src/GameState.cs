using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameState : MonoBehaviour {
	public Text loadingLabel;
	private float endTime;

	// Use this for initialization
	void Start () {
		// The menu loads after a fixed 5 s, whatever the label shows.
		Invoke ("LoadMenuScene", 5f);
		endTime = Time.time + 5f;
	}
	
	// Update is called once per frame
	void Update () {
		// Time.time counts from app start, so this reads from 0 only when the scene opens at
		// startup. It then shows 50 % at 2.5 s.
		loadingLabel.text = string.Format ("Loading {0} %", Mathf.RoundToInt(Time.time / endTime * 100f));
	}

	void LoadMenuScene(){
		SceneManager.LoadScene("Menu");
	}
}
