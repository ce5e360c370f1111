using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shrinks the storm shield's X and Z scale from startRadius toward decreaseLimit once
/// startDecreasing is set. It is set either locally through startDecreasingRadius or by the
/// master's network stream.
/// </summary>
public class AreaChange : MonoBehaviour
{
    [HideInInspector]
    public float radius;

    public Transform centrePoint;

    public GameObject stormShield;

    public GameObject borderPoint;

    public GameObject stormText;

    private bool isDecreasingSize = false;

    public bool startDecreasing = false;

    [HideInInspector]
    public float startRadius = 160;
    [HideInInspector]
    public float decreaseLimit = 150;

    [HideInInspector]
    public float decreaseSpeed = .1f;


    void Start()
    {
        StartCoroutine(StormEye());
    }

	/// <summary>
	/// This is for setting the variables of this script from outside libraries default values are
	/// startRadius = 160, decreaseLimit = 150, decreaseSpeed = .1f;
	/// </summary>
	/// <param name="m_startRadius">Starting radius</param>
	/// <param name="m_decreaseSpeed">Speed at which the storm shrinks</param>
	/// <param name="m_iterationDecrease">Amount subtracted from the starting radius to give the shrinking limit</param>
	public void startDecreasingRadius(float m_startRadius, float m_decreaseSpeed, float m_iterationDecrease)
    {
        startRadius = m_startRadius;
        decreaseSpeed = m_decreaseSpeed;
        // Example: startRadius 160 and an iteration decrease of 10 give a limit of 150, which
        // matches the defaults.
        decreaseLimit = startRadius - m_iterationDecrease;

        startDecreasing = true;
    }

    IEnumerator decreaseSizeCo()
    {
        isDecreasingSize = true;
        // Only X is tested. Z shrinks by the same step, so the two stay equal. The loop can end up
        // to one decreaseSpeed below the limit. At 0.1 per 0.1 s, 160 down to 150 takes about 10
        // seconds.
        while (stormShield.transform.localScale.x > decreaseLimit)
        {
            yield return new WaitForSeconds(0.1f);
            stormShield.transform.localScale = new Vector3(stormShield.transform.localScale.x - decreaseSpeed, stormShield.transform.localScale.y, stormShield.transform.localScale.z - decreaseSpeed);
        }
        isDecreasingSize = false;
        // Clearing the flag here stops Update from starting the shrink again.
        startDecreasing = false;
    }

    void spawnShield()
    {
        stormShield.transform.localScale = new Vector3(startRadius, stormShield.transform.localScale.y, startRadius);
        stormShield.transform.position = centrePoint.position;
    }

    public void setCentrePointPos(Vector3 pos)
    {
        centrePoint.position = pos;
    }

    // Update is called once per frame
    void Update()
    {
        // isDecreasingSize keeps a second coroutine from starting while one runs. spawnShield
        // resets the scale to startRadius each time a shrink begins.
        if (startDecreasing && !isDecreasingSize)
        {
            spawnShield();
            StartCoroutine(decreaseSizeCo());
        }
    }


    IEnumerator StormEye()
    {
        // The storm text shows only once sandBoxMode turns true, and then for one second.
        while (!GameConstants.sandBoxMode)
            yield return new WaitForEndOfFrame();

        stormText.SetActive(true);
        Invoke("DisableStormText", 1f);
    }

    public void DisableStormText()
    {
        stormText.SetActive(false);
    }
}
