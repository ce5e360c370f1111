using UnityEngine;

public class DisableHealParticle : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Deactivates 3 s after Start. Start runs only on the first enable, so re-enabling won't
		// schedule it again.
		Invoke ("DisableMe" , 3f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void DisableMe(){

		gameObject.SetActive (false);
	}
}
