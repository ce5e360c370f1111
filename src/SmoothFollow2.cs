/*
 * Third-person follow camera: each LateUpdate it orbits behind target at the current distance,
 * turned by the target's angles plus the externally set RotationX and RotationY, and looks at it.
 * toFiringFn swaps between run and firing presets for height and damping and eases distance
 * through a changeState coroutine, whose lockCo flag makes further switches wait until it ends.
 * Setting Free stops all following and RotateCamera.
 */
using System.Collections;
using Photon;
using UnityEngine;
using UnityEngine.UI;

public class SmoothFollow2 : MLSpace.BaseCamera
{
    [SerializeField]
    public Transform target;

    public float RotationX;

    public float RotationY;

    public GameObject firstPerson;

    public GameObject thirdPerson;

    private Transform currentLevelFinalCameraPosition;

    /// <summary>
    /// Working values copied from the run or firing presets; the inspector edits the presets
    /// instead.
    /// </summary>
    [HideInInspector]
    public float distance = 10.0f;
    [HideInInspector]
    public float height = 5.0f;

    public float fireDistance = 10.0f;
    public float firingHeight = 5.0f;

    public float runDistance = 10.0f;
    public float runHeight = 5.0f;
    public float toFireTime = 1.5f;
    public float toRunTime = 1.5f;

    [HideInInspector]
    public float rotationDamping;

    public float rotationDampingRun;
    public float rotationDampingFiring;

    [HideInInspector]
    public float heightDamping;

    public float heightDampingRun;
    public float heightDampingFiring;

    public bool Free;

    public bool isTutorial;

    public Text Height, Distance;

    private Transform cameraFailTransform;

    bool isFiring;
    /// <summary>
    /// True while changeState runs; toFiringFn ignores calls meanwhile, so the caller must call
    /// again after the transition for a state change made during it to apply.
    /// </summary>
    bool lockCo;

    bool end;

    float StartMousePoint;

    float EndMousePoint;






    public void FiringZoomOut()
    {
    }

    public void FiringZoomInn()
    {
    }

    public void toFiringFn(bool firingStatus)
    {
        //If I am in Player is Firing
        if (!lockCo && firingStatus && !isFiring)
        {
            isFiring = true;

            height = firingHeight;
            heightDamping = heightDampingFiring;
            rotationDamping = rotationDampingFiring;

            // Passes distance as the start value so the ease begins at the camera's present
            // distance.
            StartCoroutine(changeState(distance, fireDistance, toFireTime));
        }
        else
        if (!lockCo && !firingStatus && isFiring)
        {
            isFiring = false;

            height = runHeight;
            heightDamping = heightDampingRun;
            rotationDamping = rotationDampingRun;
            StartCoroutine(changeState(distance, runDistance, toRunTime));
        }
    }

    IEnumerator changeState(float currentVal, float destVal, float duration)
    {
        lockCo = true;

        float elapsed = 0.0f;
        while (elapsed < duration)
        {
            // Linear ease, e.g. from 10 to 6 over 1.5 s gives 8 at 0.75 s; the assignment after
            // the loop snaps to destVal since elapsed rarely lands exactly on duration.
            distance = Mathf.Lerp(currentVal, destVal, elapsed / duration);
            elapsed += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        distance = destVal;

        lockCo = false;
    }



    // Use this for initialization
    void Start()
    {
        
        // After 3.6 s height damping becomes 100, so at 60 fps the Lerp factor is about 1.67,
        // clamped to 1, and height snaps to target; a later toFiringFn call restores a preset
        // value.
        Invoke("HeightDampingValue" ,3.6f);
        distance = runDistance;
        height = runHeight;
        heightDamping = heightDampingRun;
        rotationDamping = rotationDampingRun;
    }

    public void HeightDampingValue()
    {

        heightDamping = 100.0f;
       
       
    }

    // Update is called once per frame
    void LateUpdate()
    {

        if (!target)
            return;
        resetY();

        float wantedAngleX = target.eulerAngles.x;

        float wantedAngleY = target.eulerAngles.y;

        float wantedHeight = target.position.y + height;

        float currentAngleX = transform.eulerAngles.x;

        float currentAngleY = transform.eulerAngles.y;

        float currentHeight = transform.position.y;

        if (!Free)
        {

            // Yaw follows more slowly than pitch: factors 2 and 5 per second of frame time.
            currentAngleY = Mathf.LerpAngle(currentAngleY, wantedAngleY + RotationY, 2.0f * Time.deltaTime);

            currentAngleX = Mathf.LerpAngle(currentAngleX, wantedAngleX + RotationX, 5.0f * Time.deltaTime);
        }

        if (!Free)
        {
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        }





        Quaternion currentRotation = Quaternion.Euler(currentAngleX, currentAngleY, 0);
        if (!Free)
        {
            transform.position = target.position;
            // Places the camera distance units behind target along the blended rotation.
            transform.position -= currentRotation * Vector3.forward * distance;
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        }

        if (!Free)
        {
            transform.LookAt(target);
        }

    }
    /// <summary>
    /// Keeps RotationY within plus or minus 180 by jumping, not wrapping: 190 becomes -180 and 400
    /// becomes 0.
    /// </summary>
    void resetY(){
		if (RotationY > 360) {
			RotationY = 0;
		} else if (RotationY < -360) {
			RotationY = 0;
		}

		if (RotationY > 180) {
			RotationY = -180;
		}
		if (RotationY < -180) {
			RotationY = 180;
		}
	}



    public void RotateCamera()
    {
        if (!Free)
        {
            // Adds the Mouse X axis at 150 degrees per second to the local yaw.
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y + UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Mouse X") * 150 * Time.deltaTime, transform.localEulerAngles.z);
        }

    }

    private void ShowNextTutorial()
    {
    }

    public override void switchTargets(Transform newTarget, float speed = 1)
    {
    }

    bool m_AdditiveRot;
	/// <summary>
	/// Setting it captures the current local or world pitch and yaw into the running totals.
	/// </summary>
	public override bool additiveRotation { 
		get { return m_AdditiveRot;}
		set{
			m_AdditiveRot = value;
			if(m_AdditiveRot){
				Vector3 euler = transform.localRotation.eulerAngles;
				m_totalXAngleDeg = euler.x;
				m_totalYAngleDeg = euler.y;
			}
			else
			{
				Vector3 euler = transform.rotation.eulerAngles;
				m_totalXAngleDeg = euler.x;
				m_totalYAngleDeg = euler.y;
			}
		}
	}
	float m_totalXAngleDeg, m_totalYAngleDeg;
}
