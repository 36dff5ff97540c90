/*
 * Exercises the shop and offer flows: the level start carousel that unlocks characters, the keys,
 * gems and special offer dialogs, the key refill timer, double coins, extra-life offers, the
 * waiting screen during a purchase, and what each paid product unlocks. The helpers build shared
 * setup: Hud steps once after World.Hud, LevelStartScene prepares the carousel dialog, Swipe drags
 * it by whole pages, and Shown lets time pass before looking up a dialog. Purchases count as paid
 * only after InAppPurchases.TestOnlyMarkPaid; unpaid presses leave their dialog open. Each test
 * starts from World.Fresh(), directly or through CharactersOfferPending.
 */
using System.Linq;
using Hive.InAppPurchases;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using UnitySceneManager = UnityEngine.SceneManagement.SceneManager;

public class ShopTests
{
    static T Shown<T>() where T : Object
    {
        // Half a second passes before the lookup; FindObjectOfType returns null when no such
        // object exists, which several asserts rely on.
        Engine.Run(0.5f);
        return Object.FindObjectOfType<T>();
    }

    static GameState Hud()
    {
        var state = World.Hud();
        Engine.Step(1f / 60f);
        return state;
    }

    /// <summary>The level start dialog's scene: the dialog with its carousel, whose buttons are the dialog's own.</summary>
    static void LevelStartScene()
    {
        // The tk2dSprite is added to the loaded prefab's object so that the icons built from it
        // carry one.
        Resources.Load<CharacterSelectIcon>("Prefabs/UI/characterSelectIcon").gameObject.AddComponent<tk2dSprite>();
        World.InScene<LevelStartDialog>("LevelStartDialog", dialog =>
        {
            dialog.gameObject.AddComponent<CanvasScaler>();
            var select = dialog.characterSelector;
            select.gameObject.AddComponent<CanvasScaler>();
            select.selector.gameObject.AddComponent<TransformGesture>();
            select.levelStartButton = dialog.levelStartButton;
            select.likeUsButton = dialog.likeUsButton;
            select.playMovieButton = dialog.playMovieButton;
            select.buyCharacterButton = dialog.buyCharacterButton;
        });
    }

    static void Swipe(CharacterSelect select, int pages)
    {
        // Drags left by whole page widths, so a positive count moves forward and a negative count
        // moves back; for example, 3 pages from the first icon lands on index 3, the Pirate.
        select.selector.GetComponent<TransformGesture>().Drag(new Vector3(-pages * select.pageWidth, 0f, 0f));
        Engine.Run(0.5f);
    }

    [Fact]
    public void TheCarouselUnlocksCharactersAndSavesOnlyUnlockedOnes()
    {
        World.Fresh();
        Player.NumberOfCoins = 100;
        LevelStartScene();
        Hud().TryStartLevel();
        var dialog = Shown<LevelStartDialog>();
        var select = dialog.characterSelector;
        var icons = select.GetComponentsInChildren<CharacterSelectIcon>();
        // Only the first icon starts unlocked; the next three are locked.
        Assert.Equal(Units.CharactersTotal, icons.Length);
        Assert.Equal(new[] { false, true, true, true }, icons.Take(4).Select(i => i.locked));

        Swipe(select, 3);
        Assert.Equal("PIRATE", select.characterTypeBar.characterName.Text);
        Assert.Equal("SWORD", select.characterTypeBar.abilityName.Text);
        // Browsing to the Pirate does not change the current character, which stays Hero until it
        // is bought.
        Assert.Equal(CharacterType.Hero, Player.CurrentCharacter);
        World.Press(dialog.buyCharacterButton);
        // Buying spends all 100 coins, raises the unlocked count to 4, selects the Pirate and
        // unlocks icon 3.
        Assert.Equal((4, CharacterType.Pirate, 0, false), (Player.CharactersUnlocked, Player.CurrentCharacter, Player.NumberOfCoins, icons[3].locked));

        Swipe(select, -1);
        // With no movie watched, this press unlocks nothing, and the current character reads Hero.
        World.Press(dialog.playMovieButton);
        Assert.False(Player.MovieCharacterUnlocked);
        Assert.Equal(CharacterType.Hero, Player.CurrentCharacter);

        Swipe(select, -1);
        World.Press(dialog.likeUsButton);
        // The like button opens exactly one URL, which unlocks and selects the Tiger on icon 1.
        Assert.Single(Application.openedURLs);
        Assert.True(Player.LikeCharacterUnlocked);
        Assert.Equal(CharacterType.Tiger, Player.CurrentCharacter);
        Assert.False(icons[1].locked);
        World.AssertNoErrors();
    }

