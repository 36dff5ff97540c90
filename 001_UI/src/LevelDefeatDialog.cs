/*
 * Shows the failed level's number and its completion percentage. It closes with CANCELED for the
 * level list or NEGATIVE for replay, the same codes the level-complete dialog uses for those
 * choices.
 */
using UnityEngine;

public class LevelDefeatDialog : Dialog
{
	public TextLabel caption;
	public TextLabel completeness;
	public Button closeButton;
	public Button replayButton;

	protected override void Start()
	{
		base.Start ();
		caption.Text = string.Format ("LEVEL {0}", Player.CurrentLevel);
		completeness.Text = string.Format ("{0}%", GameSessionState.Instance.completeness);
		closeButton.OnPressed += delegate {
			ToLevelSelect ();
		};
		replayButton.OnPressed += delegate {
			RestartLevel ();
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
}
