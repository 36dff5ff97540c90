using UnityEngine;

/// <summary>
/// Represents game achievements.
/// </summary>
public static class Achievements
{
    /// <summary>
    /// Creates an achievement using its GooglePlayGames id.
    /// </summary>
    private static Achievement CreateAchievement(string idSuffix, string googlePlayId, int minValue, int maxValue)
    {
        // The id passed in is used as given; the stored key is always prefixed with
        // "Achievements." so it cannot collide with leaderboard keys.
        return new Achievement("Achievements." + idSuffix, googlePlayId, minValue, maxValue);
    }

    /// <summary>
    /// Names of all achievements
    /// </summary>
    public static readonly string[] Names = { 
        "OUROBOROS",
        "NEFERTITI BUST",
        "EYE OF HORUS",
        "GOLDEN SCARAB",
        "FIRE WYRM",
        "HERCULES’ CLUB",
        "MOLOCH IDOL",
        "SWORD OF SEVEN TRUTHS",
        "GOLDEN FLEECE",
        "MARS’ SHIELD",
        "HERMES BOOTS",
        "MJOLNIR",
        "VENUS OF WILLENDORF",
        "HOLY GRAIL",
        "DEMON’S EYE",
        "HAND OF MIDAS",
        "AEGIS",
        "TUTANKHAMUN’S MASK",
        "NECRONOMICON",
        "CRYSTAL SKULL"
    };

    /// <summary>
    /// Descriptions of all achievements
    /// </summary>
    public static readonly string[] Descriptions = { 
        "DIE FOR THE FIRST TIME.",
        "COMPLETE A LEVEL WITHOUT TAKING ANY DAMAGE.",
        "COLLECT ALL ITEMS ON THE LEVEL.",
        "COLLECT 10 STARS.",
        "BREAK 10 TRAPS WITH A SINGLE BOMB.",
        "BREAK 9 TRAPS WITH A SINGLE PICKAXE.",
        "COLLECT 4 ITEMS WITH A SINGLE MAGNET.",
        "BREAK 7 TRAPS WITH A SINGLE SWORD.",
        "COLLECT 100 STARS.",
        "DESTROY 1000 BLOCKS IN TOTAL.",
        "JUMP 1000 TIMES ON A SPRING TRAPS IN TOTAL.",
        "BREAK AN ICE 300 TIMES IN TOTAL.",
        "HAVE 35 LIVES AT THE SAME TIME.",
        "BE INVULNERABLE 1000 SECONDS IN TOTAL.",
        "DIE 666 TIMES.",
        "COLLECT 250 CRYSTALS ON A SINGLE LEVEL.",
        "TAKE 15 DAMAGES ON A SINGLE LEVEL.",
        "COLLECT 200 STARS.",
        "UNLOCK THE CTHULHU.",
        "COMPLETE FIRST 72 LEVELS."
    };

	/// <summary>
	/// Backing fields for the lazily created achievements below; each stays null until its property
	/// is first read.
	/// </summary>
	private static Achievement _FirstDeath, _NoDamage, _CollectAllItems, _TenStars, _HundredStars, _TwoHundredStars, _DevilDeaths, _CompleteTheGame, _Invulnerable, _MagnetUse, _SwordUse, _PickaxeUse, _BombUse, _Cthulhu, _AlotOfCrystals, _AlotOfDamage, _AlotOfJumps, _IceCrusher, _BlocksCrusher, _AlmostImmortal;

	/// <summary>
	/// Ouroboros. Die for the first time.
	/// </summary>
	public static Achievement FirstDeath
	{
		get	
		{
			// Created on first access and cached, so every caller shares one Achievement instance;
			// the last two arguments are the progress range, here a single step from 0 to 1.
			if (_FirstDeath == null) _FirstDeath = CreateAchievement("FirstDeath", "GOOGLE_PLAY_ACHIEVEMENT_ID_FIRST_DEATH", 0, 1);
			return _FirstDeath;
		}
	}
	
