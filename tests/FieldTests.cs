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
        Assert.Equal(settings.width, blocks.Count(b => b.transform.localPosition.y == (settings.height + 0.5f) * Units.CellSize));
        Assert.Equal(settings.width, blocks.Count(b => b.transform.localPosition.y == -0.5f * Units.CellSize));
        Assert.Single(field.GetComponentsInChildren<VictoryDoor>());
        Assert.True(Character.IsCreated);
        Assert.Single(Object.FindObjectsOfType<Character>());
        Assert.Single(blocks, b => b.bonus == BonusType.Key);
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

        Engine.Run(10f, 1f / 30f);

        Assert.Contains(grid, b => b.transform.localPosition.y > start[grid.IndexOf(b)]);
        Assert.Contains(grid, b => b.transform.localPosition.y == start[grid.IndexOf(b)]);
        Assert.NotEqual(1f, doorway.intensity);

        Engine.Run(110f, 1f / 30f);

        Assert.All(grid, b => Assert.Equal(b.frezePosition, b.transform.localPosition.y));
        Assert.Equal(99, GameSessionState.Instance.completeness);
        Assert.Equal(1f, doorway.intensity);
        World.AssertNoErrors();
    }
}
