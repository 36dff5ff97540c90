/*
 * Checks the Hive framework pieces the game relies on: saved player data, sound settings, the
 * dialog manager with its queue and back-button handling, the wait screen, buttons, the app
 * delegate, achievements and the app profile. Each test begins with Engine.Reset, and those
 * touching saves first point the persistent data path at a new temporary directory. PutInScenes
 * fills scenes by adding a root object to each scene of a given name as it loads, and the handler
 * built by Intention collects dialog results as "scene:result" strings.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Hive.GameCenter;
using TouchScript.Gestures;
using UnityEngine;
using Xunit;
using UnitySceneManager = UnityEngine.SceneManagement.SceneManager;

public class HiveTests
{
    class TestDialog : Dialog
    {
        public object data;

        public override void OnLoaded(object data)
        {
            this.data = data;
        }
    }

    class TestScreen : SceneScreen
    {
        /// <summary>
        /// Counts back-button presses that reach the screen rather than a dialog.
        /// </summary>
        public int backPresses;

        public override void OnBackButtonPressed()
        {
            backPresses++;
        }
    }

    class TestAppDelegate : AppDelegateBase
    {
        /// <summary>
        /// Names of the hooks in the order they ran, each followed by a space.
        /// </summary>
        public string calls = "";

        protected override void OnLaunch() { calls += "launch "; }
        protected override void OnPause() { calls += "pause "; }
        protected override void OnResume() { calls += "resume "; }
    }

    static void FreshSaves()
    {
        // A new empty directory, so Load starts from defaults and no test reads another's saves.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        PlayerData.Instance.Load();
    }

    /// <summary>Plays the scene's part: each scene of that name, once loaded, holds an animated root carrying T.</summary>
    static void PutInScenes<T>(string sceneName) where T : Component
    {
        // The handler stays subscribed, so every later load of a scene with this name gets a root
        // as well.
        UnitySceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name != sceneName)
                return;
            var go = new GameObject(sceneName);
            go.AddComponent<Animator>();
            go.AddComponent<SceneRoot>();
            go.AddComponent<T>();
            // Moved into the loaded scene so that it unloads along with it.
            UnitySceneManager.MoveGameObjectToScene(go, scene);
        };
    }

    static DialogIntention<AnimationInTransition, AnimationOutTransition> Intention(string scene, object data, List<string> results)
    {
        // Records each result as scene name, colon and result, e.g. "TestDialog:POSITIVE".
        return new DialogIntention<AnimationInTransition, AnimationOutTransition>(scene, data, (dialog, result) => results.Add(scene + ":" + result));
    }


    [Fact]
    public void PlayerDataValuesSurviveSaveAndAFreshLoad()
    {
        Engine.Reset();
        FreshSaves();
        var ticks = new UserData.CachedInt64("Test.ticks", 0);
        var seconds = new UserData.CachedSingle("Test.seconds", 0f);

        Assert.True(PlayerData.Instance.SfxEnabled);
        PlayerData.Instance.SfxEnabled = false;
        // A value beyond 32 bits shows that all 64 bits survive the save.
        ticks.SetValue(638000000000000001);
        seconds.SetValue(12.5f);
        PlayerData.Instance.Save();
        // Changed after saving; Load must bring back the saved value instead of keeping this one.
        ticks.SetValue(1);
        PlayerData.Instance.Load();

        Assert.False(PlayerData.Instance.SfxEnabled);
        Assert.Equal(638000000000000001, ticks.GetValue());
        Assert.Equal(12.5f, seconds.GetValue());
    }

    [Fact]
    public void TurningMusicOffThroughPlayerDataMutesTheMusic()
    {
        Engine.Reset();
        FreshSaves();
        SoundManager.Instance.PlayMusic("Audio/Music/menu");

        PlayerData.Instance.MusicEnabled = false;

        Assert.True(SoundManager.Instance.MuteMusic);
        // The playing music source itself is muted, not only the flag.
        Assert.True(SoundManager.Instance.GetComponents<AudioSource>().Single(s => s.isPlaying).mute);
    }

    [Fact]
    public void ADialogGetsItsDataAndItsHandlerGetsTheResultOnce()
    {
        Engine.Reset();
        PutInScenes<TestDialog>("TestDialog");
        var results = new List<string>();

        DialogManager.Instance.OpenDialog(Intention("TestDialog", 7, results));
        Engine.Run(0.1f);
        var dialog = Object.FindObjectOfType<TestDialog>();
        dialog.Close("POSITIVE");
        // This second close is ignored: the handler gets only the first result.
        dialog.Close("NEGATIVE");
        Engine.Run(0.1f);

        Assert.Equal(7, dialog.data);
        Assert.Equal(new[] { "TestDialog:POSITIVE" }, results);
        // Closing unloads the dialog's scene.
        Assert.False(World.Loaded("TestDialog"));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void AQueuedDialogOpensOnlyAfterTheOpenOneCloses()
    {
        Engine.Reset();
        PutInScenes<TestDialog>("First");
        PutInScenes<TestDialog>("Second");
        var results = new List<string>();

        DialogManager.Instance.OpenDialog(Intention("First", null, results));
        // Queued while First is open, so Second stays unloaded until First closes.
        DialogManager.Instance.QueueDialog(Intention("Second", null, results));
        Engine.Run(0.1f);
        Assert.False(World.Loaded("Second"));

        Object.FindObjectOfType<TestDialog>().Close();
        Engine.Run(0.1f);

        // Closing with no result gives an empty one, hence "First:".
        Assert.Equal(new[] { "First:" }, results);
        Assert.True(World.Loaded("Second"));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void TheBackButtonCancelsTheOpenDialogElseGoesToTheScreen()
    {
        Engine.Reset();
        PutInScenes<TestDialog>("TestDialog");
        var screen = new GameObject("screen").AddComponent<TestScreen>();
        var results = new List<string>();
        DialogManager.Instance.OpenDialog(Intention("TestDialog", null, results));
        Engine.Run(0.1f);

        // Cancel goes first to the open dialog and closes it as CANCELED, and the screen hears
        // nothing.
        Input.PressButton("Cancel");
        Engine.Run(0.1f);
        Input.ReleaseButton("Cancel");
        Assert.Equal(new[] { "TestDialog:CANCELED" }, results);
        Assert.Equal(0, screen.backPresses);

        // With no dialog open, Cancel reaches the screen.
        Input.PressButton("Cancel");
        Engine.Run(0.1f);
        Assert.Equal(1, screen.backPresses);
    }

    [Fact]
    public void TheWaitScreenGoesAlsoWhenHiddenInTheFrameItIsShown()
    {
        Engine.Reset();
        var loads = 0;
        UnitySceneManager.sceneLoaded += (scene, mode) => loads++;

        WaitScreen.Show<AnimationInTransition, AnimationOutTransition>();
        // Hidden in the same frame it is shown: the scene still loads once and is then unloaded.
        WaitScreen.Hide();
        Engine.Run(0.1f);
        Assert.Equal(1, loads);
        Assert.False(World.Loaded(WaitScreen.SCENE_NAME));

        WaitScreen.Show<AnimationInTransition, AnimationOutTransition>();
        Engine.Run(0.1f);
        Assert.True(World.Loaded(WaitScreen.SCENE_NAME));
        WaitScreen.Hide();
        Engine.Run(0.1f);
        Assert.False(World.Loaded(WaitScreen.SCENE_NAME));
    }

    [Fact]
    public void AButtonIsPressedWhenTheTouchIsReleased()
    {
        Engine.Reset();
        var button = new GameObject("button").AddComponent<Button>();
        var presses = 0;
        button.OnPressed += (sender, args) => presses++;

        button.GetComponent<PressGesture>().Press(Vector2.zero);
        // Pressing alone does not fire OnPressed; the release does.
        Assert.Equal(0, presses);
        button.GetComponent<ReleaseGesture>().Release();
        Assert.Equal(1, presses);
    }

    [Fact]
    public void TheAppLaunchesOnceAndHearsPauseAndResume()
    {
        Engine.Reset();
        var app = new GameObject("app").AddComponent<TestAppDelegate>();

        Engine.Run(0.1f);
        // Pause true then false map to OnPause and OnResume, after OnLaunch ran once during the
        // first run.
        app.SendMessage("OnApplicationPause", true);
        app.SendMessage("OnApplicationPause", false);

        Assert.Equal("launch pause resume ", app.calls);
    }

    [Fact]
    public void AnAchievementIsGainedAtItsMaximumAndStaysGained()
    {
        Engine.Reset();
        FreshSaves();
        // Range 0 to 3; values above 3 are clamped to 3.
        var achievement = new Achievement("Achievements.Test", "PLATFORM_ID", 0, 3);

        achievement.Value = 2;
        Assert.False(achievement.Gained);
        achievement.Value = 10;
        Assert.Equal(3, achievement.Value);
        Assert.True(achievement.Gained);
        // Gained stays true after the value drops and after a save and reload.
        achievement.Value = 0;
        PlayerData.Instance.Save();
        PlayerData.Instance.Load();

        Assert.Equal(0, achievement.Value);
        Assert.True(achievement.Gained);
    }

    [Fact]
    public void AppProfileLoadsTheShippedProfile()
    {
        Engine.Reset();

        var profile = AppProfile.Instance;

        Assert.Equal("com.example.platformer", profile.BundleId);
        Assert.True(profile.Appodeal.EnableBanner);
        // The review page URL contains the bundle id.
        Assert.Contains(profile.BundleId, profile.GetApplicationReviewPageUrl());
    }
}
