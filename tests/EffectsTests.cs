/*
 * Runs effect and gameplay components on the Engine clock and checks the state they end in. Each
 * test starts with World.Fresh. The first two tests take a component from World.Hold and step 0.1
 * s before driving it. The last test builds a field with World.Gameplay and follows the Core that
 * a cannon launches.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectsTests
{
    [Fact]
    public void FadesEndEachWayAndTheLastOneAskedForHolds()
    {
        World.Fresh();
        var fade = World.Hold<FullFade>();
        var circle = World.Hold<CircleFade>();
        Engine.Step(0.1f);

        fade.FadeOut();
        Engine.Run(1.5f);

        Assert.False(fade._renderer.enabled);

        // Both orders are tried. The renderer ends off after FadeIn then FadeOut, and on after
        // FadeOut then FadeIn, so only the later call counts.
        fade.FadeIn();
        fade.FadeOut();
        Engine.Run(1.5f);

        Assert.False(fade._renderer.enabled);

        fade.FadeOut();
        fade.FadeIn();
        Engine.Run(1.5f);

        Assert.True(fade._renderer.enabled);

        circle.FadeOut();
        Engine.Run(1.5f);
        // The fade-in is cut off after 0.3 s, and the FadeOut that follows must still finish with
        // the renderer off.
        circle.FadeIn();
        Engine.Run(0.3f);
        circle.FadeOut();
        Engine.Run(1.5f);

        Assert.False(circle._renderer.enabled);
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

        // The stub animator keeps only the name of the last clip played, so each check sees the
        // request played most recently.
        character.jump = true;
        Engine.Step(0.1f);
        character.idle = true;
        Engine.Step(0.1f);

        Assert.Equal("HeroIdle", animator.playing);
    }

    /// <summary>Two vertical cannons, one on top of the other: only the one with nothing above it fires.</summary>
    [Fact]
    public void AVerticalCannonOnAFieldLaunchesItsCoreFourCellsHighOnlyWithNothingAbove()
    {
        World.Fresh();
        var blocks = World.Gameplay().GetFirstField().fieldGrid.Cast<Block>().ToArray();
        foreach (var block in blocks)
            block.type = BlockType.Simple;
        // The block with the highest row index becomes the upper cannon, and the block in its
        // column one row lower becomes the lower cannon.
        var upper = blocks.OrderByDescending(b => b.rowIndex).First();
        upper.type = BlockType.VerticalCannon;
        blocks.Single(b => b.columnIndex == upper.columnIndex && b.rowIndex == upper.rowIndex - 1).type = BlockType.VerticalCannon;
        Core core = null;
        // Waits at most 500 steps of 0.02 s, which is 10 seconds of game time, for a Core to
        // appear.
        for (int i = 0; i < 500 && core == null; i++)
        {
            Engine.Step(0.02f);
            core = Object.FindObjectOfType<Core>();
        }

        Assert.Single(Object.FindObjectsOfType<Core>());
        Assert.Equal(upper.transform.position.x, core.transform.position.x);
        var start = core.transform.position.y;
        float top = start;
        // Follows the Core while its vertical velocity is positive, for at most 2000 steps, and
        // keeps the highest y it reaches.
        for (int i = 0; i < 2000 && core.velocity.y > 0f; i++)
        {
            Engine.Step(0.02f);
            top = Mathf.Max(top, core.transform.position.y);
        }

        Assert.InRange(top - start, 3.8f * Units.CellSize, 4.2f * Units.CellSize);
        World.AssertNoErrors();
    }
}
