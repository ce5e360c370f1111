/*
 * After every frame, casts a ray up to 50 units forward from this object. When it hits something
 * tagged NPC, the crosshair moves above that target, turns red and scales with distance. Otherwise
 * it returns to defaultPos's position and scale and turns white.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RaycasrController : MonoBehaviour
{
    RaycastHit hit;
    Ray ray;
    public GameObject crossHair;
    public GameObject defaultPos;
    public SpriteRenderer crosshair;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(DoRayCast());
    }



    // Update is called once per frame
    void Update()
    {

    }

    public IEnumerator DoRayCast()
    {

        while (true)
        {
            yield return new WaitForEndOfFrame();
            if (Physics.Raycast(gameObject.transform.position, transform.forward, out hit, 50))
            {

                if (hit.collider.gameObject.tag.Equals("NPC"))
                {
                    crossHair.SetActive(true);
                    // Uses the target's pivot, not the hit point, raised by 1.5 units.
                    Vector3 pos = hit.collider.gameObject.transform.position;
                    pos.y += 1.5f;
                    crossHair.transform.position = pos;
                    crosshair.color = Color.red;
                    // Distance is measured from this object to the target's pivot.
                    CrossHairScale(Vector3.Distance(gameObject.transform.position, hit.collider.gameObject.transform.position));
                }
                else
                {
                    crossHair.transform.localScale = defaultPos.transform.localScale;
                    crossHair.transform.position = defaultPos.transform.position;
                    crosshair.color = Color.white;
                }

            }
            else
            {
                crossHair.transform.localScale = defaultPos.transform.localScale;
                crossHair.transform.position = defaultPos.transform.position;
                crosshair.color = Color.white;
            }
        }

    }

    public void CrossHairScale(float distance)
    {
        Vector3 scale = crossHair.transform.localScale;

        // Beyond 20 units the scale is one tenth of the distance (35 gives 3.5); at 20 or closer
        // it is fixed at 2, so 21 gives 2.1.
        if (distance > 20)
            distance = distance / 10f;
        else
            distance = 2;

        scale.x = distance;
        scale.y = distance;
        scale.z = distance;

        crossHair.transform.localScale = scale;
    }

}
