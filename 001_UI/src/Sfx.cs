/// <summary>
/// Asset paths for every sound effect, kept as const strings so callers refer to sounds by name
/// rather than by literal path. All entries share the Audio/Sound/ folder, and each file name is
/// lower-case with underscores.
/// </summary>
public static class Sfx
{
    /// <summary>
    /// Constant names are PascalCase forms of the file names, for example CharBreakIce maps to
    /// char_break_ice.
    /// </summary>
    public const string BombExplode = "Audio/Sound/bomb_explode";
    public const string BombPlace = "Audio/Sound/bomb_place";
    public const string CharJump = "Audio/Sound/char_jump";
    public const string CharStep = "Audio/Sound/char_step";
    public const string FoundBomb = "Audio/Sound/found_bomb";
    public const string FoundCrystal = "Audio/Sound/found_crystal";
    public const string FoundLife = "Audio/Sound/found_life";
    public const string FoundStar = "Audio/Sound/found_star";
    public const string LevelLost = "Audio/Sound/level_lost";
    public const string LevelStart = "Audio/Sound/level_start";
    public const string LevelWon = "Audio/Sound/level_won";
    public const string LifeLost = "Audio/Sound/life_lost";
    /// <summary>
    /// Sounds with the UI prefix map to files beginning with ui_.
    /// </summary>
    public const string UIButtonClick = "Audio/Sound/ui_button_click";
    public const string UISwipe = "Audio/Sound/ui_swipe";
    public const string UIWindow = "Audio/Sound/ui_window";
    public const string UseAnkh = "Audio/Sound/use_ankh";
    public const string UseSword = "Audio/Sound/use_sword";
    public const string UseMagnet = "Audio/Sound/use_magnet";
    public const string UIStar = "Audio/Sound/ui_star";
    public const string UILogoFall = "Audio/Sound/ui_logo_fall";
    public const string CharFreeze = "Audio/Sound/char_freeze";
    public const string CharBreakIce = "Audio/Sound/char_break_ice";
    public const string DoorOpen = "Audio/Sound/door_open";
    public const string FoundKey = "Audio/Sound/found_key";
    public const string UIBuy = "Audio/Sound/ui_buy";
    public const string UICount = "Audio/Sound/ui_count";
    public const string CharSpring = "Audio/Sound/char_spring";
}
