using System.IO;
using System.Linq;
using Hive.GameCenter;
using Hive.InAppPurchases;
using UnityEngine;
using Xunit;

public class AppTests
{
    [Fact]
    public void LaunchRegistersProductsAndAchievementsAppliesSettingsAndOpensTheStartScreen()
    {
        World.Fresh();
        // Music is saved as off and then turned on in memory, so the MuteMusic check after launch
        // passes only if the stored setting is the one applied.
        PlayerData.Instance.MusicEnabled = false;
        PlayerData.Instance.Save();
        PlayerData.Instance.MusicEnabled = true;
        var loaded = new System.Collections.Generic.List<string>();
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) => loaded.Add(scene.name);

        World.Launch();

        Assert.Equal(new[] { InAppProducts.DoubleCrystals, InAppProducts.DoubleCrystalsSale, InAppProducts.AllCharacters, InAppProducts.InfiniteKeys, InAppProducts.RemoveAds }, InAppPurchases.Products);
        // Each type's entry must first appear at its own index. If types 2 and 5 shared one
        // object, IndexOf would give 2 for type 5 and the check would fail.
        Assert.All(System.Enum.GetValues<AchievementType>(), type => Assert.Equal((int)type, GameCenter.Achievements.IndexOf(GameCenter.Achievements[(int)type])));
        Assert.Same(Achievements.FirstDeath, GameCenter.Achievements[(int)AchievementType.Ouroboros]);
        Assert.Same(Achievements.CompleteTheGame, GameCenter.Achievements[(int)AchievementType.CrystalSkull]);
        Assert.True(SoundManager.Instance.MuteMusic);
        Assert.False(SoundManager.Instance.MuteSfx);
        Assert.True(Hive.Ads.Appodeal.bannerVisible);
        Assert.False(Player.IsNoAdsPurchased || Player.EndlessKeys || Player.EndlessDoubleGems);
        Assert.Empty(InAppPurchases.requested);

        // The request list is still empty right after Launch; 2.1 seconds of game time must pass
        // before the five requests and the StartScreen load appear.
        Engine.Run(2.1f);

        Assert.Equal(5, InAppPurchases.requested.Count);
        Assert.Contains("StartScreen", loaded);
        World.AssertNoErrors();
    }

    [Fact]
    public void PauseSavesAndSchedulesTheKeysNotificationAndResumeCancelsIt()
    {
        World.Fresh();
        var app = World.Launch();
        Player.LastTimeOutOfNextKey = 0f;
        var state = World.Hud();
        Engine.Step(0.1f);
        state.numberOfKeys = 13;
        Engine.Run(100f, 1f);

        app.SendMessage("OnApplicationPause", true);

        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "PlayerData.json")));
        PlayerData.Instance.Load();
        Assert.Equal(13, Player.NumberOfKeys);
        var notification = Assert.Single(Hive.LocalNotifications.scheduled);
        // The window is 1090 to 1110 seconds: 2 × 600, less the 100 seconds just run, give or take
        // 10.
        Assert.InRange((notification.fireDate - System.DateTime.UtcNow).TotalSeconds, 2 * 600 - 110, 2 * 600 - 90);

        Player.LastTimeOutOfNextKey = 300f;
        app.SendMessage("OnApplicationPause", false);

        Assert.Empty(Hive.LocalNotifications.scheduled);
        Assert.InRange(state.nextKeyAfter, 299, 300);
        World.AssertNoErrors();
    }

    [Fact]
    public void PauseWithoutTheHudSavesAndSchedulesNothing()
    {
        World.Fresh();
        var app = World.Launch();
        Player.NumberOfKeys = 10;

        app.SendMessage("OnApplicationPause", true);

        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "PlayerData.json")));
        Assert.Empty(Hive.LocalNotifications.scheduled);
        World.AssertNoErrors();
    }
}
