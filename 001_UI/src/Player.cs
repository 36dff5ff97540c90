/*
 * Exposes the player's saved progress, purchases and settings as static properties, each backed by
 * a UserData cached value under a fixed key with a default. Most setters only store the value, but
 * some also push it into achievements or pick an in-game offer through GameState. Per-level star
 * counts live in an array of cached values, one per level, created on first use. The key timer
 * combines a stored time value with the wall-clock time elapsed since that value was saved.
 */
using UnityEngine;
using Hive.GameCenter;

public sealed class Player : PlayerData
{
    /// <summary>
    /// The current UTC time used by the key timer below.
    /// </summary>
    public static System.DateTime SafeUtcNow
    {
        get
        {
            return System.DateTime.UtcNow;
        }
    }

    /// <summary>
    /// The default passed here is the UTC tick count taken when the class initializes.
    /// </summary>
    private static UserData.CachedInt64 _exitTime = new UserData.CachedInt64("Player.exitTime", System.DateTime.UtcNow.Ticks);
    private static UserData.CachedSingle _timeForNextKey = new UserData.CachedSingle("Player.timeForNextKey", 0);
    /// <summary>
    /// Read: the stored time plus the seconds since it was saved, so a stored 20 saved 30 seconds
    /// ago reads 50. Write: stores the value and stamps the current time, so the elapsed part
    /// restarts from zero.
    /// </summary>
    public static float LastTimeOutOfNextKey
    {
        get
        {
            float timePassed = 0;
            long ticks = _exitTime.GetValue();
            
            // A tick count of zero or less adds no elapsed time, so only the stored value is
            // returned.
            if (ticks > 0)
            {
                System.DateTime exitTime = new System.DateTime(ticks, System.DateTimeKind.Utc);
                System.TimeSpan secondsPassed = SafeUtcNow - exitTime;
                timePassed = (float)secondsPassed.TotalSeconds;
            }

            return _timeForNextKey.GetValue() + timePassed;
        }
        set
        {
            _timeForNextKey.SetValue(value);
            _exitTime.SetValue(SafeUtcNow.Ticks);
        }
    }

    private static UserData.CachedBoolean _endlessDoubleGems = new UserData.CachedBoolean("Purchases.endlessDoubleGems", false);
    public static bool EndlessDoubleGems
    {
        set { _endlessDoubleGems.SetValue(value); }
        get { return _endlessDoubleGems.GetValue(); }
    }

    private static UserData.CachedBoolean _endlessKeys = new UserData.CachedBoolean("Purchases.endlessKeys", false);
    public static bool EndlessKeys
    {
        set { _endlessKeys.SetValue(value); }
        get { return _endlessKeys.GetValue(); }
    }

    private static UserData.CachedBoolean _developerMode = new UserData.CachedBoolean("Development.developerMode", false);
    public static bool DeveloperMode
    {
        set { _developerMode.SetValue(value); }
        get { return _developerMode.GetValue(); }
    }

    private static UserData.CachedBoolean _isNoAdsPurchased = new UserData.CachedBoolean("Purchases.isNoAdsPurchased", false);
    public static bool IsNoAdsPurchased
    {
        set { _isNoAdsPurchased.SetValue(value); }
        get { return _isNoAdsPurchased.GetValue(); }
    }


    private static UserData.CachedInt64 _inGameTicks = new UserData.CachedInt64("Player.inGameTicks", 0);
    public static long InGameTicks
    {
        set { _inGameTicks.SetValue(value); }
        get { return _inGameTicks.GetValue(); }
    }

    private static UserData.CachedInt32 _controlScheme = new UserData.CachedInt32 ("Player.controlScheme", 0);
    public static int ControlScheme
    {
        set { _controlScheme.SetValue(value); }
        get { return _controlScheme.GetValue(); }
    }

    private static UserData.CachedInt32 _characterID = new UserData.CachedInt32("Player.characterID", 0);
    public static CharacterType CurrentCharacter
    {
        set { _characterID.SetValue((int)value); }
        get { return (CharacterType)_characterID.GetValue(); }
    }

    private static UserData.CachedInt32 _numberOfCoins = new UserData.CachedInt32("Player.numberOfCoins", 0);
    public static int NumberOfCoins
    {
        set { _numberOfCoins.SetValue(value); }
        get { return _numberOfCoins.GetValue(); }
    }

    /// <summary>
    /// Keys start at 15, the same value as Units.MaxNumberOfKeys.
    /// </summary>
    private static UserData.CachedInt32 _numberOfKeys = new UserData.CachedInt32("Player.numberOfKeys", 15);
    public static int NumberOfKeys
    {
        set { _numberOfKeys.SetValue(value); }
        get { return _numberOfKeys.GetValue(); }
    }

    private static UserData.CachedInt32 _numberOfStars = new UserData.CachedInt32("Player.numberOfStars", 0);
    public static int NumberOfStars
    {
        // Each star achievement receives the full total before the total itself is saved.
        set
        {
            Achievements.TenStars.Value = value;
            Achievements.HundredStars.Value = value;
            Achievements.TwoHundredStars.Value = value;
            _numberOfStars.SetValue(value);
        }
        get { return _numberOfStars.GetValue(); }
    }

    /// <summary>
    /// Levels and level pages count from 1.
    /// </summary>
    private static UserData.CachedInt32 _currentLevel = new UserData.CachedInt32("Player.currentLevel", 1);
    public static int CurrentLevel
    {
        set { _currentLevel.SetValue(value); }
        get { return _currentLevel.GetValue(); }
    }

