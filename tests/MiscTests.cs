/*
 * Exercises the achievement screens and toasts, achievement progress across a save and load, the
 * developer settings and tools panels, and the start screen movie and character. Every test starts
 * from World.Fresh(), then sets Player values, places objects with World.InScene or World.Hold,
 * and advances time with Engine.Step or Engine.Run before asserting. Most tests end with
 * World.AssertNoErrors. The SettingsPanel and Click helpers are shared by the three developer-mode
 * tests.
 */
using System.IO;
using System.Linq;
using Hive;
using Hive.GameCenter;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MiscTests
{
    [Fact]
    public void TreasuresDialogShowsTwentyIconsAndATapShowsOneDescription()
    {
        World.Fresh();
        World.Launch();
        var hud = World.Hud();
        World.InScene<TreasuresDialog>("TreasuresDialog");
        // Twelve stars is below the fleece's 100-star goal, so the fleece stays locked while the
        // test expects the scarab unlocked; the new-achievement flag is raised so the test can
        // prove that opening the dialog clears it.
        Player.NumberOfStars = 12;
        Player.HaveNewAchievement = true;

        var chest = World.Hold<TreasureChestButton>();
        // One step runs the held chest button before the HUD state is changed.
        Engine.Step(1f / 60f);
        // Setting InGame first means the InMenu assertion below shows that opening the dialog
        // switched the state.
        hud.state = GameStateType.InGame;
        Engine.Run(1f);
        World.Press(chest);
        Engine.Run(0.5f);
        var dialog = Object.FindObjectOfType<TreasuresDialog>();
        // Passing true also counts inactive icons, so all 20 are found, including hidden ones.
        var icons = dialog.content.GetComponentsInChildren<AchievementIcon>(true);

        Assert.Equal(GameStateType.InMenu, hud.state);
        Assert.Equal(20, icons.Length);
        Assert.False(Player.HaveNewAchievement);
        var scarab = icons.Single(i => i.type == AchievementType.GoldenScarab);
        var fleece = icons.Single(i => i.type == AchievementType.GoldenFleece);
        Assert.False(scarab.locked);
        Assert.True(fleece.locked);
        Assert.All(icons, i => Assert.False(i.description.visible));

        // Tapping the scarab and then the fleece checks that only one description is visible at a
        // time.
        scarab.tap.Tap(Vector2.zero);
        Engine.Run(0.5f);
        Assert.True(scarab.description.visible);
        Assert.Equal("GOLDEN SCARAB", scarab.description.text.Text);

        fleece.tap.Tap(Vector2.zero);
        Engine.Run(0.5f);
        Assert.False(scarab.description.visible);
        Assert.True(fleece.description.visible);
        Assert.Equal("COLLECT 100 STARS.", fleece.description.text.Text);

        World.Press(dialog.closeButton);
        Engine.Run(0.5f);
        // Unity's overloaded == treats a destroyed object as null, so this shows the close button
        // destroyed the dialog.
        Assert.True(dialog == null);
        World.AssertNoErrors();
    }

    [Fact]
    public void AchievementsDialogLaysOutPagesOfButtonsWithProgress()
    {
        World.Fresh();
        World.Launch();
        World.Hud();
        // The selector gets a TransformGesture so the test can drag it between pages.
        World.InScene<AchievementsDialog>("AchievementsDialog", d => d.selector.gameObject.AddComponent<TransformGesture>());
        // Forty stars set the fleece's progress bar to 40 out of its maximum of 100.
        Player.NumberOfStars = 40;

        var list = World.Hold<AchievementsListButton>();
        Engine.Step(1f / 60f);
        World.Press(list);
        Engine.Run(0.5f);
        var dialog = Object.FindObjectOfType<AchievementsDialog>();
        var buttons = dialog.content.GetComponentsInChildren<AchivementButton>(true);

        Assert.Equal(20, buttons.Length);
        // Buttons are indexed by the enum value, so this relies on them being created in
        // AchievementType order.
        var scarab = buttons[(int)AchievementType.GoldenScarab];
        Assert.Equal("GOLDEN SCARAB", scarab.treasureName.Text);
        Assert.False(scarab.progressBar.gameObject.activeSelf);
        var fleece = buttons[(int)AchievementType.GoldenFleece];
        // The fleece button is offset by exactly one reference width along x in the page layout.
        Assert.Equal(Units.ReferencePixelWidht, fleece.transform.localPosition.x);
        Assert.True(fleece.progressBar.gameObject.activeSelf);
        Assert.Equal(100f, fleece.progressBar.maxValue);
        Assert.Equal(40f, fleece.progressBar.value);

        // A 400-unit leftward drag moves the selector from the first page to the second, and the
        // label reads "2 / 4".
        dialog.selector.GetComponent<TransformGesture>().Drag(new Vector3(-400f, 0f, 0f));
        Engine.Run(1f);
        Assert.Equal(2, dialog.selector.currentPageNumber);
        Assert.Equal("2 / 4", dialog.pageNumber.Text);
        World.AssertNoErrors();
    }

    [Fact]
    public void AchievementMessagesShowOneAtATime()
    {
        World.Fresh();
        // No Launch or HUD is needed here; a held message is enough to show queued toasts.
        var message = World.Hold<AchievementMessage>();

        // Two achievements are queued at once, and only the first is shown at first.
        AchievementMessage.Queue(AchievementType.Ouroboros);
        AchievementMessage.Queue(AchievementType.CrystalSkull);
        Engine.Run(1f);

        Assert.True(Player.HaveNewAchievement);
        Assert.Equal("Ouroboros", message.icon.spriteName);
        // Ouroboros is matched against the first entry of Achievements.Descriptions.
        Assert.Equal(Achievements.Descriptions[0], message.desctiprion.Text);
        Assert.Equal(Vector3.zero, message.transform.localPosition);

        // Three more seconds, four in all, let the first toast finish so the queued CrystalSkull
        // replaces it.
        Engine.Run(3f);
        Assert.Equal("CrystalSkull", message.icon.spriteName);
        World.AssertNoErrors();
    }

    [Fact]
    public void AGainIsToldToThePlatformWhenTheLevelRestartsAndToastedOnce()
    {
        World.Fresh();
        World.Launch();
        World.InScene<LevelDefeatDialog>("LevelDefeatDialog");
        var message = World.Hold<AchievementMessage>();
        World.Gameplay();
        World.Die();
        // A death alone does not flag the achievement; only the replay press does.
        Assert.False(Player.HaveNewAchievement);

        World.Press(Object.FindObjectOfType<LevelDefeatDialog>().replayButton);
        Engine.Run(1f);

        Assert.True(Player.HaveNewAchievement);
        Assert.Equal("Ouroboros", message.icon.spriteName);
        // The platform receives the first-death achievement id.
        Assert.Contains("GOOGLE_PLAY_ACHIEVEMENT_ID_FIRST_DEATH", AchievementsPlatform.unlocked);
        // After the flag is cleared, a save, load and GameCenter.Synchronize must not raise it
        // again, so the gain is toasted once.
        Player.HaveNewAchievement = false;
        PlayerData.Instance.Save();
        PlayerData.Instance.Load();
        GameCenter.Synchronize();
        Assert.False(Player.HaveNewAchievement);
        World.AssertNoErrors();
    }

    [Fact]
    public void AchievementProgressStaysInItsBoundsAndSurvivesARestart()
    {
        World.Fresh();

        // These values are chosen so each achievement's stored value can be checked against its
        // bounds after the save and load below.
        Player.NumberOfStars = 150;
        Player.CharactersUnlocked = Units.CharactersTotal;
        Achievements.DevilDeaths.Value = -5;
        PlayerData.Instance.Save();
        PlayerData.Instance.Load();

        // 150 stars reads back capped per achievement: 10 for TenStars and 100 for HundredStars,
        // while TwoHundredStars keeps 150 and stays unearned.
        Assert.Equal(10, Achievements.TenStars.Value);
        Assert.Equal(100, Achievements.HundredStars.Value);
        Assert.Equal(150, Achievements.TwoHundredStars.Value);
        Assert.True(Achievements.HundredStars.Gained);
        Assert.False(Achievements.TwoHundredStars.Gained);
        // Unlocking every character is enough to gain Cthulhu.
        Assert.True(Achievements.Cthulhu.Gained);
        // The negative DevilDeaths value reads back clamped to 0.
        Assert.Equal(0, Achievements.DevilDeaths.Value);
    }

    /// <summary>The settings panel as the gameplay scene holds it: joined to the scene's field manager, not a blank one of its own.</summary>
    static GameplaySettings SettingsPanel(FieldManager manager)
    {
        var panel = World.Hold<GameplaySettings>();
        // The held panel comes with its own field manager; destroying it and assigning the scene's
        // manager makes the panel edit the live field.
        Object.Destroy(panel.manager.gameObject);
        panel.manager = manager;
        Engine.Step(1f / 60f);
        return panel;
    }

    static void Click(UnityEngine.UI.Button button)
    {
        // Invokes the click listeners directly instead of going through World.Press.
        button.onClick.Invoke();
    }

    [Fact]
    public void GameplaySettingsSavesTheEditedLevelAndRebuildsIt()
    {
        World.Fresh();
        Player.DeveloperMode = true;
        var manager = World.Gameplay();
        var panel = SettingsPanel(manager);
        // Developer mode shows the settings button, but the canvas stays hidden until LoadAndShow.
        Assert.True(panel.gameplaySettingsButton.gameObject.activeSelf);
        Assert.False(panel.canvas.enabled);

        panel.LoadAndShow();
        Assert.True(panel.canvas.enabled);
        // The shipped width of 10 becomes 11 after one increment, and OK rebuilds the grid and
        // writes levelSettings1.xml.
        Assert.Equal(10, panel.fieldWidth.value);
        Click(panel.fieldWidth.increment);
        Click(panel.okButton);
        Engine.Run(0.5f);

        Assert.False(panel.canvas.enabled);
        Assert.Equal(11, manager.GetFirstField().fieldGrid.GetLength(0));
        Assert.Contains("<fieldWidth value=\"11\" />", File.ReadAllText(Path.Combine(HiveFoundation.Instance.InternalStoragePath, "levelSettings1.xml")));
        World.AssertNoErrors();
    }

    [Fact]
    public void DeveloperToolsEditPlayerValues()
    {
        World.Fresh();
        Player.DeveloperMode = true;
        World.Hud();
        // The Canvas type is passed so the held tools object has a Canvas to enable in Show.
        var tools = World.Hold<DeveloperTools>(typeof(Canvas));
        Engine.Step(1f / 60f);
        Assert.True(tools.developerToolsButton.gameObject.activeSelf);

        tools.Show();
        Assert.True(tools.GetComponent<Canvas>().enabled);
        Assert.Equal(Player.NumberOfKeys, tools.numberOfKeys.value);
        // The key counter starts at the player's value, so one decrement leaves MaxNumberOfKeys
        // minus 1, and one increment of levels unlocked gives 2.
        Click(tools.numberOfKeys.decrement);
        Click(tools.levelsUnlocked.increment);
        tools.endlessKeys.isOn = true;
        // Both offer toggles are turned on, but afterwards only the characters offer stands: the
        // gems toggle reads off and the current offer is Characters.
        tools.gemsOffer.isOn = true;
        tools.charactersOffer.isOn = true;

        Assert.Equal(Units.MaxNumberOfKeys - 1, Player.NumberOfKeys);
        Assert.Equal(2, Player.LevelsUnlocked);
        Assert.True(Player.EndlessKeys);
        Assert.False(tools.gemsOffer.isOn);
        Assert.Equal(OfferType.Characters, GameState.Instance.currentOffer);
        World.AssertNoErrors();
    }

    [Fact]
    public void InDeveloperModeTheNextLoadReadsTheSavedSettingsAndOtherwiseTheShippedOnes()
    {
        World.Fresh();
        Player.DeveloperMode = true;
        var panel = SettingsPanel(World.Gameplay());
        panel.LoadAndShow();
        Click(panel.fieldWidth.increment);
        Click(panel.spikesOnFieldMax.increment);
        panel.iceBlocksEnabled.isOn = true;
        panel.fieldForm.value = 1;
        panel.turnDelay.value = 2;
        panel.characrerGravity.value = 2;
        Click(panel.okButton);

        // Engine.Reset followed by a fresh gameplay scene shows the edits were saved, not just
        // held in memory.
        Engine.Reset();
        var manager = World.Gameplay();
        // Each edit reads back: width 11, spikes max 5, ice blocks on, form index 1 as LeftLadder,
        // turn delay index 2 as 0.075 and gravity index 2 as 150.
        Assert.Equal(11, manager.fieldSettings.width);
        Assert.Equal(5, manager.spikesOnFieldMax);
        Assert.True(manager.fieldSettings.hasIceBlocks);
        Assert.Equal(GameFieldForm.LeftLadder, manager.fieldSettings.form);
        Assert.Equal(0.075f, manager.characterSettings.turnDelay);
        Assert.Equal(150, manager.characterSettings.gravity);
        World.AssertNoErrors();

        // With developer mode off, the shipped values return: width 10, spikes max 4 and turn
        // delay 0.05.
        Player.DeveloperMode = false;
        Engine.Reset();
        manager = World.Gameplay();
        Assert.Equal(10, manager.fieldSettings.width);
        Assert.Equal(4, manager.spikesOnFieldMax);
        Assert.Equal(0.05f, manager.characterSettings.turnDelay);
    }

    [Fact]
    public void StartScreenMovieLaysOutForegroundAndBackgroundBlocks()
    {
        World.Fresh();
        var canvas = new GameObject("canvas").AddComponent<CanvasScaler>();
        // The scaler's reference width is ReferencePixelWidht, which sets the block size used
        // below.
        canvas.referenceResolution = new Vector2(Units.ReferencePixelWidht, Screen.height / 2f);
        var movie = World.Hold<StartScreenMovie>();
        movie.transform.SetParent(canvas.transform, false);

        Engine.Step(1f / 60f);

        var blocks = movie.GetComponentsInChildren<BaseBlock>();
        var back = movie.GetComponentsInChildren<BaseBackgroundBlock>();
        // A block is one tenth of the reference width, so the last block's x of 19.5 blocks is
        // 1.95 reference widths.
        var size = Units.ReferencePixelWidht / 10f;
        Assert.Equal(60, blocks.Length);
        Assert.Equal(200, back.Length);
        // Foreground blocks sit at z -0.1 and background blocks at z 0.5; every foreground block
        // is scaled by 2 and every background block uses skin 6.
        Assert.Equal(new Vector3(size * 19.5f, size * 4.5f, -0.1f), blocks.Last().transform.localPosition);
        Assert.Equal(new Vector3(size * 19.5f, size * 14.8f, 0.5f), back.Last().transform.localPosition);
        Assert.All(blocks, b => Assert.Equal(Vector3.one * 2f, b.transform.localScale));
        Assert.All(back, b => Assert.Equal(6, b.skin));
        World.AssertNoErrors();
    }

    [Fact]
    public void StartScreenCharacterPlaysTheCurrentCharactersIdleOnce()
    {
        World.Fresh();
        Player.CurrentCharacter = CharacterType.Pirate;
        var character = World.Hold<StartScreenCharacter>(typeof(tk2dSpriteAnimator));
        var animator = character.GetComponent<tk2dSpriteAnimator>();
        Engine.Step(1f / 60f);

        // Raising idle once plays the current character's idle, "PirateIdle" for the Pirate, and
        // the flag reads false afterwards, so it plays only once.
        character.idle = true;
        Engine.Step(1f / 60f);

        Assert.Equal("PirateIdle", animator.playing);
        Assert.False(character.idle);
        World.AssertNoErrors();
    }
}
