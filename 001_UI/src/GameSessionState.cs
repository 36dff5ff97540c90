/*
 * Tracks one level session's counters (damage, spawned and collected items, coins), feeds them
 * into achievement values, and drives what happens when a level ends. A win (FieldPassed) or a
 * death (CharacterDead) funnels into LevelEnd, whose completion or defeat dialog reports to
 * NextAction, which restarts the level, moves to the next one or returns to level select. Shared
 * state lives in the GameState, Player and Achievements singletons. Pausing zeroes Time.timeScale,
 * and the pause dialog's result either resumes through the counter or closes the level.
 */
using System.Collections;
using Hive.GameCenter;
using Tween;
using UnityEngine;
using Application = UnityEngine.Application;

/// <summary>
/// The static instance is assigned in Start, so Instance returns null until this component has
/// started.
/// </summary>
public class GameSessionState : SceneScreen
{
    public ResumeGameCounter resumeGameCounter;
    public UnfreezeHint unfreezeHint;
    public CompletenessCounter completenessCounter;
    /// <summary>
    /// When false, LevelEnd only switches the game state to InMenu and opens no dialog.
    /// </summary>
    public bool release = false;

    private static GameSessionState _instance = null;

    private Canvas _hud;
    private int _numberOfDamages;
    private int _itemsCollected;
    private int _itemsSpawned;
    private int _coinsCollected;
    private int _extraLifes;
    /// <summary>
    /// Consecutive deaths since the last win or accepted offer; at 2 or more, RestartLevel shows
    /// SpecialLifeOfferDialog first.
    /// </summary>
    private int deathSeries;
    /// <summary>
    /// Consecutive deaths counted toward a skippable ad at 5; reset after the ad is shown or on a
    /// win.
    /// </summary>
    private int deathToAdsSeries;
    
    #region Instance

    //------
    public static GameSessionState Instance
    {
        get
        {
            // Logs the error but still returns null, so callers must not rely on a value here.
            if (_instance == null)
            {
                Debug.LogError("GameObject with GameSessionState component has not been created!");
            }
            return _instance;
        }
    }

    //------
    public static bool IsCreated
    {
        get { return _instance != null; }
    }

    #endregion

    #region Completeness

    //-------
    public int completeness
    {
        get { return completenessCounter.count; }
        // Keeps the counter in 0..99, e.g. 120 becomes 99 and -3 becomes 0.
        set { completenessCounter.count = Mathf.Clamp(value, 0, 99); }
    }

    #endregion

    //-------
    protected override void Start()
    {
        base.Start();

        _hud = GetComponent<Canvas>();
        _hud.worldCamera = Game.Instance.DialogCamera;
        _hud.planeDistance = -1;

        _instance = this;

        // Resets the star, damage, item and coin counters but leaves extra lives and the death
        // series untouched.
        Clear();
    }

    //-------
    public void AddDamages()
    {
        _numberOfDamages++;
        Achievements.AlotOfDamage.Value = _numberOfDamages;
    }

    //-------
    public void AddCollectedItems()
    {
        _itemsCollected++;
    }

    //-------
    public void AddSpawnedItems()
    {
        _itemsSpawned++;
    }

    //-------
    public void AddCollectedCoins(int number)
    {
        _coinsCollected += number;
        Achievements.AlotOfCrystals.Value = _coinsCollected;
    }

    //-------
    void SummarizeSessionAchievements()
    {
        // Scores 1 only if no damage was added since the last Clear.
        Achievements.NoDamage.Value = _numberOfDamages == 0 ? 1 : 0;
        // Equal counts score 1, which includes a level where nothing spawned (0 == 0).
        Achievements.CollectAllItems.Value = _itemsSpawned == _itemsCollected ? 1 : 0;
    }

    //-------
    public void AddCoins(int number)
    {
        // Doubling happens before both totals, so 5 coins with double gems adds 10 to the session
        // count and 10 to the wallet.
        if (GameState.Instance.doubleGemsEnabled) number *= 2;
        AddCollectedCoins(number);
        GameState.Instance.numberOfCoins += number;
    }

    //-------
    public void SetHealth(int number)
    {
        GameState.Instance.numberOfHearts = number;
        Achievements.AlmostImmortal.Value = number;
    }

    //-------
    public void SetBombs(int number)
    {
        GameState.Instance.numberOfBombs = number;
    }

    //-------
    public void AddStar()
    {
        GameState.Instance.numberOfStarsInStarset++;
    }

    //-------
    public void AddKey()
    {
        GameState.Instance.numberOfKeys++;
    }

