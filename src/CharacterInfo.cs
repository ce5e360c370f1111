using System;
using UnityEngine;

/// <summary>
/// One character of the roster: how it unlocks and its special ability.
/// </summary>
[Serializable]
public class CharacterInfo
{
	public enum SpecialAbility
	{
		NONE,
		HEALTHBONUS,
		DAMAGEBONUS,
		FLASHPUNCH,
		RAGE
	}

	public bool isUnlockedByKills;
	public int unlockAtKills;
	public bool isUnlockedByIAP;
	public float iapPrice;
	public bool haveSpecialAbility;
	public string specialAbilityDescprition;
	public Texture2D texture;
	public SpecialAbility specialAbilityType;
}
