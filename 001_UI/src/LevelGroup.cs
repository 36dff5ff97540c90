/*
 * Fills one page of the level list with a 4 by 3 grid of level buttons, numbering them from the
 * page index and marking each as locked or unlocked from the player's progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelGroup: MonoBehaviour {
	const int levelsOnPage = 12;
	const int rows = 4;
	const int cols = 3;

	public RectTransform rectTransform;
	public TextLabel soonLabel;

	public void CreateButtons(int pageIndex)
	{
		Vector2 referenceResolution = GetComponentInParent<CanvasScaler> ().referenceResolution;
		LevelOpenButton buttonPrefab = Resources.Load<LevelOpenButton> ("Prefabs/UI/levelOpenButton");
		for (int i = 0; i < rows; i++) {
			for (int j = 1; j <= cols; j++) {
				LevelOpenButton button = Instantiate (buttonPrefab, transform);
				// Columns sit at 1/4, 2/4 and 3/4 of the reference width. Rows run from 0.9*4.45/5
				// ≈ 0.80 of the height for i = 0 down to about 0.26 for i = 3.
				button.transform.localPosition = new Vector3 (
					referenceResolution.x / (cols+1) * j,
					referenceResolution.y * 0.9f / (rows+1) * ((rows + 0.45f) - i), 
					-0.5f
				);
				// index runs from 1 to 12 across the page, so page 0 holds levels 1–12 and page 1
				// holds 13–24.
				int index = j + i * cols;
				button.levelNumber = pageIndex * levelsOnPage + index;
				// Levels past the unlocked count or past the total are locked. levelNumber is set
				// before numberOfStars because the star setter reads it.
				if (button.levelNumber > Mathf.Min(Player.LevelsUnlocked, Units.LevelsTotal)) {
					button.levelState = LevelState.Locked;
				} else {
					button.levelState = LevelState.Unlocked;
					button.numberOfStars = Player.GetStarsCollectedOnLevel (button.levelNumber);
				}
			}
		}
	}

}
