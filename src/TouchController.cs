/*
 * Turns the player's yaw and the follow camera's pitch from drag gestures. This only happens while
 * the swipe preference is 1 and a touch on the player is active, between PlayerTouchStart and
 * PlayerTouchEnd. The drag handler is hooked three seconds after start, once the Player-tagged
 * object is looked up.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TouchController : MonoBehaviour {
	public float swipeSpeed = 10;
	public DragRecognizer drag;
	public GameObject player;
	public SmoothFollow2 playerFollowScript;
	private float swipeOffSet = 10.0f;
	private bool isPlayerTouch = false;

	IEnumerator Start () {
		yield return new WaitForSeconds(3);
		player = GameObject.FindGameObjectWithTag ("Player");
		drag.OnGesture += OnDrag;
	}
	void Update(){
	}
	public void OnDrag(DragGesture gesture){
		if (player == null) {
			player = GameObject.FindGameObjectWithTag ("Player");
		}
		if (PreferenceManager.getIsPlayerSwipe () == 1 && isPlayerTouch) {
			if (GameConstants.movementTutorial == 1) {
				GameConstants.isSwipe = true;
			}
			if (player == null) {
				return;
			}
			Vector3 eular = player.transform.eulerAngles;
			// Yaw eases toward its current value plus the horizontal drag delta, by ten times the
			// fixed timestep on each event.
			player.transform.rotation = Quaternion.Lerp (player.transform.rotation, Quaternion.Euler (eular.x, eular.y + gesture.DeltaMove.x, eular.z), Time.fixedDeltaTime * 10);
			if (gesture.DeltaMove.y < 0) {
				// Mathf.Lerp clamps its factor to 1, so the result is the stepped value. A
				// downward drag adds swipeSpeed, then the value is clamped to 0–40; for example,
				// 35 plus 10 gives 40.
				playerFollowScript.RotationX = Mathf.Clamp (Mathf.Lerp (playerFollowScript.RotationX, playerFollowScript.RotationX = playerFollowScript.RotationX + swipeSpeed, swipeOffSet), 0, 40);
			}
			if (gesture.DeltaMove.y > 0) {
				playerFollowScript.RotationX = Mathf.Clamp (Mathf.Lerp (playerFollowScript.RotationX, playerFollowScript.RotationX = playerFollowScript.RotationX - swipeSpeed, swipeOffSet), 0, 40);
			}
		}
	}

	public void PlayerTouchStart(){
		isPlayerTouch = true;
	}
	public void PlayerTouchEnd(){
		isPlayerTouch = false;
	}
}
