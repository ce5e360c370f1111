/*
 * Moves the storm centre by a random offset of up to maxValueForRandom on x and z. It then waits
 * for the storm eye flag plus startTime and shows the shield. Non-master clients loop, copying the
 * area's start radius. The master shrinks the radius by iterationDecrease whenever the area is not
 * already decreasing, waiting waitTime between steps.
 */
using UnityEngine;
using System.Collections;

public class StormEyeController : MonoBehaviour {
	public AreaChange changeArea;
	public bool startedWorking = false;
	public float startRadius = 160.0f;
	public float decreaseSpeed = 0.1f;
	public float iterationDecrease = 20.0f;
	public float startTime = 3;
	public float waitTime = 5;
	public float maxValueForRandom = 30;
	// Use this for initialization
	void Start () {
		float zOffset = Random.Range (-1 * maxValueForRandom, maxValueForRandom);
		float xOffset = Random.Range (-1 * maxValueForRandom, maxValueForRandom);
		changeArea.centrePoint.localPosition = new Vector3 (xOffset, changeArea.centrePoint.localPosition.y, zOffset);
		StartCoroutine (controller ());
	}
	IEnumerator controller(){
		while (!GameConstants.shouldStartStormEye) {
			yield return new WaitForSeconds (1);
		}
		yield return new WaitForSeconds (startTime);
		changeArea.stormShield.SetActive (true);
		while (!PhotonNetwork.isMasterClient) {
			startRadius = changeArea.startRadius;
			yield return new WaitForSeconds (1);
		}
		startedWorking = true;
		while (startRadius > 0) {
			if (!changeArea.startDecreasing) {
				changeArea.startDecreasingRadius (startRadius, decreaseSpeed, iterationDecrease);
				// Starting at 160 with steps of 20, this makes eight shrink calls, at 160, 140 and
				// so on down to 20, before reaching 0 ends the loop.
				startRadius = startRadius - iterationDecrease;
				yield return new WaitForSeconds (waitTime);
            } else {
				yield return new WaitForSeconds (1);
			}
		}
	}
}
