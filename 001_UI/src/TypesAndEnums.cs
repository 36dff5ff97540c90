/*
 * Declares enums and string-constant tables for scenes, dialogs and music paths that the rest of
 * the game shares.
 */
using System;
using UnityEngine;

/// <summary>
/// Listed in the same order as Achievements.Names and Descriptions, so an int cast lines up with
/// those arrays; for example, MolochIdol is 6, matching "MOLOCH IDOL".
/// </summary>
public enum AchievementType
{ 
	Ouroboros,
	NefertitiBust,
	EyeOfHorus,
	GoldenScarab,
	FireWyrm,
	HerculesClub,
	MolochIdol,
	SwordOfSevenTruths,
	GoldenFleece,
	MarsShield,
	HermesBoots,
	Mjolnir,
	VenusOfWillendorf,
	HolyGrail,
	DemonsEye,
	HandOfMidas,
	Aegis,
	TutankhamunsMask,
	Necronomicon,
	CrystalSkull
}

public enum BlockTexture
{
	Temple,
	Cave
}

public enum BlockType
{
	Simple,
	Spiked,
	Slimed,
	Hot,
	Cannon,
	VerticalCannon,
	Spring,
	Ice,
	Cracked
}

public enum BombType
{
	Rhombus,
	BigRhombus,
    Line
}

public enum BonusType
{
	Coin,
	BigCoin,
	UsableItem,
	Heart,
	Star,
	Key,
	Empty
}

public enum CharacterType
{
    Hero,
    Tiger,
    Prisoner,
    Pirate,
    Banker,
    Soldier,
    Doctor,
    Miner,
    LaraCroft,
    Scientist,
    Mummy,
    FireFighter,
    Cowboy,
    Spartan,
    PolarExplorer,
    WitchDoctor,
    Pharaon,
    Frankenstein,
    Dwarf,
    Bomberman,
    Crusader,
    Pontifex,
    Rambo,
    Cat,
    Cthulhu
}

public enum CollectibleItemType
{
    Empty, 
    Coin, 
    BigCoin, 
    Heart, 
    Star, 
    Bomb,
    BigBomb,
    Pickaxe, 
    Magnet,
    Sword, 
    Ankh,
    Key
}

public enum ControlButtonType
{
	Control,
	Action
}

public enum DamageType
{
	Pierce,
	Burn,
	Crush,
	Shooted
}

/// <summary>
/// Utils.LoadLevel casts the stored fieldForm integer straight to this enum, and SaveLevel writes
/// it back as an int, so a file value of 2 reads as RightLadder; reordering or inserting members
/// changes how existing level files are read.
/// </summary>
public enum GameFieldForm
{
	Flat,
	LeftLadder,
	RightLadder
}

/// <summary>
/// Stored in level files as an int through the same cast (0 is Normal, 1 is Inverted), so member
/// order is part of the file format.
/// </summary>
public enum GameFieldType
{
	Normal,
	Inverted
}

/// <summary>
/// Also round-tripped as an int in level files through gameSpeedType, so the order must stay as it
/// is.
/// </summary>
public enum GameSpeedType
{
	Constant,
	LinearProgression
}

public enum GameStateType
{
	InMenu,
	InGame,
	NotInitialized
}

public enum LevelState
{
	Locked,
	Unlocked
}

public static class GameScenes
{
	public const string Main = "Main";
	public const string StartScreen = "StartScreen";
	public const string LevelSelectDialog = "LevelSelectDialog";
	public const string Gameplay = "Gameplay";
	public const string WaitingScreen = "WaitingScreen";
}

public static class Dialogs
{
	public const string OptionsDialog = "OptionsDialog";
	public const string PauseMenuDialog = "PauseMenuDialog";
	public const string RateUsDialog = "RateUsDialog";
	
	public const string LevelCompleteDialog = "LevelCompleteDialog";
	public const string LevelDefeatDialog = "LevelDefeatDialog";
	public const string LevelStartDialog = "LevelStartDialog";
	
	public const string PurchaseJemsDialog = "PurchaseJemsDialog";
	public const string PurchaseKeysDialog = "PurchaseKeysDialog";
	
	public const string SpecialCharactersOfferDialog = "SpecialCharactersOfferDialog";
	public const string SpecialJemsOfferDialog = "SpecialJemsOfferDialog";
	public const string SpecialLifeOfferDialog = "SpecialLifeOfferDialog";
	
	public const string AchievementDialog = "AchievementsDialog";
	public const string TreasuresDialog = "TreasuresDialog";
	
	public const string RestorePurchasesDialog = "RestorePurchasesDialog";
}

public static class Music
{
	public const string GameplayTheme1 = "Audio/Music/TempleOfSpikes_Gameplay_Theme1";
	public const string GameplayTheme2 = "Audio/Music/TempleOfSpikes_Gameplay_Theme2";
	public const string GameplayTheme3 = "Audio/Music/TempleOfSpikes_Gameplay_Theme1_retrowave";
	public const string MenuTheme = "Audio/Music/TempleOfSpikes_Menu_Theme";
}

public enum OfferType
{
	Inactive,
	Characters,
	Gems
}