    [Fact]
    public void WithNoKeysThePlayerBuysFifteenForGemsAndTheLevelStarts()
    {
        World.Fresh();
        Player.NumberOfKeys = 0;
        Player.NumberOfCoins = 160;
        LevelStartScene();
        World.InScene<PurchaseKeysDialog>("PurchaseKeysDialog");
        // With 0 keys, starting a level opens the keys dialog instead of the level start dialog.
        Hud().TryStartLevel();
        var dialog = Shown<PurchaseKeysDialog>();
        Assert.Null(Object.FindObjectOfType<LevelStartDialog>());

        // In this setup, the movie option adds no keys.
        World.Press(dialog.keysForMovie);
        Assert.Equal(0, Player.NumberOfKeys);
        World.Press(dialog.keysForGems);

        // Buying with gems gives 15 keys and takes 150 of the 160 coins, leaving 10; the level
        // start dialog then replaces the keys dialog.
        Assert.Equal((15, 10), (Player.NumberOfKeys, Player.NumberOfCoins));
        Assert.NotNull(Shown<LevelStartDialog>());
        Assert.Null(Object.FindObjectOfType<PurchaseKeysDialog>());
        World.AssertNoErrors();
    }

    [Fact]
    public void AKeyComesEveryTenMinutesAndTheWaitSurvivesARestart()
    {
        World.Fresh();
        Player.NumberOfKeys = 0;
        Player.LastTimeOutOfNextKey = 0f;
        var state = Hud();
        // After 300 seconds, run with a step argument of 1, no key has arrived and the counter
        // shows 5 minutes left of the 10.
        Engine.Run(300f, 1f);
        Assert.Equal(0, Player.NumberOfKeys);
        Assert.Equal("5 : 00", state.keyCounter.text.Text);

        // The wait is stored and saved, the engine is reset, and the save is loaded, so the
        // remaining time has to come from saved data.
        state.StoreState();
        PlayerData.Instance.Save();
        Engine.Reset();
        PlayerData.Instance.Load();
        Hud();
        // 301 more seconds make 601 in all, past the 600-second wait, so one key arrives and the
        // counter shows "1".
        Engine.Run(301f, 1f);

        Assert.Equal(1, Player.NumberOfKeys);
        Assert.Equal("1", GameState.Instance.keyCounter.text.Text);
        World.AssertNoErrors();
    }

    [Fact]
    public void TheRefillStopsAtFifteenKeys()
    {
        World.Fresh();
        Player.NumberOfKeys = 10;
        // The refill runs from 10 keys and must not go past MaxNumberOfKeys however much time
        // passes.
        Player.LastTimeOutOfNextKey = 10 * 600f;
        Hud();
        Engine.Run(600f, 1f);

        Assert.Equal(Units.MaxNumberOfKeys, Player.NumberOfKeys);
    }