	/// <summary>
	/// Nefertiti bust. Complete a level without taking any damage.
	/// </summary>
	public static Achievement NoDamage
	{
		get	
		{
			if (_NoDamage == null) _NoDamage = CreateAchievement("NoDamage", "GOOGLE_PLAY_ACHIEVEMENT_ID_NO_DAMAGE", 0, 1);
			return _NoDamage;
		}
	}
	
	/// <summary>
	/// Eye of Horus. Collect all items on the level.
	/// </summary>
	public static Achievement CollectAllItems
	{
		get	
		{
			if (_CollectAllItems == null) _CollectAllItems = CreateAchievement("CollectAllItems", "GOOGLE_PLAY_ACHIEVEMENT_ID_COLLECT_ALL_ITEMS", 0, 1);
			return _CollectAllItems;
		}
	}
	
	/// <summary>
	/// Golden Scarab. Collect 10 stars.
	/// </summary>
	public static Achievement TenStars
	{
		get	
		{
			// Progress range 0..10, matching the ten stars in the description; the other counted
			// achievements follow the same pattern with their own maximum.
			if (_TenStars == null) _TenStars = CreateAchievement("TenStars", "GOOGLE_PLAY_ACHIEVEMENT_ID_TEN_STARS", 0, 10);
			return _TenStars;
		}
	}
	
	/// <summary>
	/// Collect 100 stars.
	/// </summary>
	public static Achievement HundredStars
	{
		get	
		{
			if (_HundredStars == null) _HundredStars = CreateAchievement("HundredStars", "GOOGLE_PLAY_ACHIEVEMENT_ID_HUNDRED_STARS", 0, 100);
			return _HundredStars;
		}
	}
	
	/// <summary>
	/// Collect 200 stars.
	/// </summary>
	public static Achievement TwoHundredStars
	{
		get	
		{
			if (_TwoHundredStars == null) _TwoHundredStars = CreateAchievement("TwoHundredStars", "GOOGLE_PLAY_ACHIEVEMENT_ID_TWO_HUNDRED_STARS", 0, 200);
			return _TwoHundredStars;
		}
	}
	
	/// <summary>
	/// Die 666 times
	/// </summary>
	public static Achievement DevilDeaths
	{
		get	
		{
			// Maximum of 666 deaths, the largest death count tracked here.
			if (_DevilDeaths == null) _DevilDeaths = CreateAchievement("DevilDeaths", "GOOGLE_PLAY_ACHIEVEMENT_ID_DEVIL_DEATHS", 0, 666);
			return _DevilDeaths;
		}
	}
	
	/// <summary>
	/// Complete first 72 levels
	/// </summary>
	public static Achievement CompleteTheGame
	{
		get	
		{
			// Maximum of 72 matches the "first 72 levels" in the description, not necessarily the
			// total level count.
			if (_CompleteTheGame == null) _CompleteTheGame = CreateAchievement("CompleteTheGame", "GOOGLE_PLAY_ACHIEVEMENT_ID_COMPLETE_THE_GAME", 0, 72);
			return _CompleteTheGame;
		}
	}
	
	/// <summary>
	/// Be invulnerable 1 000 seconds in total
	/// </summary>
	public static Achievement Invulnerable
	{
		get	
		{
			// Counted in seconds of invulnerability, so the range 0..1000 is a time total rather
			// than an event count.
			if (_Invulnerable == null) _Invulnerable = CreateAchievement("Invulnerable", "GOOGLE_PLAY_ACHIEVEMENT_ID_INVULNERABLE", 0, 1000);
			return _Invulnerable;
		}
	}
	
	/// <summary>
	/// Collect 4 items with a single magnet
	/// </summary>
	public static Achievement MagnetUse
	{
		get	
		{
			// Progress covers one magnet use: 4 items collected by a single magnet completes it.
			if (_MagnetUse == null) _MagnetUse = CreateAchievement("MagnetUse", "GOOGLE_PLAY_ACHIEVEMENT_ID_MAGNET_USE", 0, 4);
			return _MagnetUse;
		}
	}
	
