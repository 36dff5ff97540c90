/*
 * Popup that shows an achievement's name or description and animates its appearance by scaling.
 * Set picks the text and color from the locked state, and visible shows or hides the popup with a
 * scale tween.
 */
using Tween;
using UnityEngine;

public class AchievementDescription : MonoBehaviour
{
    public tk2dSprite background;
    public TextLabel text;
    public Color itemColor;

    /// <summary>
    /// Unlocked shows the name in itemColor; locked shows the description in white.
    /// </summary>
    public void Set(AchievementType type, bool locked)
    {
        if (!locked)
        {
            text.Text = Achievements.Names[(int) type];
            text.Color = itemColor;
        }
        else
        {
            text.Text = Achievements.Descriptions[(int) type];
            text.Color = Color.white;
        }
    }

    public Vector3 scale
    {
        get { return background.scale; }
    }

    public bool visible
    {
        get { return gameObject.activeInHierarchy; }
        // Showing snaps scale to 0 before activating so the popup grows from nothing. Hiding
        // deactivates only after the shrink, so the getter stays true until that tween ends.
        set
        {
            if (value)
            {
                transform.RunTween(new Sequence(
                    new ScaleTo(0, 0, Axes.XY),
                    new InvokeAction(() => { gameObject.SetActive(true); }),
                    new ScaleTo(1, ElementSettings.Instance.descriptionAppearTime, Axes.XY)));
            }
            else
            {
                transform.RunTween(new Sequence(
                    new ScaleTo(0, ElementSettings.Instance.descriptionAppearTime, Axes.XY),
                    new InvokeAction(() => { gameObject.SetActive(false); })));
            }
        }
    }
}
