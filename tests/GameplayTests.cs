/*
 * Drives the gameplay scene through the test engine and checks how the hero, its controls, the
 * blocks with their traps and items, the door and the scoring behave. Each test starts with
 * World.Fresh, builds the scene through Gameplay, then takes the started hero from Hero, which
 * pins it so that only the code under test moves it. Physics contacts are played by hand through
 * Touch, which sends the trigger message the engine would send, while Engine.Run and Engine.Step
 * advance time between them. Shared state in Player, GameState and Achievements is read back
 * afterwards, and World.AssertNoErrors closes each test.
 */
using System.Linq;
using TouchScript.Gestures;
using UnityEngine;
using Xunit;

public class GameplayTests
{
    /// <summary>The gameplay scene, with the three star sprites that the HUD's starset holds in its scene.</summary>
    static FieldManager Gameplay()
    {
        var manager = World.Gameplay();
        for (var i = 0; i < 3; i++)
            GameState.Instance.starsetCounter.stars.Add(new GameObject("star").AddComponent<tk2dSprite>());
        return manager;
    }

    /// <summary>The hero once it has started, held up as the ground would hold it: no contacts are solved here.</summary>
    static Character Hero()
    {
        // One 1/60 s step lets the scene start the hero, so Character.Instance is set before it is
        // read.
        Engine.Step(1f / 60f);
        var hero = Character.Instance;
        // A kinematic body ignores gravity, and the zeroed velocity stops any fall begun in that
        // first step, so the hero moves only through the code under test.
        hero.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        hero.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        return hero;
    }

    /// <summary>Plays the physics engine's part: the hero's collider meets the part.</summary>
    static void Touch(Component part, string message = "OnTriggerEnter2D")
    {
        // The hero's own collider is the argument, as trigger handlers receive the other collider
        // in the contact.
        part.SendMessage(message, Character.Instance.GetComponent<Collider2D>());
    }

    static Block[] Grid(FieldManager manager)
    {
        // Flattens the first field's grid into one array; tests either take blocks by index in it
        // or find them by columnIndex and rowIndex.
        return manager.GetFirstField().fieldGrid.Cast<Block>().ToArray();
    }

    [Fact]
    public void EndlessModeChainsFieldsDownwardAndKeepsThree()
    {
        World.Fresh();
        // Level 0 is endless mode, whose first field is asserted below to be a
        // TimeDistributedGameField.
        Player.CurrentLevel = 0;
        var manager = Gameplay();
        var first = manager.GetFirstField();
        // Height of one field in world units; chained fields are expected to sit exactly one such
        // height apart.
        float height = manager.fieldSettings.height * Units.CellSize;

        Assert.IsType<TimeDistributedGameField>(first);
        // Runs up to 150 s, one second per pass, until the first field is destroyed; a destroyed
        // Unity object compares equal to null, which ends the loop.
        for (var t = 0; t < 150 && first != null; t++)
        {
            Engine.Run(1f, 0.1f);
            // At every point two or three fields exist, so new ones appear below before old ones
            // go.
            Assert.InRange(Object.FindObjectsOfType<TimeDistributedGameField>().Length, 2, 3);
        }

        Assert.True(first == null);
        // The three remaining fields sit one, two and three field heights below the origin, e.g.
        // at -10, -20 and -30 for a height of 10 units.
        Assert.Equal(new[] { -height, -2 * height, -3 * height },
            Object.FindObjectsOfType<TimeDistributedGameField>().Select(f => f.transform.position.y).OrderByDescending(y => y));
        Assert.True(Character.IsCreated);
        // Endless play spends no key.
        Assert.Equal(Units.MaxNumberOfKeys, Player.NumberOfKeys);
        World.AssertNoErrors();
    }

