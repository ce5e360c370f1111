using UnityEngine;

/// <summary>
/// A gun: shows its firing effect and shoots the first thing in front of it within range, past
/// the shooter's own colliders; an NPC hit is told who shot it.
/// </summary>
public class FireController : MonoBehaviour
{
	public GameObject player;
	public AudioSource firingSound;
	public GameObject cylinder;
	public float range = 50f;

	public void setCylinder(bool on)
	{
		cylinder.SetActive(on);
	}

	public void fireBullets()
	{
		firingSound.Play();
		Vector3 origin = transform.position;
		float remainingRange = range;
		RaycastHit hit;
		while (Physics.Raycast(origin, transform.forward, out hit, remainingRange))
		{
			if (player == null || hit.collider.transform.IsChildOf(player.transform) == false)
			{
				if (hit.collider.CompareTag("NPC"))
				{
					hit.collider.GetComponent<MLSpace.NPCScript>().EnemyHitWithBullet(player);
				}
				return;
			}
			// The shooter's own collider: go on from just past it.
			remainingRange -= hit.distance + 0.01f;
			origin = hit.point + transform.forward * 0.01f;
		}
	}
}
