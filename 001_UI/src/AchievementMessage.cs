/*
 * Shows achievement notifications one at a time from a static queue shared by every instance.
 * Queue can be called from anywhere and also flags Player.HaveNewAchievement. Update takes the
 * next entry only after the previous slide-in, hold and slide-out have finished.
 */
using System.Collections.Generic;
using Hive.GameCenter;
using Tween;
using UnityEngine;

public class AchievementMessage : MonoBehaviour
{
    #region Static members

    private static Queue<AchievementType> messages = new Queue<AchievementType>();

    public static void Queue(AchievementType type)
    {
        Player.HaveNewAchievement = true;
        messages.Enqueue(type);
    }

    #endregion

    public tk2dSprite icon;
    public TextLabel desctiprion;

    private bool canGetNext = true;

    private void Update()
    {
        if (messages.Count > 0 && canGetNext)
        {
            var type = messages.Dequeue();
            icon.SetSprite(string.Format("{0}", type));
            desctiprion.Text = Achievements.Descriptions[(int)type];

            // Blocks further dequeues until the final action runs, so each message takes about 3
            // seconds (0.5 + 2 + 0.5).
            canGetNext = false;
            transform.RunTween(new Sequence(
                new PositionTo(new Vector3(0, 0), 0.5f, Space.Self),
                new Delay(2),
                new PositionTo(new Vector3(0, 350), 0.5f, Space.Self),
                new InvokeAction(() =>
                {
                    canGetNext = true;
                })));
        }
    }
}