    [Fact]
    public void KeysAndTouchButtonsSteerTheHeroAndUseItsItem()
    {
        World.Fresh();
        // Scheme 1 turns on only the button layout, as the activeSelf check below expects.
        Player.ControlScheme = 1;
        Gameplay();
        var layouts = TouchInput.Instance;
        World.Hold<KeyboardControls>();
        var steer = World.Hold<ControlPressButton>(typeof(PressGesture), typeof(ReleaseGesture));
        var action = World.Hold<ControlPressButton>(typeof(PressGesture), typeof(ReleaseGesture));
        action.type = ControlButtonType.Action;
        // Both buttons are parented under the layout that scheme 1 turns on.
        steer.transform.SetParent(layouts.touchButtonsControl.transform);
        action.transform.SetParent(layouts.touchButtonsControl.transform);
        var hero = Hero();
        var body = hero.GetComponent<Rigidbody2D>();
        var x = hero.transform.position.x;

        Assert.Equal(new[] { false, true, false },
            new[] { layouts.touchControlV2.activeSelf, layouts.touchButtonsControl.activeSelf, layouts.touchButtonsControlV2.activeSelf });
        // Holding the steer button for half a second must carry the hero more than one cell left.
        steer.GetComponent<PressGesture>().Press(Vector2.zero);
        Engine.Run(0.5f);
        Assert.True(hero.transform.position.x < x - Units.CellSize);
        steer.GetComponent<ReleaseGesture>().Release();
        x = hero.transform.position.x;
        // The keyboard axis at full right must carry it more than a cell the other way.
        Input.SetAxis("Horizontal", 1f);
        Engine.Run(0.5f);
        Assert.True(hero.transform.position.x > x + Units.CellSize);
        Input.SetAxis("Horizontal", 0f);
        // The action button uses the hero's item: the hero stops and the bomb count drops to 2.
        action.GetComponent<PressGesture>().Press(Vector2.zero);
        Engine.Run(0.1f);

        Assert.Equal(0f, body.velocity.x);
        Assert.Equal(2, GameState.Instance.numberOfBombs);
        World.AssertNoErrors();
    }

    [Fact]
    public void ByDefaultAFingerHeldOnATouchPadWalksTheHeroTowardItUntilItLetsGo()
    {
        World.Fresh();
        Gameplay();
        // The pad carries a collider and both gestures so that the press and release below reach
        // it.
        var pad = World.Hold<TouchPad>(typeof(BoxCollider2D), typeof(PressGesture), typeof(ReleaseGesture));
        pad.transform.SetParent(TouchInput.Instance.touchControlV2.transform);
        var hero = Hero();
        var body = hero.GetComponent<Rigidbody2D>();
        var x = hero.transform.position.x;

        // With no control scheme set, the touch-pad layout is the active one.
        Assert.True(TouchInput.Instance.touchControlV2.activeSelf);
        var screenX = Game.Instance.WorldCamera.WorldToScreenPoint(hero.transform.position).x;
        // A finger 400 pixels left of the hero's screen position walks it left.
        pad.GetComponent<PressGesture>().Press(new Vector2(screenX - 400f, 100f));
        Engine.Run(0.5f);
        Assert.True(hero.transform.position.x < x - Units.CellSize);
        // Letting go stops the walk: horizontal velocity is zero a tenth of a second later.
        pad.GetComponent<ReleaseGesture>().Release();
        Engine.Run(0.1f);

        Assert.Equal(0f, body.velocity.x);
        World.AssertNoErrors();
    }

