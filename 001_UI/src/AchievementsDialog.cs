/*
 * Achievements dialog that builds four pages of five buttons under content, for achievement
 * indices 0 to 19. The chest button closes it with a "POSITIVE" result.
 */
using Hive.GameCenter;
using UnityEngine;
using UnityEngine.UI;

public class AchievementsDialog : Dialog
{
    public Button closeButton;
    public PageSelector selector;
    public TextLabel pageNumber;

    public Button treasureChestButton;

    public Transform content;

    protected override void Start()
    {
        base.Start();

        closeButton.OnPressed += delegate
        {
            Close();
        };

        treasureChestButton.OnPressed += delegate
        {
            Close("POSITIVE");
        };


        const int pagesCount = 4;
        selector.Init(Units.ReferencePixelWidht, pagesCount);

        selector.PageSwitched.AddListener(delegate
        {
            // The page total is written out as 4 and must match pagesCount.
            pageNumber.Text = string.Format("{0} / 4", selector.currentPageNumber);
        });

        const int itemsOnPage = 5;

        for (int i = 0; i < pagesCount; i++)
        {
            for (int j = 0; j < itemsOnPage; j++)
            {
                var index = j + i * itemsOnPage;
                var achivementButton = Instantiate(Resources.Load<AchivementButton>("Prefabs/UI/achievementButton"), content);

                // Pages sit one reference width apart, and rows step down by a seventh of the
                // reference height, from 2/7 at j = 0 to -2/7 at j = 4.
                achivementButton.transform.localPosition = new Vector3(Units.ReferencePixelWidht * i,
                    Units.ReferencePixelHeight * (2f / 7f - 1f / 7f * j),
                    -1);

                achivementButton.index = index;
            }
        }
    }
}
