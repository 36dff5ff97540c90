/*
 * List entry that draws one achievement from GameCenter data whenever index is assigned. An earned
 * achievement shows its normal icon, name and description. An unearned one shows the locked icon
 * tinted with lockedColor, and a progress bar only when MaxValue is above 1.
 */
using Hive;
using Hive.GameCenter;
using UnityEngine;
using UnityEngine.UI;

public class AchivementButton : MonoBehaviour
{
    [Header("Prefabs")]
    public tk2dSprite icon;
    public ProgressBar progressBar;
    public TextLabel treasureName;
    public TextLabel description;
    public TextLabel altDescription;

    public Color lockedColor;

    public int _index;

    public int index
    {
        get { return _index; }
        set
        {
            _index = value;

            var ach = GameCenter.Achievements[_index];

            if (ach.Gained)
            {
                icon.SetSprite(string.Format("{0}", (AchievementType)_index));
                icon.color = Color.white;
                treasureName.Text = Achievements.Names[_index];
                description.Text = string.Empty;
                progressBar.gameObject.SetActive(false);
                altDescription.Text = Achievements.Descriptions[_index];
            }
            else
            {
                icon.SetSprite(string.Format("{0}Locked", (AchievementType)_index));
                icon.color = lockedColor;
                treasureName.Text = string.Empty;

                // With MaxValue of 1 or less the bar is hidden, and the description goes to
                // altDescription instead.
                if (ach.MaxValue > 1)
                {
                    description.Text = Achievements.Descriptions[_index];
                    progressBar.maxValue = ach.MaxValue;
                    progressBar.value = ach.Value;
                    altDescription.Text = string.Empty;
                }
                else
                {
                    description.Text = string.Empty;
                    progressBar.gameObject.SetActive(false);
                    altDescription.Text = Achievements.Descriptions[_index];
                }
            }
        }
    }

    private void Start()
    {
        // Writes the backing field directly, so nothing is redrawn and the entry keeps what the
        // setter last drew.
        _index = 0;
    }
}