	/// <summary>
	/// Break 7 traps with a single sword
	/// </summary>
	public static Achievement SwordUse
	{
		get	
		{
			if (_SwordUse == null) _SwordUse = CreateAchievement("SwordUse", "GOOGLE_PLAY_ACHIEVEMENT_ID_SWORD_USE", 0, 7);
			return _SwordUse;
		}
	}
	
	/// <summary>
	/// Break 9 traps with a single pickaxe
	/// </summary>
	public static Achievement PickaxeUse
	{
		get	
		{
			if (_PickaxeUse == null) _PickaxeUse = CreateAchievement("PickaxeUse", "GOOGLE_PLAY_ACHIEVEMENT_ID_PICKAXE_USE", 0, 9);
			return _PickaxeUse;
		}
	}
	
	/// <summary>
	/// Break 10 traps with a single bomb
	/// </summary>
	public static Achievement BombUse
	{
		get	
		{
			if (_BombUse == null) _BombUse = CreateAchievement("BombUse", "GOOGLE_PLAY_ACHIEVEMENT_ID_BOMB_USE", 0, 10);
			return _BombUse;
		}
	}

	/// <summary>
	/// Unlock The Cthulhu
	/// </summary>
	public static Achievement Cthulhu
	{
		get	
		{
			if (_Cthulhu == null) _Cthulhu = CreateAchievement("Cthulhu", "GOOGLE_PLAY_ACHIEVEMENT_ID_CTHULHU", 0, 1);
			return _Cthulhu;
		}
	}
	
	/// <summary>
	/// Collect 250 crystals on a single level
	/// </summary>
	public static Achievement AlotOfCrystals
	{
		get	
		{
			// Counted per level, so progress toward 250 crystals only means anything within a
			// single level.
			if (_AlotOfCrystals == null) _AlotOfCrystals = CreateAchievement("AlotOfCrystals", "GOOGLE_PLAY_ACHIEVEMENT_ID_ALOT_OF_CRYSTALS", 0, 250);
			return _AlotOfCrystals;
		}
	}
	
	/// <summary>
	/// Take damage 15 times on a single level
	/// </summary>
	public static Achievement AlotOfDamage
	{
		get	
		{
			// Also per level: 15 hits taken within one level.
			if (_AlotOfDamage == null) _AlotOfDamage = CreateAchievement("AlotOfDamage", "GOOGLE_PLAY_ACHIEVEMENT_ID_ALOT_OF_DAMAGE", 0, 15);
			return _AlotOfDamage;
		}
	}
	
	/// <summary>
	/// Jump 1000 times on a spring traps in total
	/// </summary>
	public static Achievement AlotOfJumps
	{
		get	
		{
			if (_AlotOfJumps == null) _AlotOfJumps = CreateAchievement("AlotOfJumps", "GOOGLE_PLAY_ACHIEVEMENT_ID_ALOT_OF_JUMPS", 0, 1000);
			return _AlotOfJumps;
		}
	}
	
	/// <summary>
	/// Break an ice 300 times in total
	/// </summary>
	public static Achievement IceCrusher
	{
		get	
		{
			if (_IceCrusher == null) _IceCrusher = CreateAchievement("IceCrusher", "GOOGLE_PLAY_ACHIEVEMENT_ID_ICE_CRUSHER", 0, 300);
			return _IceCrusher;
		}
	}
	
	/// <summary>
	/// Destroy 1 000 blocks in total
	/// </summary>
	public static Achievement BlocksCrusher
	{
		get	
		{
			if (_BlocksCrusher == null) _BlocksCrusher = CreateAchievement("BlocksCrusher", "GOOGLE_PLAY_ACHIEVEMENT_ID_BLOCKS_CRUSHER", 0, 1000);
			return _BlocksCrusher;
		}
	}
	
	/// <summary>
	/// Have 35 lives at the same time
	/// </summary>
	public static Achievement AlmostImmortal
	{
		get	
		{
			// Maximum 35 is a number of lives held at once, not a running total.
			if (_AlmostImmortal == null) _AlmostImmortal = CreateAchievement("AlmostImmortal", "GOOGLE_PLAY_ACHIEVEMENT_ID_ALMOST_IMMORTAL", 0, 35);
			return _AlmostImmortal;
		}
	}
}
