/*
 * Spins the object each physics step about a chosen local axis at speed degrees per second. A
 * first-aid bag also pulses its scale with LeanTween, going to 1.3 times its start size over half
 * a second and back, forever.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{

    public enum Directions { UP, DOWN, LEFT, RIGHT, FORWARD, BACK, ALL }

    public Directions Direction;
    public bool isFirstAidBag;

    public float speed = 100f;

    float AnimationScale = 1.3f;
    float AnimationDuration = .5f;

    // Use this for initialization
    void Start()
    {
        if(isFirstAidBag)
        {
            LeanTween.scale(gameObject, gameObject.transform.localScale * AnimationScale, AnimationDuration).setLoopPingPong();
        }
        
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (Direction == Directions.UP)
            transform.localRotation *= Quaternion.AngleAxis(speed * Time.deltaTime, Vector3.up);

        else if (Direction == Directions.DOWN)
            transform.localRotation *= Quaternion.AngleAxis(speed * Time.deltaTime, Vector3.down);

        else if (Direction == Directions.LEFT)
            transform.localRotation *= Quaternion.AngleAxis(speed * Time.deltaTime, Vector3.left);

        else if (Direction == Directions.RIGHT)
            transform.localRotation *= Quaternion.AngleAxis(speed * Time.deltaTime, Vector3.right);

        else if (Direction == Directions.FORWARD)
            transform.localRotation *= Quaternion.AngleAxis(speed * Time.deltaTime, Vector3.forward);

        else if (Direction == Directions.BACK)
            transform.localRotation *= Quaternion.AngleAxis(speed * Time.deltaTime, Vector3.back);

        else if (Direction == Directions.ALL)
            transform.localRotation *= Quaternion.AngleAxis(speed * Time.deltaTime, Vector3.one);
    }
}