    [Fact]
    public void TheDoubleGemsIconSellsEndlessDoubleCoins()
    {
        World.Fresh();
        World.InScene<PurchaseJemsDialog>("PurchaseJemsDialog");
        World.Gameplay();
        var icon = World.Hold<DoubleGemsIcon>();
        Engine.Step(1f / 60f);
        World.Press(icon);
        var dialog = Shown<PurchaseJemsDialog>();

        // This button does not start doubling here: doubleGemsTime stays 0 and 5 coins add just 5.
        World.Press(dialog.doubleGemsButton);
        Character.Instance.AddCoins(5);
        Assert.Equal(0f, GameState.Instance.doubleGemsTime);
        Assert.Equal(5, Player.NumberOfCoins);

        // Once the product is paid, the forever button turns doubling on for good, so the next 5
        // coins add 10 for a total of 15.
        InAppPurchases.TestOnlyMarkPaid(InAppProducts.DoubleCrystals);
        World.Press(dialog.gemsForeverButton);
        Engine.Run(0.5f);
        Character.Instance.AddCoins(5);
        Assert.True(Player.EndlessDoubleGems);
        Assert.Equal(15, Player.NumberOfCoins);
        Assert.Null(Object.FindObjectOfType<PurchaseJemsDialog>());
        // After the dialog closes, the menu button is active again, and the icon switches to its
        // infinity sprite.
        Assert.True(GameState.Instance.menuButton.gameObject.activeSelf);
        Assert.Equal("infinityIcon", icon.infinityIcon.spriteName);
        World.AssertNoErrors();
    }

    [Fact]
    public void TimedDoubleGemsDoubleTheCoinsUntilTheirTimeRunsOut()
    {
        World.Fresh();
        World.Gameplay();
        GameState.Instance.doubleGemsTime = 1f; // the last second of a watched video's 600
        // With a second of doubling left, the first 5 coins count as 10; after 1.5 seconds the
        // timer is 0, so the next 5 add 5, for 15 in all.
        Character.Instance.AddCoins(5);
        Engine.Run(1.5f);
        Character.Instance.AddCoins(5);

        Assert.Equal(15, Player.NumberOfCoins);
        Assert.Equal(0f, GameState.Instance.doubleGemsTime);
        World.AssertNoErrors();
    }

    /// <summary>Level ten is passed: the characters offer waits for the next level start.</summary>
    static GameState CharactersOfferPending()
    {
        World.Fresh();
        LevelStartScene();
        World.InScene<SpecialCharactersOfferDialog>("SpecialCharactersOfferDialog");
        var state = Hud();
        // Setting level 10 as current with 11 unlocked counts as passing level ten and queues the
        // characters offer with 1200 seconds to run.
        Player.CurrentLevel = 10;
        Player.LevelsUnlocked = 11;
        return state;
    }

    [Fact]
    public void PassingLevelTenOffersTheCharactersAtTheNextLevelStart()
    {
        var state = CharactersOfferPending();
        Assert.Equal((OfferType.Characters, 1200f), (state.currentOffer, state.currentOfferTime));

        // The pending offer opens before the level start dialog, and closing the offer then shows
        // the level start dialog.
        state.TryStartLevel();
        var offer = Shown<SpecialCharactersOfferDialog>();
        Assert.Null(Object.FindObjectOfType<LevelStartDialog>());
        World.Press(offer.closeButton);
        World.Press(Shown<LevelStartDialog>().closeButton);
        Engine.Run(0.5f);
        // The offer can be reopened from the HUD; closing it brings back the menu button.
        state.OpenSpecialOfferDialog();
        World.Press(Shown<SpecialCharactersOfferDialog>().closeButton);
        Engine.Run(0.5f);
        Assert.True(state.menuButton.gameObject.activeSelf);
        // Once its 1200 seconds run out, the offer becomes inactive.
        Engine.Run(1200f, 1f);
        Assert.Equal(OfferType.Inactive, state.currentOffer);
        World.AssertNoErrors();
    }

    [Fact]
    public void PayingForTheCharactersOfferUnlocksThemAllAndTheLevelStartFollows()
    {
        var state = CharactersOfferPending();
        // The product is marked paid first, so the purchase button completes at once.
        InAppPurchases.TestOnlyMarkPaid(InAppProducts.AllCharacters);

        state.TryStartLevel();
        World.Press(Shown<SpecialCharactersOfferDialog>().purchaseAllCharactersButton);

        Assert.Equal(Units.CharactersTotal, Player.CharactersUnlocked);
        Assert.NotNull(Shown<LevelStartDialog>());
        Assert.Null(Object.FindObjectOfType<SpecialCharactersOfferDialog>());
        Assert.Equal(OfferType.Inactive, state.currentOffer);
        World.AssertNoErrors();
    }

