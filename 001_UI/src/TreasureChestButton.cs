/*
 * Button that opens the treasures dialog and shows a bouncing warning icon while the
 * new-achievement flag is set. Start reads the flag once and Update can only turn the warning off,
 * so a flag raised later shows no warning on this instance.
 */
using UnityEngine;
using Tween;

public class TreasureChestButton : IconButton 
{
	public tk2dSprite warningIcon;
	public bool closeCurrentDialog;

	private void Start()
	{
		base.OnPressed += (sender, args) => 
		{
			this.ShowTreasureDialog();
		};

		this.EnableWarning(Player.HaveNewAchievement);
	}

	private void EnableWarning(bool enable)
	{
		this.warningIcon.gameObject.SetActive(enable);

		if (enable) {
			// The starting position is captured so that each loop bounces the icon back to it
			// after the 15-unit upward move.
			var pos = this.warningIcon.transform.localPosition;
			this.warningIcon.RunTween(new RepeatForever(new Sequence(
				new Delay(1.0f),
				new EaseExponentialOut(new PositionBy(0.0f, 15.0f, 0.4f)),
				new EaseBounceOut(new PositionTo(pos, 0.6f))
			)));
		}
	}

	private void ShowTreasureDialog()
	{
		GameState.Instance.OpenTreasuresDialog(this.closeCurrentDialog);
	}

	private void Update()
	{
		if (!Player.HaveNewAchievement && this.warningIcon.gameObject.activeInHierarchy)
			this.EnableWarning(false);
	}
}
