/*
 * Shows the finished level's number and closes with one result per button: CANCELED for the level
 * list, NEGATIVE for replay and POSITIVE for the next level.
 */
using UnityEngine;

public class LevelCompleteDialog : Dialog
{
	public tk2dSprite stars;
	public TextLabel caption;
	public Button closeButton;
	public Button replayButton;
	public Button nextButton;

	protected override void Start()
	{
		base.Start ();
		caption.Text = string.Format ("LEVEL {0}", Player.CurrentLevel);
		closeButton.OnPressed += delegate {
			ToLevelSelect ();
		};
		replayButton.OnPressed += delegate {
			RestartLevel ();
		};
		nextButton.OnPressed += delegate {
			NextLevel ();
		};
	}

	void RestartLevel()
	{
		Close ("NEGATIVE");
	}

	void ToLevelSelect()
	{
		Close ("CANCELED");
	}

	void NextLevel()
	{
		Close ("POSITIVE");
	}
}
