/*
 * Spawns networked bots through PhotonNetwork, counts each in GameConstants.aliveCount and keeps
 * them supplied with targets. spawnBots places bots at random spawn points, assigns targets
 * through findTarget and starts botsObserver, which each second retargets any bot whose target is
 * null. For a master change, addBotInfo records each bot's target view ID and position, and
 * masterChangeSpawnBots rebuilds the bots from that list in order, then clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BotController : MonoBehaviour
{
    public MLSpace.NPCGuardZone guardZone;

    public PhotonListContainer realPlayers;

    public GameObject botPrefab;

    public MultiplayerUIController mulUI;

    public int noOfBotsToSpawn = 40;

    public GameObject[] botSpawnPoints;

    public List<BotBehaviorController> bots;

    private Transform spawnPoint;

    public bool targetIsBothBotAndRealPlayers;

    /// <summary>
    /// Filled by addBotInfo and read in insertion order by masterChangeSpawnBots, where entry i
    /// becomes bots[i].
    /// </summary>
    List<BotIDtargetIDPair> botIDTargetPair;

    /// <summary>
    /// Set by the first botsObserver to reach its loop, so later starts of that coroutine exit
    /// after their one-second wait instead of running a second loop.
    /// </summary>
    bool isobserverStarted;

    private void Start()
    {
        // Caps the setting at one bot per spawn point, e.g. 40 requested with 25 points gives 25.
        if (noOfBotsToSpawn > botSpawnPoints.Length)
        {
            noOfBotsToSpawn = botSpawnPoints.Length;
        }
        bots = new List<BotBehaviorController>();
        botIDTargetPair = new List<BotIDtargetIDPair>();
    }

    public void spawnBots(int botCount)
    {
        for (int i = 0; i < botCount; i++)
        {
            getSpawnPosition();
            GameObject spawnedBot = PhotonNetwork.Instantiate(botPrefab.name, spawnPoint.position, Quaternion.identity, 0);
            bots.Add(spawnedBot.GetComponent<BotBehaviorController>());
            GameConstants.aliveCount += 1;
        }

        // Runs after the loop so findTarget sees the full bots list when choosing bot targets.
        assignTarget();

        StartCoroutine(botsObserver());
    }

    public IEnumerator masterChangeSpawnBots()
    {
        // Cleared first so bots[i] below is the bot spawned for recorded entry i, matching the
        // index given to getGOForTarget.
        bots.Clear();

        yield return new WaitForSeconds(2);

        for(int i = 0; i < botIDTargetPair.Count; i++)
        {
            Vector3 pos;
            if (botIDTargetPair[i] == null)
            {
                getSpawnPosition();
                pos = spawnPoint.position;
            }
            else {
                pos = botIDTargetPair[i].botPosition;
            }


            GameObject spawnedBot = PhotonNetwork.Instantiate(botPrefab.name, pos, Quaternion.identity, 0);
            GameConstants.aliveCount += 1;
            bots.Add(spawnedBot.GetComponent<BotBehaviorController>());
            bots[i].setTarget(getGOForTarget(botIDTargetPair[i].targetPhotonId,i));
        }



        StartCoroutine(botsObserver());

        clearBotInfo();
    }

    GameObject getGOForTarget(int photonId,int botId)
    {
        for(int i = 0; i < realPlayers.p_views.Count; i++)
        {
            if(realPlayers.p_views[i].viewID == photonId)
            {
                return realPlayers.p_views[i].gameObject;
            }
        }

        // No real player has that view ID, so a fresh target is chosen for bot botId instead.
        return findTarget(botId);
    }

    public void addBotInfo(int targetID, Vector3 position)
    {
        botIDTargetPair.Add(new BotIDtargetIDPair(targetID,position));
    }

    public void clearBotInfo()
    {
        botIDTargetPair.Clear();
    }

    void getSpawnPosition()
    {
        // Random.Range with int bounds excludes the upper bound, so any index from 0 to Length-1
        // can come up, including one already used.
        int spawnIndex = Random.Range(0, botSpawnPoints.Length);
        spawnPoint = botSpawnPoints[spawnIndex].transform;
    }

    void assignTarget()
    {
        for (int i = 0; i < bots.Count; i++)
        {
            bots[i].setTarget(findTarget(i));
        }
    }

    GameObject findTarget(int currentBot, int iterationCount = 0)
    {
        GameObject selectedTarget;
        int targetId = 0;

        if (targetIsBothBotAndRealPlayers)
        {
            // A coin flip chooses between another bot and a real player; a lone bot takes a player.
            if (Random.Range(0, 2) == 1 && bots.Count > 1)
            {
                targetId = Random.Range(0, bots.Count);
                // Rerolls until the pick is not currentBot.
                while (currentBot == targetId)
                {
                    targetId = Random.Range(0, bots.Count);
                }

                selectedTarget = bots[targetId].gameObject;
            }
            else
            {
                targetId = Random.Range(0, realPlayers.p_views.Count);
                selectedTarget = realPlayers.p_views[targetId].gameObject;

            }
        }
        else
        {
            targetId = Random.Range(0, realPlayers.p_views.Count);
            if (realPlayers.p_views[targetId] != null)
            {
                selectedTarget = realPlayers.p_views[targetId].gameObject;
            }
            else
            {
                selectedTarget = null;
            }
        }

        
        // A pick with no health is retried while more than one is alive, up to six times: calls
        // with iterationCount 0 through 5 recurse, and the call at 6 returns whatever it picked.
        if (!hasSomeHealth(selectedTarget) && GameConstants.aliveCount > 1 && iterationCount < 6)
        {
            iterationCount += 1;
            selectedTarget = findTarget(currentBot, iterationCount);
        }

        return selectedTarget;
    }

    /// <summary>
    /// False for null, for an object without Stats, or when health is zero or below.
    /// </summary>
    bool hasSomeHealth(GameObject target)
    {
        if (target != null)
        {
            MLSpace.Stats stat = target.GetComponent<MLSpace.Stats>();
            if (stat)
            {
                if (stat.health > 0)
                {
                    return true;
                }
                else
                    return false;
            }
        }
        return false;
    }

    IEnumerator botsObserver()
    {
        yield return new WaitForSeconds(1);
        if (!isobserverStarted)
        {
            isobserverStarted = true;
            while (GameConstants.aliveCount > 0)
            {
                for (int i = 0; i < bots.Count; i++)
                {
                    if (bots[i].getTarget() == null)
                    {
                        bots[i].setTarget(findTarget(i));
                    }
                }

                yield return new WaitForSeconds(1);
            }
        }
    }

}

public class BotIDtargetIDPair
{
    public int targetPhotonId;
    public Vector3 botPosition;

    public BotIDtargetIDPair(int targetID,Vector3 position)
    {
        targetPhotonId = targetID;
        botPosition = position;
    }
}
