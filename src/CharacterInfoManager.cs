/*
 * Builds the roster in a field initializer. Each entry after the first comes from ByKills or
 * ByIAP, and both start from WithAbility, which sets the ability type, whether there is one, and a
 * description text. Entry 0 is a bare CharacterInfo with no unlock flags and ability NONE. Kill
 * thresholds rise from 10 to 300, and prices run from 0.99 to 3.99.
 */
using UnityEngine;

/// <summary>
/// The roster of 13 characters. The first is unlocked from the start, 1 to 7 by total kills and
/// 8 to 12 by in-app purchase. Textures are left empty (no art here).
/// </summary>
public class CharacterInfoManager : SingeltonBase<CharacterInfoManager>
{
	/// <summary>
	/// Entry 0 is built directly, so its specialAbilityDescprition stays null, where every other
	/// entry with no ability gets an empty string.
	/// </summary>
	public CharacterInfo[] characters =
	{
		new CharacterInfo(),
		ByKills(10, CharacterInfo.SpecialAbility.NONE),
		ByKills(25, CharacterInfo.SpecialAbility.HEALTHBONUS),
		ByKills(50, CharacterInfo.SpecialAbility.NONE),
		ByKills(100, CharacterInfo.SpecialAbility.DAMAGEBONUS),
		ByKills(150, CharacterInfo.SpecialAbility.NONE),
		ByKills(200, CharacterInfo.SpecialAbility.FLASHPUNCH),
		ByKills(300, CharacterInfo.SpecialAbility.RAGE),
		ByIAP(0.99f, CharacterInfo.SpecialAbility.HEALTHBONUS),
		ByIAP(1.99f, CharacterInfo.SpecialAbility.FLASHPUNCH),
		ByIAP(2.99f, CharacterInfo.SpecialAbility.DAMAGEBONUS),
		ByIAP(2.99f, CharacterInfo.SpecialAbility.RAGE),
		ByIAP(3.99f, CharacterInfo.SpecialAbility.RAGE)
	};

	/// <summary>
	/// For example, ByKills(25, HEALTHBONUS) gives isUnlockedByKills true, unlockAtKills 25,
	/// haveSpecialAbility true and "Double health", with isUnlockedByIAP left false.
	/// </summary>
	private static CharacterInfo ByKills(int kills, CharacterInfo.SpecialAbility ability)
	{
		CharacterInfo info = WithAbility(ability);
		info.isUnlockedByKills = true;
		info.unlockAtKills = kills;
		return info;
	}

	/// <summary>
	/// The IAP flag and price are set on their own, so isUnlockedByKills stays false and
	/// unlockAtKills stays 0.
	/// </summary>
	private static CharacterInfo ByIAP(float price, CharacterInfo.SpecialAbility ability)
	{
		CharacterInfo info = WithAbility(ability);
		info.isUnlockedByIAP = true;
		info.iapPrice = price;
		return info;
	}

	private static CharacterInfo WithAbility(CharacterInfo.SpecialAbility ability)
	{
		CharacterInfo info = new CharacterInfo();
		info.specialAbilityType = ability;
		// haveSpecialAbility is derived from the type, so for every entry built here the two
		// agree.
		info.haveSpecialAbility = ability != CharacterInfo.SpecialAbility.NONE;
		switch (ability)
		{
		case CharacterInfo.SpecialAbility.HEALTHBONUS:
			info.specialAbilityDescprition = "Double health";
			break;
		case CharacterInfo.SpecialAbility.DAMAGEBONUS:
			info.specialAbilityDescprition = "Double damage";
			break;
		case CharacterInfo.SpecialAbility.FLASHPUNCH:
			info.specialAbilityDescprition = "Flash punch: jumps to the target";
			break;
		case CharacterInfo.SpecialAbility.RAGE:
			info.specialAbilityDescprition = "Rage";
			break;
		// Only NONE reaches this branch among the enum's values, and it gets an empty string
		// rather than null.
		default:
			info.specialAbilityDescprition = string.Empty;
			break;
		}
		return info;
	}
}
