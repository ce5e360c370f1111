/*
 * Holds match and tutorial settings as static fields shared across scenes and scripts; aliveCount
 * is raised as BotController spawns bots and lowered by OffLineBotController.EnemyDeath.
 */
using UnityEngine;

public class GameConstants : MonoBehaviour {

    public static bool gunTaken;
    public static bool shouldStartStormEye;
    public static int gameStartTime = 60;
    public static int gameStartResetTime = 60;
    /// <summary>
    /// Used as a live counter: BotController keeps its observer loop running while this is above
    /// zero, and findTarget stops retrying once it is one or less.
    /// </summary>
    public static int aliveCount;
    public static bool sandBoxMode = true;


    public static int maxPlayersInRoom = 10;
    public static int minPlayersInRoom = 3;

    public static int aliveCountThreshold = 1;

    public static bool weaponSpawned;
    public static int currentBattleCount;

    public static bool botsInstantiated;

    public static bool isRoomJoined;

    public static bool isOffLineMode;

    public static int playerKillCount;

    public static string INAPP_CURRENCY = "Coins";

    public static int selectedLevel = 1;

    public static bool isTutorialMode;

    public static int movementTutorial = 1;
    public static int punchTutorial = 2;
    public static int firingTutorial = 4;

    public static bool PlayPunchTutorial;
    public static bool PlayShootingTutorial;

    public static bool isTutorialPlayed;

    public static int progressiveLevel = 11;

    public static int progressiveLevelEnemyStartCount = 6;

    public static bool isPlayerMove;

    public static int tutorialIncremental;

    public static bool isSwipe;

    /// <summary>
    /// Restores only the match flags below; kill count, battle count, selected level and tutorial
    /// fields keep their values. gameStartTime is refilled from gameStartResetTime.
    /// </summary>
    public static void resetConstants()
    {
        gunTaken = false;
        shouldStartStormEye = false;
        aliveCount = 0;
        sandBoxMode = true;
        gameStartTime = gameStartResetTime;
        weaponSpawned = false;

        botsInstantiated = false;

        isRoomJoined = false;



    }
}