    private static UserData.CachedInt32 _currentLevelPage = new UserData.CachedInt32("Player.currentLevelPage", 1);
    public static int CurrentLevelPage
    {
        set { _currentLevelPage.SetValue(value); }
        get { return _currentLevelPage.GetValue(); }
    }

    private static UserData.CachedInt32 _levelsUnlocked = new UserData.CachedInt32("Player.levelsUnlocked", 1);
    public static int LevelsUnlocked
    {
        // The new value is stored first, so the check below reads it back through the getter. An
        // offer is considered only when the current level sits just below the new unlocked count.
        set
        {
            _levelsUnlocked.SetValue(value);
            if( CurrentLevel == LevelsUnlocked - 1 )
            {
                // Example: with CurrentLevel 5, setting 6 passes the check and offers gems unless
                // EndlessDoubleGems is set. With CurrentLevel 10, setting 11 offers characters
                // unless all 25 are unlocked.
                switch( value )
                {
                    case 6:case 16:case 26:case 36:case 46:case 56:case 66:
                        if( !EndlessDoubleGems ) { GameState.Instance.currentOffer = OfferType.Gems; }
                        break;
                    case 11:case 21:case 31:case 41:case 51:case 61:case 71:
                        if( CharactersUnlocked != Units.CharactersTotal ) { GameState.Instance.currentOffer = OfferType.Characters; }
                        break;
                }
            }
        }
        get { return _levelsUnlocked.GetValue(); }
    }

    /// <summary>
    /// Three characters are unlocked by default.
    /// </summary>
    private static UserData.CachedInt32 _charactersUnlocked = new UserData.CachedInt32("Player.charactersUnlocked", 3);
    public static int CharactersUnlocked
    {
        set 
        {
            // The Cthulhu achievement is set to 1 only when the count equals CharactersTotal (25);
            // any other count resets it to 0.
            Achievements.Cthulhu.Value = (value == Units.CharactersTotal) ? 1 : 0;
            _charactersUnlocked.SetValue(value);
        }
        get { return _charactersUnlocked.GetValue(); }
    }

    private static UserData.CachedBoolean _likeCharacterUnlocked = new UserData.CachedBoolean("Player.likeCharacterUnlocked", false);
    public static bool LikeCharacterUnlocked
    {
        set { _likeCharacterUnlocked.SetValue(value); }
        get { return _likeCharacterUnlocked.GetValue(); }
    }

    private static UserData.CachedBoolean _movieCharacterUnlocked = new UserData.CachedBoolean("Player.movieCharacterUnlocked", false);
    public static bool MovieCharacterUnlocked
    {
        set { _movieCharacterUnlocked.SetValue(value); }
        get { return _movieCharacterUnlocked.GetValue(); }
    }

    private static UserData.CachedBoolean _firstStart = new UserData.CachedBoolean("Player.firstStart", true);
    public static bool FirstStart
    {
        set { _firstStart.SetValue(value); }
        get { return _firstStart.GetValue(); }
    }

    private static UserData.CachedBoolean _gameRated = new UserData.CachedBoolean("Player.gameRated", false);
    public static bool GameRated
    {
        set { _gameRated.SetValue(value); }
        get { return _gameRated.GetValue(); }
    }

    private static UserData.CachedInt32 _winSeries = new UserData.CachedInt32("Player.winSeries", 0);
    public static int WinSeries
    {
        set { _winSeries.SetValue(value); }
        get { return _winSeries.GetValue(); }
    }

    public static int StarsCollectedOnCurrentLevel
    {
        set { SetStarsCollectedOnLevel(CurrentLevel, value); }
        get { return GetStarsCollectedOnLevel(CurrentLevel); }
    }


    /// <summary>
    /// Null until the first star read or write, then holds LevelsTotal (72) entries.
    /// </summary>
    private static UserData.CachedInt32[] _starsCollectedOnLevel = null;

    private static void InitStarsCollectedOnLevelList()
    {
        if (_starsCollectedOnLevel == null)
        {
            _starsCollectedOnLevel = new UserData.CachedInt32[Units.LevelsTotal];
            // Keys are 1-based while slots are 0-based: slot 0 uses
            // "Progress.starsCollectedOnLevel1" and slot 71 uses
            // "Progress.starsCollectedOnLevel72".
            for (int i = 1; i <= Units.LevelsTotal; i++)
            {
                _starsCollectedOnLevel[i-1] = new UserData.CachedInt32(string.Format("Progress.starsCollectedOnLevel{0}", i), 0);
            }
        }
    }

    /// <summary>
    /// Valid levels run from 1 to LevelsTotal, and level n reads slot n-1. A level of zero or less
    /// returns 0 without building the array.
    /// </summary>
    public static int GetStarsCollectedOnLevel(int level)
    {
        if (level <= 0)
            return 0;

        InitStarsCollectedOnLevelList();

        return _starsCollectedOnLevel[level-1].GetValue();
    }

    /// <summary>
    /// A level of zero or less is ignored. Otherwise level n writes slot n-1, building the array
    /// first if needed.
    /// </summary>
    public static void SetStarsCollectedOnLevel(int level, int stars)
    {
        if (level <= 0)
            return;

        InitStarsCollectedOnLevelList();

        _starsCollectedOnLevel[level-1].SetValue(stars);
    }


    private static UserData.CachedBoolean _haveNewAchievement = new UserData.CachedBoolean("Progress.haveNewAchievement", false);
    public static bool HaveNewAchievement
    {
        set { _haveNewAchievement.SetValue(value); }
        get { return _haveNewAchievement.GetValue(); }
    }
}
