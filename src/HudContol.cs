/*
 * Maps on-screen button presses to InputManager flags, true on press and false on release, and
 * requests the player's leaderboard score two seconds after start.
 */
using UnityEngine;
using UnityStandardAssets.Utility;

public class HudContol : MonoBehaviour
{
    public LeaderBoardData LBData;

	// Use this for initialization
	void Start ()
	{
        // Invoked by method name, so renaming LeaderBoardCall stops this call without a compile
        // error.
        Invoke("LeaderBoardCall", 2);
    }
	
	// Update is called once per frame
	void Update ()
	{

	}

    void LeaderBoardCall()
    {
        LeaderBoardManager.Instance.GetPlayerScore();
    }
    //Dive
    public void OnDiveDown()
    {
        // Stays true until OnDiveUp runs, so each down handler needs its up handler wired.
        InputManager.IsDive = true;
    }
    public void OnDiveUp()
    {
        InputManager.IsDive = false;
    }
    //Punch
    public void OnPunchDown()
    {
        InputManager.IsPunch = true;
    }
    public void OnPunchUp()
    {
        InputManager.IsPunch = false;
    }

    //Block
    public void OnBlockDown()
    {
        InputManager.IsBlock = true;
    }
    public void OnBlockUp()
    {
        InputManager.IsBlock = false;
    }
    //Jump
    public void	OnJumpButtonUp(){

		InputManager.IsJump = false;

	}

	public void	OnJumpButtonDown(){
        InputManager.IsJump = true;
    }

    public void OnFiringButtonDown()
    {
        InputManager.IsFiring = true;
    }

    public void OnFiringButtonUp()
    {
        InputManager.IsFiring = false;
    }

}
