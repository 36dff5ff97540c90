using System.Linq;
using UnityEngine;
using Xunit;

public class EffectsTests
{
    [Fact]
    public void FullFadeEndsEachWay()
    {
        World.Fresh();
        var fade = World.Hold<FullFade>();
        Engine.Step(0.1f);

        fade.FadeOut();
        Engine.Run(1.5f);

        Assert.False(fade._renderer.enabled);

        fade.FadeIn();
        fade.FadeOut();
        Engine.Run(1.5f);

        Assert.False(fade._renderer.enabled);
    }

    [Fact]
    public void StartScreenCharacterPlaysEachRequestOnce()
    {
        World.Fresh();
        var character = World.Hold<StartScreenCharacter>(typeof(tk2dSpriteAnimator));
        var animator = character.GetComponent<tk2dSpriteAnimator>();
        Engine.Step(0.1f);

        character.walk = true;
        Engine.Step(0.1f);
        character.idle = true;
        Engine.Step(0.1f);

        Assert.Equal("HeroIdle", animator.playing);

        character.jump = true;
        Engine.Step(0.1f);
        character.idle = true;
        Engine.Step(0.1f);

        Assert.Equal("HeroIdle", animator.playing);
    }

    [Fact]
    public void VerticalCannonLaunchesItsCoreFourCellsHigh()
    {
        World.Fresh();
        World.Gameplay();
        var cannon = World.Hold<VerticalCannon>();
        cannon.transform.position = new Vector3(-10f, 0f, 0f) * Units.CellSize;
        var start = cannon.transform.position.y + Units.CellSize / 2;
        Core core = null;
        for (int i = 0; i < 500 && core == null; i++)
        {
            Engine.Step(0.02f);
            core = Object.FindObjectOfType<Core>();
        }

        float top = core.transform.position.y;
        for (int i = 0; i < 2000 && core.velocity.y > 0f; i++)
        {
            Engine.Step(0.02f);
            top = Mathf.Max(top, core.transform.position.y);
        }

        Assert.InRange(top - start, 3.8f * Units.CellSize, 4.2f * Units.CellSize);
    }

    [Fact]
    public void AMagnetPullsItemsOutOfTheirBlocks()
    {
        World.Fresh();
        Player.CurrentCharacter = CharacterType.Scientist;
        var field = World.Gameplay().GetFirstField();
        var character = Character.Instance;
        var block = field.fieldGrid.Cast<Block>().First(b => b.type == BlockType.Simple);
        block.bonus = BonusType.Coin;
        character.transform.position = block.transform.position + Vector3.up * Units.CellSize;
        Engine.Step(0.02f);

        character.UseItem();
        Engine.Run(0.5f);

        Assert.Same(field.transform, block.item.transform.parent);
        Assert.True(Vector3.Distance(block.item.transform.position, character.transform.position) < Units.CellSize);
        World.AssertNoErrors();
    }
}