    //-------
    public void Clear()
    {
        GameState.Instance.numberOfStarsInStarset = 0;
        _numberOfDamages = 0;
        _itemsCollected = 0;
        _itemsSpawned = 0;
        _coinsCollected = 0;
    }

    //-------
    public int extraLifes
    {
        get { return _extraLifes; }
        set { _extraLifes = value; }
    }

    //-------
    public void FieldPassed()
    {
        SummarizeSessionAchievements();
        Achievements.CompleteTheGame.Value = Player.CurrentLevel;
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete,
            "Level " + Player.CurrentLevel.ToString("000"));
        deathSeries = 0;
        deathToAdsSeries = 0;
        Player.WinSeries++;

        _extraLifes = 0;

        SoundManager.Instance.PlayVoice("Audio/Sound/level_won");
        FieldManager.Instance.fade.FadeIn(Character.Instance.transform);
        Character.Destroy();

        // Never lowers progress: replaying level 3 with 7 unlocked keeps 7, while winning level 7
        // raises it to 8.
        Player.LevelsUnlocked = Mathf.Max(Player.LevelsUnlocked, Player.CurrentLevel + 1);
        // Only stars beyond the stored best count: best 1 and 3 collected adds 2, while 1
        // collected adds 0 because the clamp stops it going negative.
        int newStars = Mathf.Clamp(
            GameState.Instance.numberOfStarsInStarset - Player.StarsCollectedOnCurrentLevel, 0, 3);
        Player.StarsCollectedOnCurrentLevel =
            Mathf.Max(GameState.Instance.numberOfStarsInStarset, Player.StarsCollectedOnCurrentLevel);
        GameState.Instance.numberOfStars += newStars;