    [Fact]
    public void AfterTwoDeathsInARowExtraLivesAreSoldForGems()
    {
        World.Fresh();
        Player.NumberOfCoins = 100;
        World.InScene<LevelDefeatDialog>("LevelDefeatDialog");
        World.InScene<SpecialLifeOfferDialog>("SpecialLifeOfferDialog");
        World.Gameplay();
        var hearts = Character.Instance.abilities.numberOfHearts;

        World.Die();
        World.Press(Shown<LevelDefeatDialog>().replayButton);
        // After one death and replay, no life offer appears; it appears only after the second
        // death in a row.
        Assert.Null(Shown<SpecialLifeOfferDialog>());
        World.Die();
        World.Press(Shown<LevelDefeatDialog>().replayButton);
        var offer = Shown<SpecialLifeOfferDialog>();
        // The extra-life button adds no extra life here.
        World.Press(offer.extraLifeButton);
        Assert.Equal(0, GameSessionState.Instance.extraLifes);
        // The mega life spends all 100 coins, adds 3 hearts to the character's own count, and the
        // character is created again.
        World.Press(offer.megaLifeButton);
        Engine.Run(0.5f);

        Assert.Equal(0, Player.NumberOfCoins);
        Assert.Equal(hearts + 3, GameState.Instance.numberOfHearts);
        Assert.True(Character.IsCreated);
        World.AssertNoErrors();
    }

    [Fact]
    public void TheWaitingScreenCoversAPurchaseUntilItsAnswer()
    {
        World.Fresh();
        World.InScene<PurchaseKeysDialog>("PurchaseKeysDialog");
        World.InScene<WaitingScreen>(WaitScreen.SCENE_NAME);
        var shown = 0;
        // Counts each load of the waiting screen scene, so the test can check it appeared exactly
        // once.
        UnitySceneManager.sceneLoaded += (scene, mode) => shown += scene.name == WaitScreen.SCENE_NAME ? 1 : 0;
        Hud().OpenPurchaseKeysDialog(null);

        World.Press(Shown<PurchaseKeysDialog>().keysForRealMoney);
        Engine.Run(0.5f);

        Assert.Equal(1, shown);
        // After the purchase answer the waiting scene is unloaded; the purchase was not paid, so
        // the keys dialog stays open.
        Assert.False(UnitySceneManager.GetSceneByName(WaitScreen.SCENE_NAME).isLoaded);
        Assert.NotNull(Object.FindObjectOfType<PurchaseKeysDialog>());
        World.AssertNoErrors();
    }

    [Fact]
    public void PassingALevelOffersGemsOrCharactersAtTheLevelsPlayerNames()
    {
        World.Fresh();
        var state = Hud();
        // Each loop pass acts as passing level minus 1 and unlocking level: levels 6, 16, 26 and
        // so on offer gems, levels 11, 21 and so on offer characters, and all others offer
        // nothing.
        for (var level = 2; level <= Units.LevelsTotal; level++)
        {
            state.currentOffer = OfferType.Inactive;
            Player.CurrentLevel = level - 1;
            Player.LevelsUnlocked = level;
            var expected = level % 10 == 6 ? OfferType.Gems : level % 10 == 1 ? OfferType.Characters : OfferType.Inactive;
            Assert.True(expected == state.currentOffer, $"level {level}: {state.currentOffer}");
        }

        // No offer comes in any of these three cases: unlocking 16 while level 3 is current,
        // reaching a gems level with endless double gems owned, or reaching a characters level
        // with all characters owned.
        state.currentOffer = OfferType.Inactive;
        Player.CurrentLevel = 3;
        Player.LevelsUnlocked = 16;
        Player.EndlessDoubleGems = true;
        Player.CurrentLevel = 25;
        Player.LevelsUnlocked = 26;
        Player.CharactersUnlocked = Units.CharactersTotal;
        Player.CurrentLevel = 30;
        Player.LevelsUnlocked = 31;
        Assert.Equal(OfferType.Inactive, state.currentOffer);
    }

