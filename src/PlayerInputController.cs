/*
 * Holds one player's input as named axes plus five button flags. On the owning client, Update
 * copies them every frame from the global InputManager. On other clients they keep what the
 * setters wrote, which PlayerNetworkController fills from the network stream, so gameplay reads
 * both kinds of copy through the same API.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Utility;

public class PlayerInputController : MonoBehaviour
{

    private List<InputManager.Axis> listOfAxis;

    private bool isDive = false;
    private bool isPunch = false;
    private bool isBlock = false;
    private bool isJump = false;
    private bool isFiring = false;

    public bool isLocal = false;

    // Use this for initialization
    IEnumerator Start()
    {
        // For the first second isLocal is false even on the owner. At that point the list is
        // replaced with a new empty one, dropping any axes set earlier.
        yield return new WaitForSeconds(1);

        PhotonView p_view = gameObject.GetComponent<PhotonView>();

        isLocal = p_view.isMine;
        listOfAxis = new List<InputManager.Axis>();
    }

    private bool isListOfAxisContainsName(string name)
    {
        foreach (InputManager.Axis axis in listOfAxis)
        {
            if (axis.name.Equals(name))
            {
                return true;
            }
        }

        return false;
    }

    public int getAxisCount()
    {
        if (listOfAxis != null)
            return listOfAxis.Count;
        return 0;
    }

    public List<InputManager.Axis> getAllAxis()
    {
        return listOfAxis;
    }

    /// <summary>
    /// Creates the list on first use and adds a missing name with value 0, then writes the value to
    /// every entry of that name; SetAxis("Vertical", 1) on an empty list leaves one entry, Vertical
    /// = 1.
    /// </summary>
    public void SetAxis(string name, float value)
    {
        if (listOfAxis == null)
            listOfAxis = new List<InputManager.Axis>();

        if (isListOfAxisContainsName(name) == false)
        {
            InputManager.Axis newAxis = new InputManager.Axis();
            newAxis.name = name;
            newAxis.value = 0;

            listOfAxis.Add(newAxis);
        }

        foreach (InputManager.Axis axis in listOfAxis)
        {
            if (axis.name.Equals(name))
            {
                axis.value = value;
            }
        }
    }

    /// <summary>
    /// Returns 0 when there is no list or the name is unknown; with duplicate names, the last entry
    /// wins.
    /// </summary>
    public float GetAxis(string name)
    {
        float value = 0;

        if (listOfAxis == null)
            return value;

        foreach (InputManager.Axis axis in listOfAxis)
        {
            if (axis.name.Equals(name))
            {
                value = axis.value;
            }
        }

        return value;
    }

    public bool IsDive
    {
        get
        {
            return isDive;
        }
        set
        {
            isDive = value;
        }
    }
    public bool IsPunch
    {
        get
        {
            return isPunch;
        }
        set
        {
            isPunch = value;
        }
    }

    public bool IsBlock
    {
        get
        {
            return isBlock;
        }
        set
        {
            isBlock = value;
        }
    }

    public bool IsJump
    {
        get
        {
            return isJump;
        }
        set
        {
            isJump = value;
        }
    }

    public bool IsFiring
    {
        get
        {
            return isFiring;
        }
        set
        {
            isFiring = value;
        }
    }


    void Update()
    {

        if (isLocal)
        {
            // The owner takes whatever list InputManager.getAllAxis returns, replacing any axes
            // set through SetAxis.
            listOfAxis = InputManager.getAllAxis();

            isPunch = InputManager.IsPunch;
            isBlock = InputManager.IsBlock;
            isJump = InputManager.IsJump;
            isFiring = InputManager.IsFiring;
            isDive = InputManager.IsDive;
        }
    }
}
