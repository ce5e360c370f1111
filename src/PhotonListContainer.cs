/*
 * Keeps a list of the network views on players and NPCs so that a spectator camera can be pointed
 * at one by its view ID. Rebuilds are debounced: refreshList schedules one two seconds ahead and
 * cancels any pending one. Each rebuild also puts the marker icon on every NPC's minimap item.
 */
using System.Collections.Generic;
using UnityEngine;

public class PhotonListContainer : MonoBehaviour {

	public List<PhotonView> p_views;
	public SmoothFollow2 smoothFol;
	public Sprite marker;

	void Start () {

		p_views = new List<PhotonView> ();

	 

	}

    /// <summary>
    /// Rebuilds the list from scratch; objects tagged Player or NPC without a PhotonView are left
    /// out.
    /// </summary>
    void doRefreshing()
    {
        p_views.Clear();

        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");

        foreach (GameObject player in players) {

            PhotonView pView = player.GetComponent<PhotonView>();

            if (pView)
                p_views.Add(pView);
        }

        GameObject[] npcs = GameObject.FindGameObjectsWithTag("NPC");

        foreach (GameObject npc in npcs)
        {

            PhotonView pView = npc.GetComponent<PhotonView>();

            if (pView)
                p_views.Add(pView);

            npc.GetComponent<bl_MiniMapItem>().SetIcon(marker);

        }

    }

    public void refreshList(){


        // Repeated calls within two seconds collapse into a single rebuild.
        CancelInvoke("doRefreshing");

        Invoke("doRefreshing", 2.0f);

    }

	public string startSpectating(string p_viewId){

		// This is returned when no view matches or the match has no PlayerController. The loop
		// does not stop at a match, so the last match decides the target.
		string playerName = "Null";

		for (int i = 0; i < p_views.Count; i++) {

			if (p_views [i].viewID.ToString () == p_viewId) {

				smoothFol.target = p_views [i].gameObject.transform;

				PlayerController pController = p_views [i].gameObject.GetComponent<PlayerController> ();

				if (pController) {

					playerName = pController.playerData.playerName;

				}

		
			}
		}

		return playerName;

	}

}
