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
}
