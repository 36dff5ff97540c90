/*
 * Builds fields through World.Gameplay after World.Fresh and checks several things: the level
 * layout, how keys are spent, how figures are released and the door opened, the orders from
 * Utils.CreateCustomArray, the private FindFreeRows search and the spike limit as the chain of
 * fields advances. Engine.Run advances time in 1/30 s steps wherever the field has to play out.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FieldTests
{
    [Fact]
    public void FieldManagerBuildsLevelOneFromItsShippedSettings()
    {
        World.Fresh();

        var manager = World.Gameplay();

        var field = manager.GetFirstField();
        var settings = field.settings;
        Assert.Equal(10, settings.width);
        Assert.Equal(8, settings.blockLayers);
        Assert.Equal(settings.width, field.fieldGrid.GetLength(0));
        Assert.Equal(settings.blockLayers, field.fieldGrid.GetLength(1));
        var blocks = field.GetComponentsInChildren<Block>();
        // A full row of width blocks sits at (height + 0.5) cells and another at −0.5 cells. The
        // positions are compared by exact float equality.
        Assert.Equal(settings.width, blocks.Count(b => b.transform.localPosition.y == (settings.height + 0.5f) * Units.CellSize));
        Assert.Equal(settings.width, blocks.Count(b => b.transform.localPosition.y == -0.5f * Units.CellSize));
        Assert.Single(field.GetComponentsInChildren<VictoryDoor>());
        Assert.True(Character.IsCreated);
        Assert.Single(Object.FindObjectsOfType<Character>());
        Assert.Single(blocks, b => b.bonus == BonusType.Key);
        // Building the level spends one key. With EndlessKeys set, the next test expects no key
        // placed and none spent.
        Assert.Equal(Units.MaxNumberOfKeys - 1, Player.NumberOfKeys);
        World.AssertNoErrors();
    }

    [Fact]
    public void WithEndlessKeysNoKeyIsPlacedNorSpent()
    {
        World.Fresh();
        Player.EndlessKeys = true;

        var manager = World.Gameplay();

        Assert.DoesNotContain(manager.GetFirstField().GetComponentsInChildren<Block>(), b => b.bonus == BonusType.Key);
        Assert.Equal(Units.MaxNumberOfKeys, Player.NumberOfKeys);
    }

    [Fact]
    public void ActivatedFieldReleasesEveryFigureThenOpensTheDoor()
    {
        World.Fresh();
        var manager = World.Gameplay();
        var grid = manager.GetFirstField().fieldGrid.Cast<Block>().ToList();
        var start = grid.Select(b => b.transform.localPosition.y).ToList();
        var doorway = VictoryDoor.Instance.doorway;

        // After 10 seconds some blocks have risen and others have not, and the door is not yet
        // fully lit.
        Engine.Run(10f, 1f / 30f);

        Assert.Contains(grid, b => b.transform.localPosition.y > start[grid.IndexOf(b)]);
        Assert.Contains(grid, b => b.transform.localPosition.y == start[grid.IndexOf(b)]);
        Assert.NotEqual(1f, doorway.intensity);

        // After 120 seconds in all, every block rests at its frezePosition, completeness is 99 and
        // the door's intensity is 1.
        Engine.Run(110f, 1f / 30f);

        Assert.All(grid, b => Assert.Equal(b.frezePosition, b.transform.localPosition.y));
        Assert.Equal(99, GameSessionState.Instance.completeness);
        Assert.Equal(1f, doorway.intensity);
        World.AssertNoErrors();
    }

    [Theory]
    [InlineData(4)]
    [InlineData(5)]
    public void EveryReleaseOrderCoversEachIndexOnce(int count)
    {
        foreach (Utils.ArrayType type in System.Enum.GetValues(typeof(Utils.ArrayType)))
        {
            // Sorting each order and comparing it with 0..count−1 shows that it is a permutation.
            // For count 4, the order {2,0,3,1} passes, while {2,0,2,1} fails.
            Assert.Equal(Enumerable.Range(0, count), Utils.CreateCustomArray(count, type).OrderBy(i => i));
        }
    }

    [Fact]
    public void FreeRowsKeepTheirBlocks()
    {
        World.Fresh();
        var field = World.Gameplay().GetFirstField();
        // FindFreeRows is private and reached by reflection, so changes to it show up only at run
        // time. Renaming it makes GetMethod return null, and changing its parameters makes Invoke
        // throw.
        var find = typeof(GameField).GetMethod("FindFreeRows", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

        var rows = Enumerable.Range(0, field.settings.blockLayers).SelectMany(row => (System.Collections.Generic.List<System.Collections.Generic.List<Block>>)find.Invoke(field, new object[] { row, 1 })).ToList();

        Assert.NotEmpty(rows);
        Assert.All(rows, run => Assert.NotEmpty(run));
    }

    [Fact]
    public void ALevelWithNoLimitOfSpikesInALineBuilds()
    {
        World.Fresh();
        var manager = World.Gameplay();
        manager.fieldSettings.maxSpikesInLine = int.MaxValue;
        manager.awakeOnStart = false;

        manager.Recreate();

        Assert.Equal(manager.fieldSettings.width, manager.GetFirstField().fieldGrid.GetLength(0));
        World.AssertNoErrors();
    }

    [Fact]
    public void EndlessModeAddsSpikesUpToItsCap()
    {
        World.Fresh();
        Player.CurrentLevel = 0;
        var manager = World.Gameplay();

        for (int i = 0; i < 8; i++)
        {
            var chain = manager.GetComponentsInChildren<TimeDistributedGameField>();
            // Each pass fires fieldActivated on the second-to-last field of the current chain,
            // eight times in all; three fields remain at the end.
            chain[chain.Length - 2].fieldActivated.Invoke();
        }

        var fields = manager.GetComponentsInChildren<TimeDistributedGameField>();
        Assert.Equal(3, fields.Length);
        // The last field's spike limit minus the base limit must lie between 1 and
        // spikesOnFieldMax + spikesOnFieldIncrement + 1. For example, with a max of 5 and an
        // increment of 2, the allowed range is 1 to 8.
        int added = fields.Last().settings.maxSpikesInLine - manager.fieldSettings.maxSpikesInLine;
        Assert.InRange(added, 1, manager.spikesOnFieldMax + manager.spikesOnFieldIncrement + 1);
    }
}