    [Theory]
    [InlineData(AdHelper.InAppProductType.InfiniteKeys, false)]
    [InlineData(AdHelper.InAppProductType.InfiniteKeys, true)]
    [InlineData(AdHelper.InAppProductType.DoubleCrystals, false)]
    [InlineData(AdHelper.InAppProductType.DoubleCrystals, true)]
    [InlineData(AdHelper.InAppProductType.DoubleCrystalsSale, false)]
    [InlineData(AdHelper.InAppProductType.DoubleCrystalsSale, true)]
    [InlineData(AdHelper.InAppProductType.AllCharacters, false)]
    [InlineData(AdHelper.InAppProductType.AllCharacters, true)]
    public void APurchaseOpensWhatItSellsOnlyWhenPaid(AdHelper.InAppProductType type, bool paid)
    {
        World.Fresh();
        LevelStartScene();
        World.InScene<PurchaseKeysDialog>("PurchaseKeysDialog");
        World.InScene<PurchaseJemsDialog>("PurchaseJemsDialog");
        World.InScene<SpecialJemsOfferDialog>("SpecialJemsOfferDialog");
        World.InScene<SpecialCharactersOfferDialog>("SpecialCharactersOfferDialog");
        var state = Hud();
        // An offer follows a passed level, so a level start dialog has been seen and closed before.
        state.TryStartLevel();
        World.Press(Shown<LevelStartDialog>().closeButton);
        Engine.Run(0.5f);
        // Only the paid runs mark the matching product as paid.
        if (paid)
            InAppPurchases.TestOnlyMarkPaid(type switch
            {
                AdHelper.InAppProductType.InfiniteKeys => InAppProducts.InfiniteKeys,
                AdHelper.InAppProductType.DoubleCrystals => InAppProducts.DoubleCrystals,
                AdHelper.InAppProductType.DoubleCrystalsSale => InAppProducts.DoubleCrystalsSale,
                _ => InAppProducts.AllCharacters,
            });

        Button buy;
        if (type == AdHelper.InAppProductType.InfiniteKeys)
        {
            state.OpenPurchaseKeysDialog(null);
            buy = Shown<PurchaseKeysDialog>().keysForRealMoney;
        }
        else if (type == AdHelper.InAppProductType.DoubleCrystals)
        {
            state.OpenPurchaseJemsDialog();
            buy = Shown<PurchaseJemsDialog>().gemsForeverButton;
        }
        else
        {
            // The sale and characters products are offered after a passed level: level 5 leads to
            // the gems offer at 6, and level 10 leads to the characters offer at 11.
            Player.CurrentLevel = type == AdHelper.InAppProductType.AllCharacters ? 10 : 5;
            Player.LevelsUnlocked = Player.CurrentLevel + 1;
            state.TryStartLevel();
            buy = type == AdHelper.InAppProductType.AllCharacters
                ? Shown<SpecialCharactersOfferDialog>().purchaseAllCharactersButton : Shown<SpecialJemsOfferDialog>().gemsForeverButton;
        }
        // The dialog is captured before the press, because a paid press destroys it and the Unity
        // null check below then reports true.
        var dialog = buy.GetComponentInParent<Dialog>();
        World.Press(buy);
        Engine.Run(0.5f);

        Assert.Equal(paid, dialog == null);
        // Any paid product also marks ads as purchased.
        Assert.Equal(paid, Player.IsNoAdsPurchased);
        Assert.Equal(paid && type == AdHelper.InAppProductType.InfiniteKeys, Player.EndlessKeys);
        Assert.Equal(paid && type == AdHelper.InAppProductType.InfiniteKeys, state.keyCounter.endlessKeys);
        Assert.Equal(paid && (type == AdHelper.InAppProductType.DoubleCrystals || type == AdHelper.InAppProductType.DoubleCrystalsSale), Player.EndlessDoubleGems);
        var all = paid && type == AdHelper.InAppProductType.AllCharacters;
        // Without the all-characters purchase, the count stays at its starting 3, and the like and
        // movie characters stay locked.
        Assert.Equal((all ? Units.CharactersTotal : 3, all, all), (Player.CharactersUnlocked, Player.LikeCharacterUnlocked, Player.MovieCharacterUnlocked));
        World.AssertNoErrors();
    }
}
