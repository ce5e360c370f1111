/*
 * Serializable record of one player that is converted to JSON and back for RPCs. The constructor
 * sets identity, spawn position, texture and ability and creates both kill lists empty. Score,
 * rank and the sandbox flag keep their default values.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PlayerInfo
{
    public string playerName;
    public float x_position;
    public float y_position;
    public float z_position;
    public int photonID;
    public int textureId;
    public CharacterInfo.SpecialAbility SpecialAbility;
    public int pScore;
    public int pRank;
    public List<string> killPlayersIDs;
    public List<string> killPlayersIDsZombies;
    public bool isSandBoxPl;

    public PlayerInfo(string name, float x, float y, float z, int p_ID, int tex_id, CharacterInfo.SpecialAbility spe_ability)
    {
        x_position = x;
        y_position = y;
        z_position = z;
        playerName = name;
        photonID = p_ID;
        textureId = tex_id;
        SpecialAbility = spe_ability;

        killPlayersIDs = new List<string>();
        killPlayersIDsZombies = new List<string>();
    }
}
