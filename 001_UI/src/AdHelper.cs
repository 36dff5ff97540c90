/*
 * Wraps Appodeal ad display and in-app purchases for the game's UI. Each ad call mutes music and
 * sound effects and shows a waiting screen. The Appodeal completion callback then restores the
 * earlier mute flags and hides the screen before anything is reported to the caller. Purchases and
 * restores go through InAppPurchases. On success a business event goes to GameAnalytics and a
 * private unlock method writes the matching flags into Player. Every unlock method calls RemoveAds
 * first, so any paid product also turns ads off.
 */
using GameAnalyticsSDK;
using Hive.Ads;
using Hive.InAppPurchases;
using System;
using UnityEngine;

public static class AdHelper
{
    /// <summary>
    /// Callback type for purchase and restore; it receives whether the store operation succeeded.
    /// </summary>
    public delegate void BoolHandler(bool value);
    /// <summary>
    /// Selects which store product PurchaseInAppProduct buys; each value maps to one InAppProducts
    /// entry in the switch there.
    /// </summary>
    public enum InAppProductType
    {
        DoubleCrystals,
        DoubleCrystalsSale,
        AllCharacters,
        InfiniteKeys,
        RemoveAds
    };

    //interstitial
    public static void ShowInterstitial(float delay = 0f)
    {
        // Players who bought ad removal get no interstitial; the method returns before touching
        // sound or the waiting screen.
        if(Player.IsNoAdsPurchased)
            return;

        // Mute state is captured before both channels are forced silent, so the callback restores
        // exactly what the player had chosen; music that was already muted stays muted afterwards.
        bool bgmMuted = SoundManager.Instance.MuteMusic;
        bool sfxMuted = SoundManager.Instance.MuteSfx;

        if(!bgmMuted)
            SoundManager.Instance.MuteMusic = true;

        if(!sfxMuted)
            SoundManager.Instance.MuteSfx = true;

        WaitingScreen.Show();

        // The ad result is ignored here; the callback only restores sound and hides the waiting
        // screen, whatever the outcome.
        Appodeal.ShowAd(AppodealAdType.Interstitial, (AppodealAdType sender, AppodealResult res) =>
        {
            SoundManager.Instance.MuteMusic = bgmMuted;
            SoundManager.Instance.MuteSfx = sfxMuted;

            WaitScreen.Hide();
        });
    }

    public static bool HasInterstitial
    {
        get { return Appodeal.IsLoaded(AppodealAdType.Interstitial); }
    }
    //interstitial

    //rewarded video
    public static bool HasRewardedVideo
    {
        get { return Appodeal.IsLoaded(AppodealAdType.RewardedVideo); }
    }
    //rewarded video

    //skippable video
    public static bool HasSkippableVideo
    {
        get { return Appodeal.IsLoaded(AppodealAdType.SkippableVideo); }
    }

    /// <summary>
    /// Reports through callback whether the video was watched to the end (res.Watched). When no
    /// rewarded video is loaded, it calls back false at once and shows nothing. A null callback is
    /// allowed.
    /// </summary>
    public static void ShowRewaredVideo(Action<bool> callback)
    {
        if(!HasRewardedVideo)
        {
            if(callback != null)
                callback(false);

            return;
        }

        bool bgmMuted = SoundManager.Instance.MuteMusic;
        bool sfxMuted = SoundManager.Instance.MuteSfx;

        if(!bgmMuted)
            SoundManager.Instance.MuteMusic = true;
        
        if(!sfxMuted)
            SoundManager.Instance.MuteSfx = true;
        
        WaitingScreen.Show();
        
        Appodeal.ShowAd(AppodealAdType.RewardedVideo, (AppodealAdType sender, AppodealResult res) =>
        {
            SoundManager.Instance.MuteMusic = bgmMuted;
            SoundManager.Instance.MuteSfx = sfxMuted;

            WaitScreen.Hide();

            if(callback != null)
                callback(res.Watched);
        });
    }

    /// <summary>
    /// Same flow as ShowRewaredVideo, but for the skippable ad type.
    /// </summary>
    public static void ShowSkippableVideo(Action<bool> callback)
    {
        if(!HasSkippableVideo)
        {
            if(callback != null)
                callback(false);
            
            return;
        }
        
        bool bgmMuted = SoundManager.Instance.MuteMusic;
        bool sfxMuted = SoundManager.Instance.MuteSfx;
        
        if(!bgmMuted)
            SoundManager.Instance.MuteMusic = true;
        
        if(!sfxMuted)
            SoundManager.Instance.MuteSfx = true;
        
        WaitingScreen.Show();
        
        Appodeal.ShowAd(AppodealAdType.SkippableVideo, (AppodealAdType sender, AppodealResult res) =>
        {
            SoundManager.Instance.MuteMusic = bgmMuted;
            SoundManager.Instance.MuteSfx = sfxMuted;
            
            WaitScreen.Hide();
            
            if(callback != null)
                callback(res.Watched);
        });
    }
    //skippable video

