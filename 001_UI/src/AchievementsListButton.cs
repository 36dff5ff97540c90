/*
 * Icon button that asks GameState to open the achievements dialog when pressed, passing
 * closeCurrentDialog through.
 */
using Hive.GameCenter;
using UnityEngine;

public class AchievementsListButton : IconButton
{
    public bool closeCurrentDialog;

    private void Start()
    {
        OnPressed += delegate
        {
            ShowAchievementsDialog();
        };
    }

    private void ShowAchievementsDialog()
    {
        GameState.Instance.OpenAchievementDialog(closeCurrentDialog);
    }
}
