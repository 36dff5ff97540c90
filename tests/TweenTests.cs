/*
 * Drives the tween engine by hand in fixed quarter-second frames and checks where targets end up.
 * The tests cover sequences passing leftover time on, stopping by object, instance or tag,
 * unscaled time, colours on sprites, texts and button graphics, unions, endless repeats, and
 * destroyed targets. Each test starts with Engine.Reset so no tween or recorded exception carries
 * over.
 */
using Tween;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TweenTests
{
    /// <summary>
    /// Every step length; the durations below split into it evenly, so expected values fall on
    /// exact fractions.
    /// </summary>
    const float Frame = 0.25f;

    /// <summary>
    /// Compares local position to three decimals, so a parent's offset never counts.
    /// </summary>
    static void AssertAt(float x, float y, Transform transform)
    {
        Assert.Equal(x, transform.localPosition.x, 3);
        Assert.Equal(y, transform.localPosition.y, 3);
    }

    [Fact]
    public void SequenceOnATransformReachesEachPositionByItsFramesAndInvokesOnce()
    {
        Engine.Reset();
        var hud = new GameObject("hud");
        hud.transform.position = new Vector3(100f, 0f);
        var go = new GameObject("panel");
        go.transform.SetParent(hud.transform, false);
        // The parent sits at x = 100 and is inactive, yet the child's local moves below still
        // happen.
        hud.SetActive(false);
        var calls = 0;
        var x = 0f;

        go.transform.RunTween(new Sequence(
            new PositionBy(10f, 0f, 0.375f),
            new InvokeAction(() => { calls++; x = go.transform.localPosition.x; }),
            new EaseExponentialOut(new PositionTo(new Vector3(0f, 20f), 0.5f))));

        Engine.Step(Frame);
        // 0.25 s of a 0.375 s move is two thirds of 10, about 6.667.
        AssertAt(10f * 2 / 3, 0f, go.transform);
        Engine.Step(Frame);
        // The 0.125 s left over goes to the eased move, which covers most of its way early.
        Assert.Equal(1, calls);
        // The action ran at 0.375 s, just as the first move finished its full 10.
        Assert.Equal(10f, x);
        Assert.InRange(go.transform.localPosition.y, 16f, 17f);
        Engine.Step(Frame);
        Engine.Step(Frame);
        // The eased move ended at 0.875 s; PositionTo aims at an absolute point, so x returns from
        // 10 to 0.
        AssertAt(0f, 20f, go.transform);
        Engine.Run(1f, Frame);
        // Extra time must not replay the finished sequence or its action.
        Assert.Equal(1, calls);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void StopAllTweensStopsATransformWhereItIsAlsoFromItsOwnAction()
    {
        Engine.Reset();
        var go = new GameObject("panel");
        var caption = new GameObject("caption");
        go.transform.RunTween(new PositionBy(0f, 8f, 1f));
        // Each pass first stops the caption's own tweens from inside its action, so the
        // zero-length move never runs.
        caption.transform.RunTween(new RepeatForever(new Sequence(
            new InvokeAction(() => caption.transform.StopAllTweens()),
            new PositionBy(0f, 8f, 0f))));

        Engine.Step(Frame);
        go.transform.StopAllTweens();
        Engine.Run(1f, Frame);

        // Stopped a quarter of the way through a 1 s move of 8.
        AssertAt(0f, 2f, go.transform);
        AssertAt(0f, 0f, caption.transform);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void WhileTimeIsStoppedOnlyAnUnscaledTweenMoves()
    {
        Engine.Reset();
        var unscaled = new GameObject("unscaled").AddComponent<TransformTarget>();
        var scaled = new GameObject("scaled").AddComponent<TransformTarget>();
        Time.timeScale = 0f;

        // With timeScale 0 only the unscaled mode advances, by a quarter of 4.
        unscaled.RunTween(new PositionBy(4f, 0f, 1f), TimeMode.UnscaledTime);
        scaled.RunTween(new PositionBy(4f, 0f, 1f), TimeMode.SimpleTime);
        Engine.Step(Frame);

        AssertAt(1f, 0f, unscaled.transform);
        AssertAt(0f, 0f, scaled.transform);
    }

    [Fact]
    public void ColourTweenOnASpriteEndsAtItsColourUnlessStopped()
    {
        Engine.Reset();
        var sprite = new GameObject("shade").AddComponent<tk2dSprite>();
        var fade = new EaseExponentialIn(new ColorTo(new Color(1f, 0f, 0f, 0f), 0.5f, ColorChannels.RGBA));

        sprite.RunTween(fade);
        Engine.Step(Frame);
        sprite.StopTween(fade);
        Engine.Step(Frame);
        // Exponential-in at half its time covers about 2^-5 of the way, so alpha drops only to
        // about 0.97, and the stopped tween leaves it there.
        Assert.Equal(0.97f, sprite.color.a, 2);

        sprite.RunTween(new ColorTo(new Color(1f, 0f, 0f, 0f), 0.5f, ColorChannels.RGBA));
        Engine.Run(0.5f, Frame);
        Assert.True(sprite.color == new Color(1f, 0f, 0f, 0f));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void ColourTweensRunOnATextAndOnAButtonsGraphicWhichStopsByTag()
    {
        Engine.Reset();
        var text = new GameObject("caption").AddComponent<Text>();
        var button = new GameObject("play").AddComponent<UnityEngine.UI.Button>();
        var image = button.gameObject.AddComponent<Graphic>();

        text.RunTween(new ColorTo(Color.red, 0.5f, ColorChannels.RGBA));
        button.RunTween(new ColorTo(Color.red, 1f, ColorChannels.RGBA) { Tag = 3 });
        Engine.Step(Frame);
        Engine.Step(Frame);
        // Halfway through its 1 s, the sibling Graphic is halfway from white to red; stopping tag
        // 3 holds it there.
        button.StopTween(3);
        Engine.Run(1f, Frame);

        Assert.True(text.color == Color.red);
        Assert.True(image.color == new Color(1f, 0.5f, 0.5f));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void UnionEndsWithItsLongestTweenAndRepeatForeverRestarts()
    {
        Engine.Reset();
        var go = new GameObject("star");
        var cycles = 0;

        go.transform.RunTween(new RepeatForever(new Sequence(
            new Union(new Delay(0.25f), new PositionBy(1f, 0f, 0.5f)),
            new InvokeAction(() => cycles++))));

        Engine.Step(Frame);
        Assert.Equal(0, cycles);
        // A pass lasts 0.5 s, its longest part; by 1.75 s three passes are done and x is 3.5.
        Engine.Run(1.5f, Frame);
        Assert.Equal(3, cycles);
        AssertAt(3.5f, 0f, go.transform);
    }

    [Fact]
    public void ATargetsTweensEndWithIt()
    {
        Engine.Reset();
        var go = new GameObject("item");
        var calls = 0;
        go.transform.RunTween(new Sequence(new Delay(0.5f), new InvokeAction(() => calls++)));

        Engine.Step(Frame);
        // Destroyed at 0.25 s, before the 0.5 s delay ends.
        Object.Destroy(go);
        Engine.Run(1f, Frame);

        Assert.Equal(0, calls);
        Assert.Empty(Engine.exceptions);
    }
}