        // After five straight wins in an unrated game, the rate prompt comes before Passed; either
        // path waits 1 second through a tween.
        if (!Player.GameRated && Player.WinSeries >= 5)
        {
            transform.RunTween(new Sequence(new Delay(1), new InvokeAction(ShowRateUsDialog)));
        }
        else
        {
            transform.RunTween(new Sequence(new Delay(1), new InvokeAction(Passed)));
        }
    }

    //-------
    private void ShowRateUsDialog()
    {
        GameState.Instance.showMenuButton = false;

        DialogManager.Instance.OpenDialog(new DialogIntention<AnimationInTransition, AnimationOutTransition>(
            "RateUsDialog", null, delegate(Dialog dialog, string result)
            {
                GameState.Instance.showMenuButton = true;
                if (result == "POSITIVE")
                {
                    Player.GameRated = true;
                    Application.OpenURL(AppProfile.Instance.GetApplicationReviewPageUrl());
                }
                else if (result == "NEGATIVE")
                {
                    Player.GameRated = true;
                }
                else
                {
                    // Any result other than POSITIVE or NEGATIVE resets the win streak, so the
                    // prompt returns after five more wins.
                    Player.WinSeries = 0;
                }

                Passed();
            }));
    }

    //-------
    private void Passed()
    {
        // The last level goes straight to level select instead of showing the completion dialog.
        if (Player.CurrentLevel < Units.LevelsTotal)
            LevelEnd(true);
        else
            GameState.Instance.ToLevelSelectDialog(gameObject.scene);
    }

    //-------
    public void CharacterDead()
    {
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail,
            "Level " + Player.CurrentLevel.ToString("000"), completeness);
        deathSeries++;
        deathToAdsSeries++;
        _extraLifes = 0;

        // The ad needs five deaths in a row, an available video and no no-ads purchase; since the
        // counter resets only when the ad shows, later deaths keep retrying.
        if (deathToAdsSeries >= 5 && AdHelper.HasSkippableVideo && !Player.IsNoAdsPurchased)
        {
            AdHelper.ShowSkippableVideo(null);
            deathToAdsSeries = 0;
        }

        FieldManager.Instance.Clear();
        LevelEnd(false);
    }

    //------
    private void RestartLevel()
    {
        GameCenter.Synchronize();

        // Whatever the offer dialog returns, the series resets and the field is rebuilt.
        if (deathSeries >= 2)
        {
            GameState.Instance.showMenuButton = false;

            DialogManager.Instance.OpenDialog(new DialogIntention<AnimationInTransition, AnimationOutTransition>(
                "SpecialLifeOfferDialog", null, delegate(Dialog dialog, string result)
                {
                    GameState.Instance.showMenuButton = true;
                    deathSeries = 0;
                    FieldManager.Instance.Recreate();
                }));
        }
        else
        {
            FieldManager.Instance.Recreate();
        }
    }

    //------
    private void CloseLevel(float delay = 0f)
    {
        GameCenter.Synchronize();

        // WaitForSecondsRealtime still counts while timeScale is 0 after a pause, and the
        // coroutine restores timeScale before switching to level select.
        StartCoroutine(CloseLevelCoroutine(delay));
        FieldManager.Instance.fade.FadeIn();
    }

    //------
    private IEnumerator CloseLevelCoroutine(float delay)
    {
        yield return new WaitForSecondsRealtime(delay);

        ResumeImmediate();

        GameState.Instance.ToLevelSelectDialog(gameObject.scene);
    }

    //------
    private void NextLevel()
    {
        GameState.Instance.state = GameStateType.InMenu;
        // The level number is advanced before the start dialog, so RestartLevel or CloseLevel run
        // with the next level already current.
        Player.CurrentLevel++;

        GameState.Instance.showMenuButton = false;

        DialogManager.Instance.OpenDialog(new DialogIntention<AnimationInTransition, AnimationOutTransition>(
            "LevelStartDialog", null, delegate(Dialog dialog, string result)
            {
                GameState.Instance.showMenuButton = true;
                if (result == "POSITIVE") RestartLevel();
                else CloseLevel();
            }));
    }

    //------
    private void NextAction(Dialog dialog, string result)
    {
        GameState.Instance.showMenuButton = true;

        // NEGATIVE replays the level and POSITIVE advances; either needs a key or EndlessKeys,
        // otherwise the purchase dialog decides, and declining it closes the level.
        if (result == "NEGATIVE")
        {
            if (GameState.Instance.numberOfKeys > 0 || Player.EndlessKeys)
                RestartLevel();
            else
                GameState.Instance.OpenPurchaseKeysDialog(delegate(Dialog d, string res)
                {
                    if (res == "POSITIVE") RestartLevel();
                    else CloseLevel();
                });
        }
        else if (result == "POSITIVE")
        {
            if (GameState.Instance.numberOfKeys > 0 || Player.EndlessKeys)
                NextLevel();
            else
                GameState.Instance.OpenPurchaseKeysDialog(delegate(Dialog d, string res)
                {
                    if (res == "POSITIVE") NextLevel();
                    else CloseLevel();
                });
        }
        else
        {
            CloseLevel();
        }
    }

    //------
    private void LevelEnd(bool successed)
    {
        // The state becomes InMenu whether or not a dialog follows.
        GameState.Instance.state = GameStateType.InMenu;

        // A defeat opens no dialog when the field was loaded for development.
        if (release)
        {
            if (successed)
            {
                GameState.Instance.showMenuButton = false;

                DialogManager.Instance.OpenDialog(new DialogIntention<AnimationInTransition, AnimationOutTransition>(
                    "LevelCompleteDialog", null, NextAction));
            }
            else if (!FieldManager.Instance.developmentLoad)
            {
                GameState.Instance.showMenuButton = false;

                DialogManager.Instance.OpenDialog(new DialogIntention<AnimationInTransition, AnimationOutTransition>(
                    "LevelDefeatDialog", null, NextAction));
            }
        }
    }

    //------
    public void Pause()
    {
        GameState.Instance.showMenuButton = false;
        // Stopping scaled time freezes gameplay until ClosePauseMenu handles the dialog result.
        Time.timeScale = 0f;
        DialogManager.Instance.OpenDialog(new DialogIntention<AnimationInTransition, AnimationOutTransition>(
            "PauseMenuDialog", null, ClosePauseMenu));
    }

    //------
    public void Resume()
    {
        // Restoring time is left to the counter; ResumeImmediate is the direct way to set
        // timeScale back to 1.
        resumeGameCounter.Resume();
    }

    //------
    public void PauseImmediate()
    {
        Time.timeScale = 0f;
    }

    //------
    public void ResumeImmediate()
    {
        Time.timeScale = 1f;
    }

    //-----
    public void ShowUnfreezeHint()
    {
        unfreezeHint.PlayHint();
    }

    //-----
    public void HideUnfreezeHint()
    {
        unfreezeHint.HideHint();
    }

    //-----
    public void SetUnfreezeHint(bool left)
    {
        unfreezeHint.ShowDirection(left);
    }

    //------
    private void ClosePauseMenu(Dialog d, string result)
    {
        GameState.Instance.showMenuButton = true;

        // Leaving from pause closes the level after 0.7 real seconds, and any other result resumes
        // play.
        if (result == "NEGATIVE")
            CloseLevel(0.7f);
        else
            Resume();
    }

    //------
    public override void OnBackButtonPressed()
    {
        // The back button pauses the game.
        Pause();
    }
}
