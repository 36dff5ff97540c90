/// <summary>
/// Central table of asset path strings, so prefab and particle locations are spelled once and
/// referenced by name. Because each member is a const, its value is copied into calling code at
/// compile time, so dependent code must be rebuilt after a value changes.
/// </summary>
public static class Prefabs
{
    public const string Block = "Prefabs/blockPrefab";
    public const string BackgroundBlock = "Prefabs/backgroundBlockPrefab";
    public const string WallBlock = "Prefabs/wallBlockPrefab";
    
    public const string Background = "Prefabs/backgroundPrefab";
    
    /// <summary>
    /// Values must match asset names exactly; this one and Fireball have no "Prefab" suffix.
    /// </summary>
    public const string VictoryDoor = "Prefabs/victoryDoor";
        
    public const string Character = "Prefabs/characterPrefab";
    public const string DeadCharacter = "Prefabs/deadCharacterPrefab";
    public const string CharacterSoul = "Prefabs/characterSoulPrefab";
    
    public const string Field = "Prefabs/fieldPrefab";
    public const string TimeDistributedField = "Prefabs/timeDistributedFieldPrefab";

    public const string VictoryTrigger = "Prefabs/victoryTriggerPrefab";
    public const string Bomb = "Prefabs/bombPrefab";
    public const string BombExplosion = "Prefabs/bombExplosionPrefab";
    public const string SwordSplash = "Prefabs/swordSplashPrefab";
    
    public const string Core = "Prefabs/corePrefab";
    public const string GravityCore = "Prefabs/gravityCorePrefab";
    public const string Fireball = "Prefabs/fireball";
    
    /// <summary>
    /// UI pieces sit one folder deeper, under Prefabs/UI/.
    /// </summary>
    public const string LevelGroup = "Prefabs/UI/levelGroup";
    public const string LevelOpenButton = "Prefabs/UI/levelOpenButton";
    public const string CharacterSelectIcon = "Prefabs/UI/characterSelectIcon";
    public const string UIBlock = "Prefabs/UI/UIBlock";
    public const string UIBackgroundBlock = "Prefabs/UI/UIBackgroundBlock";
    public const string AchievementIcon = "Prefabs/UI/achievementIcon";
    public const string AchievementButton = "Prefabs/UI/achievementButton";
    
    /// <summary>
    /// The only entry outside the Prefabs folder.
    /// </summary>
    public const string Confetti = "Particles/Confetti";
}
