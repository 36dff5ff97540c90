/*
 * Sets up the app at launch and handles pause and resume. OnLaunch loads PlayerData and registers
 * products and achievements before starting their services. It then configures Appodeal from the
 * no-ads flag, starts analytics, applies saved sound settings and default UI sounds, and loads the
 * start scene. OnPause stores game state, saves player data and schedules a local notification for
 * when keys refill. OnResume reloads the state and cancels pending notifications.
 */
using GameAnalyticsSDK;
using Hive.AppsFlyer;
using Hive.GameCenter;
using System;
using System.Collections;
using Hive.Ads;
using Hive.InAppPurchases;
using UnityEngine;

public class AppDelegate : AppDelegateBase
{
    protected override void OnLaunch()
    {
        //application settings
        Application.targetFrameRate = 60;
        Input.multiTouchEnabled = true;
        //application settings

        //in-app purchases
        PlayerData.Instance.Load();
        
        // Products are added to this collection before InAppPurchases.Start;
        // InAppProductsDataUpdate requests their store data two seconds later.
        InAppProductsCollection products = InAppPurchases.Products;
        
        products.Add(InAppProducts.DoubleCrystals);
        products.Add(InAppProducts.DoubleCrystalsSale);
        products.Add(InAppProducts.AllCharacters);
        products.Add(InAppProducts.InfiniteKeys);
        products.Add(InAppProducts.RemoveAds);
        
        InAppPurchases.Start();
        
        StartCoroutine(InAppProductsDataUpdate());
        //in-app purchases

        //achievements
        AchievementsCollection achievements = GameCenter.Achievements;
        
        // The AchievementChanged handler casts an achievement's index in this collection to
        // AchievementType, so this add order must match that enum's order; inserting or reordering
        // entries changes which message is queued.
        achievements.Add(Achievements.FirstDeath);
        achievements.Add(Achievements.NoDamage);
        achievements.Add(Achievements.CollectAllItems);
        achievements.Add(Achievements.TenStars);
        achievements.Add(Achievements.BombUse);
        achievements.Add(Achievements.PickaxeUse);
        achievements.Add(Achievements.MagnetUse);
        achievements.Add(Achievements.SwordUse);
        achievements.Add(Achievements.HundredStars);
        achievements.Add(Achievements.BlocksCrusher);
        achievements.Add(Achievements.AlotOfJumps);
        achievements.Add(Achievements.IceCrusher);
        achievements.Add(Achievements.AlmostImmortal);
        achievements.Add(Achievements.Invulnerable);
        achievements.Add(Achievements.DevilDeaths);
        achievements.Add(Achievements.AlotOfCrystals);
        achievements.Add(Achievements.AlotOfDamage);
        achievements.Add(Achievements.TwoHundredStars);
        achievements.Add(Achievements.Cthulhu);
        achievements.Add(Achievements.CompleteTheGame);
        
        GameCenter.AchievementChanged += (achv, source) =>
        {
            // Only achievements that the server reports as gained queue an on-screen message.
            if(achv.Gained && source == DataSource.Server)
            {
                AchievementMessage.Queue((AchievementType)GameCenter.Achievements.IndexOf(achv));
            }
        };
        
        GameCenter.Start();
        //achievements

        //appodeal
        if(Player.IsNoAdsPurchased)
        {
            // These flags are set before Appodeal.Start. Rewarded video stays enabled, so players
            // who removed ads can still watch rewarded videos.
            AppProfile.Instance.Appodeal.EnableBanner = false;
            AppProfile.Instance.Appodeal.EnableInterstitial = false;
            AppProfile.Instance.Appodeal.EnableSkippableVideo = false;
        }

        Appodeal.Start();

        if(!Player.IsNoAdsPurchased)
        {
            // Shiftable reads this static flag to move UI content down by the banner height once a
            // banner has appeared.
            Appodeal.BannerShown += () => { Shiftable.BannerShown = true; };
            Appodeal.ShowBanner(AppodealBannerAnchor.Bottom);
        }
        //appodeal
        
        //Analytics
        AppsFlyer.Start();
        GameAnalytics.Start();
        //Analytics
        
        //Sound
        SoundManager.Instance.MuteMusic = !PlayerData.Instance.MusicEnabled;
        // Settings stored as "enabled" are inverted into the manager's mute flags; PlayerData was
        // loaded at the top of OnLaunch.
        SoundManager.Instance.MuteSfx = !PlayerData.Instance.SfxEnabled;
        
        Game.DefaultButtonSfxs = new System.Collections.Generic.List<AudioClip>()
        {
            SoundManager.Instance.GetClip("Audio/Sound/ui_button_click")
        };
        
        Game.DefaultDialogOpenSfxs = new System.Collections.Generic.List<AudioClip>()
        {
            SoundManager.Instance.GetClip("Audio/Sound/ui_window")
        };
        
        Game.DefaultDialogCloseSfxs = new System.Collections.Generic.List<AudioClip>()
        {
            SoundManager.Instance.GetClip("Audio/Sound/ui_window")
        };
        
        SoundManager.Instance.BgmVolume = 0.7f;
        //Sound
        
        //start game
        SceneManager.Instance.LoadScene(new ImmediateSceneTransition("StartScreen"));
        //start game
    }

    protected override void OnResume()
    {
        // GameState may not exist yet, so its state is saved or loaded only once it has been
        // created.
        if(GameState.IsCreated)
            GameState.Instance.LoadState();
        
        Hive.LocalNotifications.CancelAll();
    }
    
    protected override void OnPause()
    {
        if(GameState.IsCreated)
            GameState.Instance.StoreState();

        PlayerData.Instance.Save();

        // No notification is scheduled when keys are endless or already at the maximum.
        if(GameState.IsCreated && !Player.EndlessKeys && Player.NumberOfKeys < Units.MaxNumberOfKeys)
        {
            // Seconds until the last missing key refills: missing keys times seconds per key,
            // minus LastTimeOutOfNextKey. Example: max 5, 2 held, 600 s per key and 100 give 3*600
            // - 100 = 1700 s.
            float timeout = (Units.MaxNumberOfKeys - Player.NumberOfKeys) * GameState.Instance.newKeyEverySeconds - Player.LastTimeOutOfNextKey;
            Hive.LocalNotifications.Schedule("keys_restored", "Temple keys are fully restored!", DateTime.UtcNow.AddSeconds(timeout));
        }
    }

    //slave methods
    static IEnumerator InAppProductsDataUpdate()
    {
        // Waits two seconds after launch before requesting details for all five registered
        // products.
        yield return new WaitForSeconds(2f);
        InAppPurchases.RequestProductsData(new InAppProduct[]
                              { 
                                InAppProducts.DoubleCrystals,
                                InAppProducts.DoubleCrystalsSale,
                                InAppProducts.AllCharacters,
                                InAppProducts.InfiniteKeys,
                                InAppProducts.RemoveAds
                              });
    }
    //slave methods
}