    [Fact]
    public void TrapsHurtSlowSlideAndThrowTheHero()
    {
        World.Fresh();
        Player.CurrentCharacter = CharacterType.Cthulhu;
        var blocks = Grid(Gameplay());
        World.Hold<KeyboardControls>();
        // Blocks 0 to 6 of the grid take one type each, and the indexes used below pick them from
        // this list.
        var types = new[] { BlockType.Spiked, BlockType.Cannon, BlockType.Hot, BlockType.Slimed, BlockType.Ice, BlockType.Simple, BlockType.Spring };
        for (var i = 0; i < types.Length; i++)
            blocks[i].type = types[i];
        var hero = Hero();
        var body = hero.GetComponent<Rigidbody2D>();
        var hearts = GameState.Instance;

        Touch(blocks[0].spike, "OnTriggerStay2D");
        // The second touch lands inside the invulnerability the first one starts, so the count
        // below reflects a single hit.
        Touch(blocks[0].spike, "OnTriggerStay2D");
        Assert.Equal(4, hearts.numberOfHearts);
        Engine.Run(1.2f); // a hot block is at full heat from 1/3 s to 5/3 s of each 4 s
        // At 1.2 s the block is fully hot and the spike hit's invulnerability is over, so this
        // touch costs a heart.
        Touch(blocks[2].heat, "OnTriggerStay2D");
        Assert.Equal(3, hearts.numberOfHearts);
        Engine.Run(1.2f);
        var y = hero.transform.position.y;
        // Another 1.2 s, 2.4 s in all, before the downward spike.
        Touch(blocks[0].downSpike, "OnTriggerStay2D");
        // A downward spike pushes the hero exactly two cells down besides taking a heart.
        Assert.Equal(y - 2 * Units.CellSize, hero.transform.position.y);
        Assert.Equal(2, hearts.numberOfHearts);

        // Slime caps the walking speed: full input gives 150.
        Touch(blocks[3].slime);
        Input.SetAxis("Horizontal", 1f);
        Engine.Run(0.2f);
        Assert.Equal(150f, body.velocity.x);
        Touch(blocks[3].slime, "OnTriggerExit2D");
        // On ice the speed of 300 reached under input stays after the input is released.
        Touch(blocks[4].ice);
        Engine.Run(0.2f);
        Input.SetAxis("Horizontal", 0f);
        Engine.Run(0.2f);
        Assert.Equal(300f, body.velocity.x);
        // A simple block stops the slide within a tenth of a second.
        Touch(blocks[5].simple);
        Engine.Run(0.1f);
        Assert.Equal(0f, body.velocity.x);

        // The spring sets the upward velocity to 600 at once, with no step run.
        Touch(blocks[6].spring);
        Assert.Equal(600f, body.velocity.y);

        // The low cannon's right neighbour is broken away.
        blocks.Single(b => b.columnIndex == 1 && b.rowIndex == 1).Explode();
        // Within 2.1 s the exposed cannon fires: exactly one core exists, moving ten cells per
        // second to the right.
        Engine.Run(2.1f);
        var core = Object.FindObjectsOfType<Core>().Single();
        Assert.Equal(10f * Units.CellSize, core.velocity.x);
        // The core's hit takes the hearts from 2 to 1.
        Touch(core);
        Assert.Equal(1, hearts.numberOfHearts);
        World.AssertNoErrors();
    }

    [Fact]
    public void TouchedItemsFlyToTheHudAndPayTheirBonus()
    {
        World.Fresh();
        var blocks = Grid(Gameplay());
        var hero = Hero();
        // Coin total before the touches, since the asserted total is relative to it.
        var coins = Player.NumberOfCoins;
        var bonuses = new[] { BonusType.Coin, BonusType.BigCoin, BonusType.Heart, BonusType.Star, BonusType.Key, BonusType.UsableItem };
        // The items of the first six blocks are kept so their destruction can be checked at the
        // end.
        var items = blocks.Take(bonuses.Length).Select(b => b.item).ToArray();

        for (var i = 0; i < bonuses.Length; i++)
        {
            blocks[i].bonus = bonuses[i];
            // Each item is touched twice in one frame, yet the totals below count each bonus once.
            Touch(items[i]);
            Touch(items[i]);
        }
        Engine.Run(0.5f);

        // Coin and big coin together pay 11; the heart raises hearts to 4, the star fills one
        // starset slot, the key leaves keys at their maximum and the usable item raises bombs to
        // 4.
        Assert.Equal(coins + 11, Player.NumberOfCoins);
        Assert.Equal(4, GameState.Instance.numberOfHearts);
        Assert.Equal(1, GameState.Instance.numberOfStarsInStarset);
        Assert.Equal(Units.MaxNumberOfKeys, Player.NumberOfKeys);
        Assert.Equal(4, GameState.Instance.numberOfBombs);
        // Every item is destroyed once its flight to the HUD ends, within half a second.
        Assert.All(items, item => Assert.True(item == null));
        World.AssertNoErrors();
    }

    [Fact]
    public void TheLastHeartLostLeavesABodyAndOpensTheDefeatDialog()
    {
        World.Fresh();
        World.InScene<LevelDefeatDialog>("LevelDefeatDialog");
        var spike = Grid(Gameplay())[0];
        spike.type = BlockType.Spiked;
        Hero();

        // Three hits 1.1 s apart, each past the previous one's invulnerability, take all three
        // hearts.
        for (var hit = 0; hit < 3; hit++)
        {
            Touch(spike.spike, "OnTriggerStay2D");
            Engine.Run(1.1f);
        }

        // Death removes the hero, leaves one DeadCharacter, opens the defeat dialog and puts the
        // game in menu state; the body is gone within five more seconds.
        Assert.False(Character.IsCreated);
        Assert.Equal(0, GameState.Instance.numberOfHearts);
        Assert.Single(Object.FindObjectsOfType<DeadCharacter>());
        Assert.Single(Object.FindObjectsOfType<LevelDefeatDialog>());
        Assert.Equal(GameStateType.InMenu, GameState.Instance.state);
        Engine.Run(5f);
        Assert.Empty(Object.FindObjectsOfType<DeadCharacter>());
        World.AssertNoErrors();
    }

