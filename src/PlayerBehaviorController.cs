/*
 * Switches a spawned character between roles. setPlayerBehavior makes it the local player: it
 * enables its camera and registers it with the NPC manager and the menu manager. setNPCInfo turns
 * it into an NPC with its own animator, tag, red name and minimap icon.
 */
using UnityEngine;

public class PlayerBehaviorController : MonoBehaviour {

	public TextMesh name;
	public Camera orbitCamera;
	public MLSpace.PlayerControl playerControlScript;
	public MLSpace.TriggerManagement triggerMng;
    public MLSpace.NPCScript npc;
    public bl_MiniMapItem miniMapItem;
    public RuntimeAnimatorController npcAnimator;
	public GameObject aimCrossHair;
    bool isSandBoxPl;
		MLSpace.PlayerControl pl_control;

	public void setPlayerBehavior()
	{

		orbitCamera.enabled = true;
		GameObject Spawner = GameObject.FindGameObjectWithTag ("GameController");
		if (Spawner != null) {
			MLSpace.NPCManager npc_manager = Spawner.GetComponent<MLSpace.NPCManager> ();
			if(npc_manager)
			npc_manager.m_Player = this.gameObject.GetComponent<MLSpace.Player>();
		}

		PlayerController pController = this.gameObject.GetComponent<PlayerController>();

		MainMenuManger mainControl = FindObjectOfType<MainMenuManger>();

		InventoryGunController gunControl = this.gameObject.GetComponent<InventoryGunController>();

		if (mainControl) {

			mainControl.player = pController;

			mainControl.gunController = gunControl;

			// The first gun in the list goes to the inventory, so guns must hold at least one
			// entry.
			mainControl.inventoryController.weaponPickup (gunControl.guns [0]);

		}

	}

	public void gunTaken()
	{
		// The component is looked up once and cached for later calls.
		if(pl_control==null)
			pl_control = GetComponent<MLSpace.PlayerControl>();
		
		pl_control.gunTaken = true;
	}

	public void setDefaultBehavior()
	{
		triggerMng.enabled = true;
	}

    public void setNPCInfo()
    {
        GetComponent<Animator>().runtimeAnimatorController = npcAnimator;
        // The tag changes before the list refresh, so the delayed rebuild finds this object among
        // the NPCs.
        this.gameObject.tag = "NPC";
            npc.enabled = true;
            name.color = Color.red;
			MLSpace.NPCManager manager = FindObjectOfType<MLSpace.NPCManager> ();

			if (manager != null) {
				manager.resetNPCScriptData ();
			}

        miniMapItem.enabled = true;

        PhotonListContainer container = FindObjectOfType<PhotonListContainer>();

        if (container)
        {

			container.refreshList();

        }

		// Only the master client counts the new NPC, and only when its sandbox flag matches the
		// current mode.
		if (PhotonNetwork.isMasterClient) {

			PlayerController pController = GetComponent<PlayerController> ();

			if (pController) {

				if (pController.playerData.isSandBoxPl == GameConstants.sandBoxMode) {

					GameConstants.aliveCount++;
				}
			}
		}


    }

	public void EnableCrossHair(){

		aimCrossHair.SetActive (true);

	}
}
