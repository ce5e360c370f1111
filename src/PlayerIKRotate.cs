/*
 * After animation each frame, turns the chest bone toward target, then applies offset as an extra
 * local rotation.
 */
using UnityEngine;

public class PlayerIKRotate: MonoBehaviour {

public GameObject target;

public Animator playerAnimator;

public Vector3 offset;

private Transform chest;

	void Start()
	{
		chest = playerAnimator.GetBoneTransform (HumanBodyBones.Chest);
	}

	void LateUpdate()
	{
		chest.LookAt (target.transform);

		chest.rotation = chest.rotation * Quaternion.Euler (offset);


	}
}