    [Fact]
    public void PassingTheOpenDoorUnlocksTheNextLevelAndOpensTheCompleteDialog()
    {
        World.Fresh();
        World.InScene<LevelCompleteDialog>("LevelCompleteDialog");
        var blocks = Grid(Gameplay());
        var hero = Hero();
        var doorway = VictoryDoor.Instance.doorway;
        // Waits up to 150 s for the door to open, which the doorway's light intensity reaching 1
        // marks.
        for (var t = 0; t < 150 && doorway.intensity < 1f; t++)
            Engine.Run(1f, 0.1f);
        // Two of the level's star items are collected, so the level records two stars.
        foreach (var star in blocks.Where(b => b.bonus == BonusType.Star).Take(2))
            Touch(star.item);
        Engine.Run(0.5f);

        // Half a cell left of the doorway while inside it, then a cell right of it when leaving:
        // the hero passes through from left to right.
        hero.transform.position = doorway.transform.position + Vector3.left * Units.CellSize / 2;
        Touch(doorway, "OnTriggerStay2D");
        hero.transform.position = doorway.transform.position + Vector3.right * Units.CellSize;
        Touch(doorway, "OnTriggerExit2D");
        Engine.Run(1.5f);

        // Passing the first level unlocks level 2, and since no heart was lost the no-damage
        // achievement counts 1.
        Assert.Equal(2, Player.LevelsUnlocked);
        Assert.Equal(2, Player.StarsCollectedOnCurrentLevel);
        Assert.Equal(2, Player.NumberOfStars);
        Assert.Equal(1, Achievements.NoDamage.Value);
        Assert.Equal(1, Achievements.CompleteTheGame.Value);
        Assert.False(Character.IsCreated);
        Assert.Single(Object.FindObjectsOfType<LevelCompleteDialog>());
        World.AssertNoErrors();
    }

    [Fact]
    public void TheWorldCameraFollowsTheHeroDown()
    {
        World.Fresh();
        Gameplay();
        var hero = Hero();
        var camera = Game.Instance.WorldCamera;

        // The hero drops through a gap onto blocks ten cells lower.
        hero.transform.position += Vector3.down * 10 * Units.CellSize;
        // After two seconds the camera has followed: the hero's screen height lies in the middle
        // half, e.g. between 270 and 810 for a 1080-pixel view.
        Engine.Run(2f);

        Assert.InRange(camera.WorldToScreenPoint(hero.transform.position).y, camera.pixelHeight / 4f, camera.pixelHeight * 3 / 4f);
        World.AssertNoErrors();
    }

    [Fact]
    public void ATrapTouchingAtEveryStepTakesOneHeartPerInvulnerability()
    {
        World.Fresh();
        var spike = Grid(Gameplay())[0];
        spike.type = BlockType.Spiked;
        // Two extra lives raise the starting hearts to 5.
        GameSessionState.Instance.extraLifes = 2;
        Hero();
        Assert.Equal(5, GameState.Instance.numberOfHearts);

        // Touches the spike every 1/60 s frame for 2.5 s; only three hits land, taking 5 hearts to
        // 2, and the damage and invulnerability achievements each count three.
        for (var t = 0f; t < 2.5f; t += 1f / 60f)
        {
            Touch(spike.spike, "OnTriggerStay2D");
            Engine.Step(1f / 60f);
        }

        Assert.Equal(2, GameState.Instance.numberOfHearts);
        Assert.Equal(3, Achievements.AlotOfDamage.Value);
        Assert.Equal(3, Achievements.Invulnerable.Value);
        Assert.True(Character.IsCreated);
        World.AssertNoErrors();
    }