    //slave methods
    private static void RemoveAds()
    {
        // Hides any banner already on screen and sets the persistent flag that ShowInterstitial,
        // Shiftable and AppDelegate's launch code check.
        Appodeal.HideBanner();
        Player.IsNoAdsPurchased = true;
    }
    
    private static void DoubleCrystals()
    {
        RemoveAds();
        Player.EndlessDoubleGems = true;
    }
    
    private static void AllCharacters()
    {
        RemoveAds();
        // Assigns the total rather than incrementing, so running this again (for example on
        // restore) leaves the same value.
        Player.CharactersUnlocked = Units.CharactersTotal;
        Player.LikeCharacterUnlocked = true;
        Player.MovieCharacterUnlocked = true;
    }
    
    private static void InfiniteKeys()
    {
        RemoveAds();
        Player.EndlessKeys = true;
        // Also set on the live GameState so the running session picks up endless keys, not only
        // the stored player data.
        GameState.Instance.endlessKeys = true;
    }
    //slave methods

    public static void PurchaseInAppProduct(InAppProductType type, BoolHandler callback = null)
    {
        // Every enum value has a case below, so product is assigned before the purchase call.
        InAppProduct product = null;
        switch(type)
        {
        case InAppProductType.DoubleCrystals:
            product = InAppProducts.DoubleCrystals;
            break;
        case InAppProductType.DoubleCrystalsSale:
            product = InAppProducts.DoubleCrystalsSale;
            break;
        case InAppProductType.AllCharacters:
            product = InAppProducts.AllCharacters;
            break;
        case InAppProductType.InfiniteKeys:
            product = InAppProducts.InfiniteKeys;
            break;
        case InAppProductType.RemoveAds:
            product = InAppProducts.RemoveAds;
            break;
        }

        WaitingScreen.Show();

        // A successful purchase logs one GameAnalytics business event with the store receipt and
        // signature, then applies the unlock. The waiting screen is hidden and callback receives
        // args.Succeeded whether or not the purchase went through.
        InAppPurchases.PurchaseProduct(product, (sender, args) =>
            {
                if(args.Succeeded)
                {
                    switch(type)
                    {
                    case InAppProductType.DoubleCrystals:
                        GameAnalytics.NewBusinessEvent(product, "IAP", "Double Crystals", "shop", args.Receipt, args.Signature);
                        DoubleCrystals();
                        break;
                    case InAppProductType.DoubleCrystalsSale:
                        GameAnalytics.NewBusinessEvent(product, "IAP", "Double Crystals (sale)", "shop", args.Receipt, args.Signature);
                        DoubleCrystals();
                        break;
                    case InAppProductType.AllCharacters:
                        GameAnalytics.NewBusinessEvent(product, "IAP", "Unlock Characters", "shop", args.Receipt, args.Signature);
                        AllCharacters();
                        break;
                    case InAppProductType.InfiniteKeys:
                        GameAnalytics.NewBusinessEvent(product, "IAP", "Infinite Keys", "shop", args.Receipt, args.Signature);
                        InfiniteKeys();
                        break;
                    case InAppProductType.RemoveAds:
                        GameAnalytics.NewBusinessEvent(product, "IAP", "No ADs", "shop", args.Receipt, args.Signature);
                        RemoveAds();
                        break;
                    }
                }
                
                WaitScreen.Hide();
                
                if(callback != null)
                    callback(args.Succeeded);
            });
    }

    public static void RestorePurchase(BoolHandler callback = null)
    {
        WaitingScreen.Show();
        
        InAppPurchases.RestorePurchases((sender, args) =>
            {
                if(args.Succeeded)
                {
                    // Each owned product found in the restore result is applied on its own. Both
                    // crystal products map to DoubleCrystals. RemoveAds may run several times,
                    // which only sets the same flag and hides the banner again.
                    if(args.FindProduct(InAppProducts.RemoveAds.Identifier) != null)
                        RemoveAds();
                    
                    if(args.FindProduct(InAppProducts.AllCharacters.Identifier) != null)
                        AllCharacters();
                    
                    if(args.FindProduct(InAppProducts.DoubleCrystals.Identifier) != null)
                        DoubleCrystals();

                    if(args.FindProduct(InAppProducts.DoubleCrystalsSale.Identifier) != null)
                        DoubleCrystals();
                    
                    if(args.FindProduct(InAppProducts.InfiniteKeys.Identifier) != null)
                        InfiniteKeys();
                }

                WaitScreen.Hide();
                
                if(callback != null)
                    callback(args.Succeeded);
            });
    }

    public static string GetPriceFor(InAppProduct product)
    {
        // Falls back to the label "BUY" when the store has supplied no formatted price (null or
        // empty).
        string price = product.FormattedPrice;
        
        if(string.IsNullOrEmpty(price))
            price = "BUY";

        return price;
    }
}
