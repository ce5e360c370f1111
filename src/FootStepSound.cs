using UnityEngine;



public class FootStepSound : MonoBehaviour {

    public AudioSource Footstep;
    public AudioClip[] FootstepSound;
    
    // Use this for initialization
    void Start() {

    }
	
	// Update is called once per frame
	void Update () {
		
	}



    /// <summary>
    /// Called from animation events. FootstepSound needs index 0 for left and 1 for right, and
    /// PlayOneShot lets steps overlap.
    /// </summary>
    public void LeftFootDownEvent()
    {
        
        Footstep.PlayOneShot(FootstepSound[0]);
    }

    public void RightFootDownEvent()
    {

        Footstep.PlayOneShot(FootstepSound[1]);
    }

}
