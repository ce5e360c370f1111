/*
 * Drives a timed explosive. Start schedules Explode after 2.8 seconds; Explode hides the body,
 * plays the sound and particles, and grows the trigger collider over ten frames. The object is
 * destroyed 1.5 seconds later, about 4.3 seconds after spawn. Trigger contacts pass attackerObj to
 * NPC or player scripts.
 */
using UnityEngine;
using System.Collections;
using MLSpace;

public class RpgController : MonoBehaviour
{
    public GameObject body;
    public GameObject explosionParticle;
    public bool IsBullet;
    public GameObject attackerObj;
    public AudioSource explosionSound;
    public BoxCollider collider;
    public float damage = 3f;
    public float timeOut = 5f;

    void Start()
    {
        // Invoke looks up the method by its string name, so renaming Explode breaks the timer
        // without a compile error.
        Invoke("Explode", 2.8f);
    }

    void OnTriggerEnter(Collider target)

    {        
        // An NPC hit also hides the body, while a Player hit passes a fixed 100.0f argument and
        // leaves the body visible.
        if (target.gameObject.tag.Equals("NPC"))
        {
            target.gameObject.GetComponent<NPCScript>().EnemyHitWithGernade(attackerObj);
            body.SetActive(false);
        }
        if (target.gameObject.tag.Equals("Player"))
        {
            target.gameObject.GetComponent<PlayerControl>().EnemyHitWithGernade(attackerObj,100.0f);
        }
    }

    private void KillObject()
    {
        ParticleEmitter particleInChilds = GetComponentInChildren<ParticleEmitter>();
        if (particleInChilds != null)
        {
            particleInChilds.emit = false;
        }

        ParticleAnimator particleAnimInChilds = GetComponentInChildren<ParticleAnimator>();
        if (particleAnimInChilds != null)
        {
            particleAnimInChilds.autodestruct = true;
        }

        // Detaching first lets the child objects, such as the particles, outlive the Destroy on
        // the next line.
        transform.DetachChildren();
        Destroy(gameObject);
    }

    private void Explode()
    {
        body.SetActive(false);
        explosionSound.Play();
        explosionParticle.SetActive(true);
        StartCoroutine(ColliderSizeUp());
        Invoke("DestroyGernade",1.5f);

    }
    void DestroyGernade()
    {
        Destroy(this.gameObject);
    }
    public IEnumerator ColliderSizeUp()
    {
        // Each of the ten steps waits for the end of a frame and adds 1 to every axis, so a 1x1x1
        // box ends at 11x11x11.
        collider.enabled= true;
        for(int i=0;i<10;i++)
        {
            yield return new WaitForEndOfFrame();
            Vector3 size= collider.size;
            size.x=size.x+1f;
            size.y=size.y+1f;
            size.z=size.z+1f;
            collider.size = size;

        }
    }

}
