using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Menu button handler that leaves the menu for the scene named Photon.
/// </summary>
public class Mainmenus : MonoBehaviour {

	public Mainmenus(){
		
	}

	public void onStart(){

		SceneManager.LoadScene("Photon");

	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
