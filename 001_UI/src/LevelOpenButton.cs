/*
 * Describes and draws one level button. A LevelSettings object holds its number, state and stars,
 * and each property setter redraws the icon, number colour and star sprites. The number must be
 * set before the stars, since the star setter compares it with the unlocked level count. On start
 * the button grows in from zero size. A press starts the level only if the level is unlocked and
 * on the selected page.
 */
using System.Collections;
using UnityEngine;

public class LevelSettings
{
	public int number = 1;
	public LevelState state;
	public int numberOfStars;
}

public class LevelOpenButton: Button {
	[Header("Prefabs")]
	public tk2dSprite icon;
	public tk2dSprite stars;
	public tk2dSprite starsBackground;
	public TextLabel number;

	[Header("Settings")]
	public Color locked = Color.gray;
	public Color unlocked = Color.cyan;
	public Color current = Color.white;
	public Color allStars = Color.yellow;

	LevelSettings settings = new LevelSettings();

	public LevelState levelState
	{
		get {
			return settings.state;
		}
		set {
			settings.state = value;
			switch (settings.state) {
			case LevelState.Locked:
				number.Color = locked;
				icon.SetSprite ("inactiveLevelIcon");
				starsBackground.SetSprite ("emptyDot");
				break;
			case LevelState.Unlocked:
				number.Color = unlocked;
				icon.SetSprite ("goldLevelIcon");
				break;
			}
		}
	}

	public int numberOfStars
	{
		get
		{
			return settings.numberOfStars;
		}
		set
		{
			settings.numberOfStars = value;
			if (settings.numberOfStars < 3) {
				// Reassigning the state reapplies its base look before the star overlay below.
				levelState = levelState;
				// At or beyond the unlocked count, zero stars hides the star sprites. The level
				// equal to the count is the current one: it gets the active icon while unplayed,
				// or the gold icon once it has stars.
				if (levelNumber >= Player.LevelsUnlocked) {
					if (settings.numberOfStars == 0) {
						stars.SetSprite ("emptyDot");
						starsBackground.SetSprite ("emptyDot");
					} else {
						stars.SetSprite (string.Format ("{0}Stars", settings.numberOfStars));
						starsBackground.SetSprite ("starsBackground");
					}
					
					if (levelNumber == Player.LevelsUnlocked) {
						if (settings.numberOfStars == 0) {
							icon.SetSprite ("activeLevelIcon");
							number.Color = current;
						} else {
							icon.SetSprite ("goldLevelIcon");
							number.Color = allStars;
						}
					}
				}
				else {
					// Earlier levels with fewer than three stars always show the star sprite, even
					// a "0Stars" one.
					stars.SetSprite (string.Format ("{0}Stars", settings.numberOfStars));
					starsBackground.SetSprite ("starsBackground");
				}
			} else {
				icon.SetSprite ("goldLevelIcon");
				number.Color = allStars;
				stars.SetSprite (string.Format ("{0}Stars", settings.numberOfStars));
				starsBackground.SetSprite ("starsBackground");
			}
		}
	}

	public int levelNumber
	{
		get
		{
			return settings.number;
		}
		set
		{
			settings.number = value;
			// Numbers past the last level leave the label blank.
			if (settings.number <= Units.LevelsTotal) {
				number.Text = settings.number.ToString ();
			} else {
				number.Text = string.Empty;
			}
		}
	}

	void Start () {
		StartCoroutine (ShowEffect ());
		OnPressed += delegate {
			Pressed ();
		};
	}

	bool isOnCurrentLevelPage() {
		// Pages start at 1 and hold 12 levels each, so level 13 gives 12 / 12 + 1 = 2.
		return (settings.number - 1) / 12 + 1 == Player.CurrentLevelPage;
	}

	protected void Pressed ()
	{
		if (settings.state != LevelState.Locked && isOnCurrentLevelPage()) {
			Player.CurrentLevel = settings.number;
			GameState.Instance.TryStartLevel();
		} else { 
			Debug.Log ("Level " + levelNumber + " locked");
		}
	}

	IEnumerator ShowEffect () {
		float t;
		for (t = 0f; t < 1f;) {
			yield return null;
			// Unscaled time at five times speed grows the button to full size in about 0.2 s, even
			// while the time scale is zero.
			t += Time.unscaledDeltaTime * 5f;
			if (t > 1f) {
				t = 1f;
			}
			transform.localScale = Vector3.one * t;
		}	
	}

}
