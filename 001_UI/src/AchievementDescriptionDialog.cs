/*
 * Dialog showing one achievement's name, progress and earned state. OnLoaded expects data to be
 * the achievement's int index into both GameCenter.Achievements and Achievements.Names, and the
 * button wired in Start closes it.
 */
using Hive.GameCenter;
using UnityEngine;
using UnityEngine.UI;

public class AchievementDescriptionDialog : Dialog
{
    public Button closeButton;
    public ProgressBar progressBar;
    public TextLabel achievementName;
    public TextLabel state;
    public TextLabel progress;

    protected override void Start()
    {
        base.Start();

        closeButton.OnPressed += delegate
        {
            Close();
        };
    }

    public override void OnLoaded(object data)
    {
        var type = (int)data;
        var ach = GameCenter.Achievements[type];

        achievementName.Text = Achievements.Names[type];
        progressBar.maxValue = ach.MaxValue;
        progressBar.value = ach.Value;
        // Shows the bar's values, for example "3 / 10".
        progress.Text = string.Format("{0} / {1}", progressBar.value, progressBar.maxValue);

        if (ach.Gained)
        {
            state.Text = "EARNED";
        }
        else
        {
            state.Text = "NOT EARNED";
        }
    }
}
