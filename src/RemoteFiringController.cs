/*
 * Switches gun firing on and off for a player copy and clears gunTaken when firing stops. Two
 * seconds after Start it disables itself on the owning client.
 */
using UnityEngine;

public class RemoteFiringController : MonoBehaviour
{

    public InventoryGunController gunController;
    public bool firingController;
    public PhotonView p_view;

    MLSpace.PlayerControl pl_control;

    // Use this for initialization
    void Start()
    {
        Invoke("isRemote", 2);
        pl_control = GetComponent<MLSpace.PlayerControl>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void startFiring()
    {
        gunController.firingStatus(true);
    }

    void stopFiring()
    {
        gunController.firingStatus(false);
        pl_control.gunTaken = false;
    }

    void isRemote()
    {
        if (p_view.isMine)
            this.enabled = false;
    }
}