    [Theory]
    [InlineData(0, 2, 2, 2)]
    [InlineData(2, 1, 2, 0)]
    [InlineData(1, 3, 3, 2)]
    public void APassedLevelKeepsItsBestStarsAndPaysOnlyTheGain(int best, int collected, int newBest, int paid)
    {
        World.Fresh();
        // Best star count already recorded for the current level.
        Player.StarsCollectedOnCurrentLevel = best;
        var field = Gameplay().GetFirstField();
        var hero = Hero();
        for (var i = 0; i < collected; i++)
            hero.AddStar();

        // Passing keeps the larger of the recorded and collected counts and pays only the excess
        // over the old best: best 1 with 3 collected keeps 3 and pays 2; best 2 with 1 collected
        // keeps 2 and pays 0.
        field.fieldPassed.Invoke();

        Assert.Equal(newBest, Player.StarsCollectedOnCurrentLevel);
        Assert.Equal(paid, Player.NumberOfStars);
        World.AssertNoErrors();
    }

    /// <summary>Hot blocks at (4,4), (4,2) and (8,5) and an ice block at (5,5) among simple ones; the hero stands at (4,5).</summary>
    [Theory]
    [InlineData(CharacterType.Hero, "1100")]
    [InlineData(CharacterType.Miner, "1010")]
    [InlineData(CharacterType.Crusader, "0100")]
    public void AnItemBreaksTheBlocksInItsReachAndCountsTheTraps(CharacterType character, string broken)
    {
        World.Fresh();
        Player.CurrentCharacter = character;
        var blocks = Grid(Gameplay());
        foreach (var block in blocks)
            block.type = BlockType.Simple;
        // Traps in the order (4,4), (5,5), (4,2), (8,5), matching the positions of the characters
        // in the broken string.
        var traps = new[] { (4, 4), (5, 5), (4, 2), (8, 5) }.Select(cell => blocks.Single(b => (b.columnIndex, b.rowIndex) == cell)).ToArray();
        foreach (var trap in traps)
            trap.type = BlockType.Hot;
        traps[1].type = BlockType.Ice;
        var hero = Hero();
        // Centre of cell (4,5): 4.5 and 5.5 cells.
        hero.transform.position = new Vector3(4.5f, 5.5f) * Units.CellSize;

        hero.UseItem();

        // A destroyed block compares equal to null and gives '1'; e.g. "1010" means the blocks at
        // (4,4) and (4,2) broke.
        Assert.Equal(broken, string.Concat(traps.Select(trap => trap == null ? '1' : '0')));
        // The three item-use counters together equal the number of traps broken.
        Assert.Equal(broken.Count(c => c == '1'), Achievements.BombUse.Value + Achievements.PickaxeUse.Value + Achievements.SwordUse.Value);
        // Character arithmetic: '1' - '0' is 1, so the ice-crusher count is 1 just when the ice
        // block at (5,5) broke.
        Assert.Equal(broken[1] - '0', Achievements.IceCrusher.Value);
        // Using the item leaves 2 bombs whichever character is playing.
        Assert.Equal(2, GameState.Instance.numberOfBombs);
        World.AssertNoErrors();
    }

    [Fact]
    public void TheMagnetPullsTheItemsNearTheHeroOutOfTheirBlocks()
    {
        World.Fresh();
        Player.CurrentCharacter = CharacterType.Scientist;
        var manager = Gameplay();
        var blocks = Grid(manager);
        // Clearing every bonus leaves only the two coins placed below.
        foreach (var block in blocks)
            block.bonus = BonusType.Empty;
        // Two rows below the hero's cell (4,5); the far coin lies five columns and five rows away.
        var near = blocks.Single(b => b.columnIndex == 4 && b.rowIndex == 3);
        var far = blocks.Single(b => b.columnIndex == 9 && b.rowIndex == 0);
        near.bonus = far.bonus = BonusType.Coin;
        var hero = Hero();
        hero.transform.position = new Vector3(4.5f, 5.5f) * Units.CellSize;

        hero.UseItem();
        Engine.Run(0.5f);

        Assert.Equal(1, Achievements.MagnetUse.Value);
        // The near coin leaves its block for the field and ends within half a cell of the hero,
        // while the far one stays in its block.
        Assert.Same(manager.GetFirstField().transform, near.item.transform.parent);
        Assert.InRange(Vector3.Distance(near.item.transform.position, hero.transform.position), 0f, Units.CellSize / 2f);
        Assert.Same(far.transform, far.item.transform.parent);
        World.AssertNoErrors();
    }
}
