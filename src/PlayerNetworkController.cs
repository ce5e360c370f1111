/*
 * Synchronises one player object through Photon's observed stream. The writer sends weapon index,
 * axes and five button flags; the master also sends storm settings, game start time and alive
 * count. Each reader applies these to its copy's gun, input controller, AreaChange and
 * GameConstants. Reads must match writes exactly in order and type, so each optional block starts
 * with a bool, and values are read into temporaries even when no AreaChange exists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Utility;

[RequireComponent(typeof(PhotonView))]
public class PlayerNetworkController : Photon.MonoBehaviour, IPunObservable
{
    public MLSpace.Stats stat;
    public MLSpace.HealthUI health;
    MultiplayerUIController mulUI;

    public InventoryGunController gunController;
    public MLSpace.NPCScript npc;
    public PlayerInputController inputController;

    private List<InputManager.Axis> listOfAxis;

    AreaChange areaChangeStormEye;

    void Awake()
    {
        initialHealth = stat.health;
    }

    // Use this for initialization
    void Start()
    {
        areaChangeStormEye = FindObjectOfType<AreaChange>();
        mulUI = FindObjectOfType<MultiplayerUIController>();
    }

    bool isMaster = false;

    float axisValue = 0;

    float x = 0, y = 0, z = 0;
    float tempVal;
    bool tempValbool;

    #region variables
    string axisName = "Test";

    float px = 0;
    float py = 0;
    float pz = 0;
    float rx = 0;
    float ry = 0;
    float rz = 0;

    float initialHealth = 0;
    #endregion

    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            // Item order here is the contract the else branch reads back.
            stream.SendNext(gunController.currentIndex);
            broadCastAxis(stream, info);

            stream.SendNext(inputController.IsPunch);
            stream.SendNext(inputController.IsBlock);
            stream.SendNext(inputController.IsJump);
            stream.SendNext(inputController.IsFiring);
            stream.SendNext(inputController.IsDive);

            // The master with an AreaChange sends true followed by seven values (three floats,
            // three position floats, one bool); all other writers send only false.
            if (PhotonNetwork.isMasterClient && areaChangeStormEye != null)
            {
                stream.SendNext(true);
                stream.SendNext(areaChangeStormEye.startRadius);
                stream.SendNext(areaChangeStormEye.decreaseLimit);
                stream.SendNext(areaChangeStormEye.decreaseSpeed);

                stream.SendNext(areaChangeStormEye.centrePoint.position.x);
                stream.SendNext(areaChangeStormEye.centrePoint.position.y);
                stream.SendNext(areaChangeStormEye.centrePoint.position.z);

                stream.SendNext(areaChangeStormEye.startDecreasing);

            }
            else
            {
                stream.SendNext(false);
            }

            // This second flag is independent of the storm block, so the master sends its timing
            // data even without an AreaChange.
            if (PhotonNetwork.isMasterClient)
            {
                stream.SendNext(true);
                stream.SendNext(GameConstants.gameStartTime);
                stream.SendNext(GameConstants.aliveCount);
            }
            else
            {
                stream.SendNext(false);
            }
        }
        else
        {
            gunController.SetWeaponBasedOnIndex((int)stream.ReceiveNext());

            setAxis(stream, info);

            inputController.IsPunch = (bool)stream.ReceiveNext();
            inputController.IsBlock = (bool)stream.ReceiveNext();
            inputController.IsJump = (bool)stream.ReceiveNext();
            inputController.IsFiring = (bool)stream.ReceiveNext();
            inputController.IsDive = (bool)stream.ReceiveNext();

            // isMaster is reused for both flags; each read replaces the previous value.
            isMaster = (bool)stream.ReceiveNext();
            
            if (isMaster)
            {
                if (areaChangeStormEye != null)
                {
                    areaChangeStormEye.startRadius = (float)stream.ReceiveNext();
                    areaChangeStormEye.decreaseLimit = (float)stream.ReceiveNext();
                    areaChangeStormEye.decreaseSpeed = (float)stream.ReceiveNext();
                }
                else
                {
                    // These reads discard values only to keep the stream aligned for the items
                    // that follow.
                    tempVal = (float)stream.ReceiveNext();
                    tempVal = (float)stream.ReceiveNext();
                    tempVal = (float)stream.ReceiveNext();
                }
                

                x = (float)stream.ReceiveNext();
                y = (float)stream.ReceiveNext();
                z = (float)stream.ReceiveNext();

                if (areaChangeStormEye != null)
                {
                    areaChangeStormEye.centrePoint.position = new Vector3(x, y, z);
                    // Receiving startDecreasing = true makes the local AreaChange Update respawn
                    // the shield and start shrinking it.
                    areaChangeStormEye.startDecreasing = (bool)stream.ReceiveNext();
                }
                else
                {
                    tempValbool = (bool)stream.ReceiveNext();
                }

            }

            isMaster = (bool)stream.ReceiveNext();
            if (isMaster)
            {
                GameConstants.gameStartTime = (int)stream.ReceiveNext();
                // Non-master clients overwrite their alive count with the master's each time, and
                // the UI shows that number.
                GameConstants.aliveCount = (int)stream.ReceiveNext();

                if(mulUI != null)
                {
                    mulUI.connectedCount.text = GameConstants.aliveCount.ToString();
                }
            }

            // Copies the received block flag to the NPC script of this copy.
            npc.blockState = inputController.IsBlock;

        }

    }

    /// <summary>
    /// Writes the count first, then name and value pairs; two axes give five items, e.g. 2,
    /// "Horizontal", 0.5, "Vertical", 1. A null list sends only 0.
    /// </summary>
    void broadCastAxis(PhotonStream stream, PhotonMessageInfo info)
    {
        listOfAxis = inputController.getAllAxis();

        int totalAxisCount = 0;

        if (listOfAxis != null)
        {
            totalAxisCount = listOfAxis.Count;
            stream.SendNext(totalAxisCount);
            for (int i = 0; i < totalAxisCount; i++)
            {
                stream.SendNext(listOfAxis[i].name);
                stream.SendNext(listOfAxis[i].value);
            }
        }
        else
        {
            stream.SendNext(totalAxisCount);
        }

    }

    void setAxis(PhotonStream stream, PhotonMessageInfo info)
    {
        // Reads the count, then that many pairs; SetAxis adds any names not yet known.
        int totalAxisCount = (int)stream.ReceiveNext();
        for (int i = 0; i < totalAxisCount; i++)
        {
            axisName = (string)stream.ReceiveNext();
            axisValue = (float)stream.ReceiveNext();

            inputController.SetAxis(axisName, axisValue);
        }
    }
}
