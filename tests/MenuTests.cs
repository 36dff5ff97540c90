/*
 * Walks the menus as a player would: start screen, level select, level start, key purchase,
 * options, pause, level end, rate-us and offer dialogs, checking which scenes are loaded and what
 * Player and GameState hold afterwards. Menus sets up each scene's contents and loads the start
 * screen; Press, Back and PlayLevel then act and give the transitions half a second or more to run
 * before anything is asserted.
 */
using System.Linq;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.UI;
using Hive.InAppPurchases;
using Xunit;
using UnitySceneManager = UnityEngine.SceneManagement.SceneManager;

public class MenuTests
{
    static void Press(Button button)
    {
        World.Press(button);
        // Half a second lets the dialog or scene transition finish.
        Engine.Run(0.5f);
    }

    static T Find<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }

    static void Back()
    {
        Input.PressButton("Cancel");
        // Cancel is held for one frame only, so it counts as a single press.
        Engine.Step(1f / 60f);
        Input.ReleaseButton("Cancel");
        Engine.Run(0.5f);
    }

    static string Music()
    {
        // The looping source is the music one, and its clip name tells which theme is playing.
        return SoundManager.Instance.GetComponents<AudioSource>().First(s => s.loop).clip.name;
    }

    /// <summary>
    /// The scenes as they hold their screens and dialogs (with the canvas scalers and page-swipe gestures their objects
    /// carry, and the sprite of the character icon prefab), the HUD with the developer tools, then the start screen as
    /// the app starts it.
    /// </summary>
    static void Menus()
    {
        World.Fresh();
        World.InScene<StartScreen>("StartScreen");
        World.InScene<LevelSelectDialog>("LevelSelectDialog", d =>
        {
            d.gameObject.AddComponent<CanvasScaler>();
            d.selector.gameObject.AddComponent<TransformGesture>();
        });
        Resources.Load<CharacterSelectIcon>("Prefabs/UI/characterSelectIcon").gameObject.AddComponent<tk2dSprite>();
        World.InScene<LevelStartDialog>("LevelStartDialog", d =>
        {
            d.gameObject.AddComponent<CanvasScaler>();
            d.characterSelector.gameObject.AddComponent<CanvasScaler>();
            d.characterSelector.selector.gameObject.AddComponent<TransformGesture>();
        });
        World.InScene<PurchaseKeysDialog>("PurchaseKeysDialog");
        World.InScene<OptionsDialog>("OptionsDialog");
        World.InScene<RestoreRurchasesDialog>("RestorePurchasesDialog");
        World.InScene<PauseMenuDialog>("PauseMenuDialog");
        World.InScene<LevelCompleteDialog>("LevelCompleteDialog");
        World.InScene<LevelDefeatDialog>("LevelDefeatDialog");
        World.InScene<RateUsDialog>("RateUsDialog");
        World.InScene<SpecialJemsOfferDialog>("SpecialJemsOfferDialog");
        World.InScene<GameSessionState>("Gameplay", s =>
        {
            s.gameObject.AddComponent<Canvas>();
            s.release = true;
        });
        World.InScene<FieldManager>("Gameplay", m => m.awakeOnStart = true);
        World.Hud();
        World.Hold<DeveloperTools>(typeof(Canvas));
        // An immediate transition, so the start screen is ready after the half-second run.
        SceneManager.Instance.LoadScene(new ImmediateSceneTransition("StartScreen"));
        Engine.Run(0.5f);
    }

    static void ToLevelSelect()
    {
        Press(Find<StartScreen>().startButton);
    }

    static LevelOpenButton LevelButton(int level)
    {
        // Single throws if the level has no button or more than one.
        return Object.FindObjectsOfType<LevelOpenButton>().Single(b => b.levelNumber == level);
    }

    /// <summary>Level select, the level's button, then the start button of LevelStartDialog.</summary>
    static void PlayLevel(int level)
    {
        ToLevelSelect();
        Press(LevelButton(level));
        Press(Find<LevelStartDialog>().levelStartButton);
        // An extra second for the gameplay scene to load and the hero to appear.
        Engine.Run(1f);
    }

    [Fact]
    public void StartButtonOpensLevelSelectAndBackQuits()
    {
        Menus();

        ToLevelSelect();

        Assert.True(World.Loaded("LevelSelectDialog"));
        Assert.False(World.Loaded("StartScreen"));
        // Back from level select returns to the start screen; back on the start screen asks the
        // app to quit.
        Back();
        Assert.True(World.Loaded("StartScreen"));
        Assert.False(World.Loaded("LevelSelectDialog"));
        Back();
        Assert.True(Application.quitRequested);
        World.AssertNoErrors();
    }

    [Fact]
    public void TheEndlessButtonStartsLevelZeroThroughLevelStartDialogAndClosingItShowsTheMenuButton()
    {
        Menus();
        // Set to 3 to show that the endless button resets it to 0.
        Player.CurrentLevel = 3;

        Press(Find<StartScreen>().infiniteGameButton);
        // Closing level start without playing brings back the menu button.
        Press(Find<LevelStartDialog>().closeButton);
        Assert.False(World.Loaded("LevelStartDialog"));
        Assert.True(GameState.Instance.showMenuButton);
        Press(Find<StartScreen>().infiniteGameButton);
        Press(Find<LevelStartDialog>().levelStartButton);
        Engine.Run(1f);

        Assert.True(World.Loaded("Gameplay"));
        Assert.Equal(0, Player.CurrentLevel);
        Assert.IsType<TimeDistributedGameField>(FieldManager.Instance.GetFirstField());
        Assert.True(GameState.Instance.showMenuButton);
        World.AssertNoErrors();
    }

    [Fact]
    public void LevelSelectShowsPagesOfLevelsAndRemembersThePage()
    {
        Menus();
        Player.LevelsUnlocked = 14;
        Player.SetStarsCollectedOnLevel(13, 2);
        Player.CurrentLevelPage = 2;

        ToLevelSelect();
        var dialog = Find<LevelSelectDialog>();

        // Twelve buttons on each page.
        Assert.Equal(12 * dialog.numberOfPages, Object.FindObjectsOfType<LevelOpenButton>().Length);
        Assert.Equal(LevelState.Unlocked, LevelButton(14).levelState);
        Assert.Equal(LevelState.Locked, LevelButton(15).levelState);
        // The sprite name reflects the two stars recorded for level 13.
        Assert.Equal("2Stars", LevelButton(13).stars.spriteName);
        // Ten pages, with the remembered page 2 shown.
        Assert.Equal("2 / 10", dialog.pageNumber.Text);
        // A leftward drag of 500 pixels turns to page 3, which is saved and shown again on the
        // next visit.
        dialog.selector.GetComponent<TransformGesture>().Drag(new Vector3(-500f, 0f, 0f));
        Engine.Run(1f);
        Assert.Equal(3, Player.CurrentLevelPage);
        Press(dialog.closeDialogButton);
        Assert.True(World.Loaded("StartScreen"));
        ToLevelSelect();
        Assert.Equal("3 / 10", Find<LevelSelectDialog>().pageNumber.Text);
        World.AssertNoErrors();
    }

    [Fact]
    public void ALevelButtonStartsTheLevelThroughLevelStartDialogAndSpendsAKey()
    {
        Menus();
        Player.LevelsUnlocked = 3;

        PlayLevel(2);

        Assert.True(World.Loaded("Gameplay"));
        Assert.False(World.Loaded("LevelStartDialog"));
        Assert.Equal(2, Player.CurrentLevel);
        Assert.True(Character.IsCreated);
        // Starting a level spends one key.
        Assert.Equal(Units.MaxNumberOfKeys - 1, Player.NumberOfKeys);
        World.AssertNoErrors();
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void WithNoKeyOnlyEndlessKeysOpenLevelStartElsePurchaseKeys(bool endless)
    {
        Menus();
        Player.EndlessKeys = endless;
        GameState.Instance.numberOfKeys = 0;

        ToLevelSelect();
        Press(LevelButton(1));

        // With no keys, the level button opens level start only when keys are endless, and the
        // purchase dialog otherwise.
        Assert.Equal(endless, World.Loaded("LevelStartDialog"));
        Assert.Equal(!endless, World.Loaded("PurchaseKeysDialog"));
        World.AssertNoErrors();
    }

    [Fact]
    public void DecliningToBuyKeysAtLevelSelectBringsBackTheMenuButton()
    {
        Menus();
        GameState.Instance.numberOfKeys = 0;

        ToLevelSelect();
        Press(LevelButton(1));
        // The menu button is hidden while the purchase dialog is open and comes back once it
        // closes.
        Assert.False(GameState.Instance.menuButton.gameObject.activeSelf);
        Press(Find<PurchaseKeysDialog>().closeButton);

        Assert.False(World.Loaded("PurchaseKeysDialog"));
        Assert.True(GameState.Instance.menuButton.gameObject.activeSelf);
        World.AssertNoErrors();
    }

    [Fact]
    public void OptionsToggleMusicAndSoundSwitchControlsAndRestorePurchases()
    {
        Menus();
        // The no-ads product is marked paid, so pressing the remove-ads button records the
        // purchase.
        InAppPurchases.TestOnlyMarkPaid(InAppProducts.RemoveAds);

        Press(GameState.Instance.menuButton);
        var options = Find<OptionsDialog>();
        Press(options.musicButton);
        Press(options.soundButton);
        // Switches the control scheme to 1.
        Press(options.setControlButton);
        Press(options.removeAdsButton);

        Assert.False(PlayerData.Instance.MusicEnabled);
        Assert.True(SoundManager.Instance.MuteMusic);
        Assert.False(PlayerData.Instance.SfxEnabled);
        Assert.True(SoundManager.Instance.MuteSfx);
        Assert.Equal(1, Player.ControlScheme);
        Assert.True(options.schemeIcons2.activeSelf);
        Assert.True(Player.IsNoAdsPurchased);
        // All characters are marked paid only now, so restoring purchases is what unlocks them.
        InAppPurchases.TestOnlyMarkPaid(InAppProducts.AllCharacters);
        Press(options.restorePurchasesButton);
        Press(Find<RestoreRurchasesDialog>().ok);
        Assert.Equal(Units.CharactersTotal, Player.CharactersUnlocked);
        Assert.False(options.removeAdsButton.IsEnabled);
        World.AssertNoErrors();
    }

    [Fact]
    public void PauseStopsTimeAndResumeCountsDownBeforePlayGoesOn()
    {
        Menus();
        PlayLevel(1);

        Press(GameState.Instance.menuButton);
        // Opening the pause menu stops time.
        Assert.Equal(0f, Time.timeScale);
        Press(Find<PauseMenuDialog>().resumeButton);
        Assert.False(World.Loaded("PauseMenuDialog"));
        // Time stays stopped after resume until the countdown ends, within 3.5 s.
        Assert.Equal(0f, Time.timeScale);
        Engine.Run(3.5f);
        Assert.Equal(1f, Time.timeScale);

        // Back during play opens the pause menu as well.
        Back();
        Assert.Equal(0f, Time.timeScale);
        Press(Find<PauseMenuDialog>().exitButton);
        Engine.Run(1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(World.Loaded("LevelSelectDialog"));
        Assert.False(World.Loaded("Gameplay"));
        World.AssertNoErrors();
    }

    [Fact]
    public void HudSwapsCountersAndMusicWithTheState()
    {
        World.Fresh();
        var hud = World.Hud();
        Engine.Step(0.1f);

        // Setting the state swaps the counters at once; the gameplay music needs the one-second
        // run.
        hud.state = GameStateType.InMenu;
        Assert.True(hud.keyCounter.gameObject.activeSelf);
        Assert.False(hud.heartCounter.gameObject.activeSelf);
        Assert.Equal("TempleOfSpikes_Menu_Theme", Music());
        hud.state = GameStateType.InGame;
        Engine.Run(1f);

        Assert.False(hud.keyCounter.gameObject.activeSelf);
        Assert.True(hud.heartCounter.gameObject.activeSelf);
        Assert.True(hud.starsetCounter.gameObject.activeSelf);
        Assert.StartsWith("TempleOfSpikes_Gameplay_Theme", Music());
        World.AssertNoErrors();
    }

    [Fact]
    public void APendingOfferOpensBeforeLevelStartDialog()
    {
        Menus();
        // A pending gems offer is shown before level start, which opens once the offer closes.
        GameState.Instance.currentOffer = OfferType.Gems;

        ToLevelSelect();
        Press(LevelButton(1));
        Assert.True(World.Loaded("SpecialJemsOfferDialog"));
        Assert.False(World.Loaded("LevelStartDialog"));
        Press(Find<SpecialJemsOfferDialog>().closeButton);

        Assert.True(World.Loaded("LevelStartDialog"));
        World.AssertNoErrors();
    }

    [Fact]
    public void LevelEndDialogsLeadToTheNextLevelAReplayOrLevelSelect()
    {
        Menus();
        Player.LevelsUnlocked = 5;
        PlayLevel(3);

        // Passing the field opens the complete dialog, whose next button moves to level 4 through
        // level start.
        GameSessionState.Instance.FieldPassed();
        Engine.Run(1.5f);
        Press(Find<LevelCompleteDialog>().nextButton);
        Assert.Equal(4, Player.CurrentLevel);
        Press(Find<LevelStartDialog>().levelStartButton);
        Engine.Run(1f);
        Assert.Equal(4, Player.CurrentLevel);
        Assert.True(Character.IsCreated);
        // Two level starts have spent two keys.
        Assert.Equal(Units.MaxNumberOfKeys - 2, Player.NumberOfKeys);

        // Death opens the defeat dialog; replay restarts the level and spends a third key.
        GameSessionState.Instance.CharacterDead();
        Engine.Run(0.5f);
        Press(Find<LevelDefeatDialog>().replayButton);
        Engine.Run(1f);
        Assert.True(Character.IsCreated);
        Assert.Equal(Units.MaxNumberOfKeys - 3, Player.NumberOfKeys);

        GameSessionState.Instance.CharacterDead();
        Engine.Run(0.5f);
        // Closing the defeat dialog leaves gameplay for level select.
        Press(Find<LevelDefeatDialog>().closeButton);
        Engine.Run(1f);
        Assert.True(World.Loaded("LevelSelectDialog"));
        Assert.False(World.Loaded("Gameplay"));
        World.AssertNoErrors();
    }

    [Theory]
    [InlineData("likeButton", true, 5)]
    [InlineData("dislikeButton", true, 5)]
    [InlineData("closeButton", false, 0)]
    [InlineData("dislikeButton", true, 5, true)]
    public void RateUsAfterFiveWinsInARowRatesOrStartsTheSeriesAgain(string answer, bool rated, int series, bool lastLevel = false)
    {
        Menus();
        // Four wins so far; passing level 1 makes five, which brings up the rate-us dialog.
        Player.WinSeries = 4;
        PlayLevel(1);
        if (lastLevel)
            Player.CurrentLevel = Units.LevelsTotal;

        GameSessionState.Instance.FieldPassed();
        Engine.Run(1.5f);
        var dialog = Find<RateUsDialog>();
        // Reflection reads the button field named by the case.
        Press((Button)typeof(RateUsDialog).GetField(answer).GetValue(dialog));
        Engine.Run(0.5f);

        // Like and dislike both mark the game rated and keep the series at 5; closing leaves it
        // unrated and resets the series to 0; only like opens the review page.
        Assert.Equal(rated, Player.GameRated);
        Assert.Equal(series, Player.WinSeries);
        Assert.Equal(answer == "likeButton", Application.openedURLs.Contains(AppProfile.Instance.GetApplicationReviewPageUrl()));
        Assert.Equal(!lastLevel, World.Loaded("LevelCompleteDialog"));
        Assert.Equal(lastLevel, World.Loaded("LevelSelectDialog"));
        World.AssertNoErrors();
    }
}
