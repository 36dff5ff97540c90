/*
 * Runs the pre-level dialog: it shows the level number and stars, hosts the character carousel and
 * wires the start, promo, purchase and close buttons. Each unlock path does the same steps. It
 * updates the Player flag or count, unlocks the matching carousel icon and selects that character.
 * It then refreshes the carousel's buttons through SwitchButtons. Instance is set at the end of
 * Start and is null before that.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelStartDialog: Dialog
{
	[Header("Prefas")]
	public ClickButton levelStartButton;
	public ClickButton likeUsButton;
	public ClickButton playMovieButton;
	public ClickButton buyCharacterButton;
	public IconButton closeButton;
	public tk2dSprite stars;
	public TextLabel levelName;
	public CharacterSelect characterSelector;

	public GameObject aditionalBackground;

	static LevelStartDialog _instance = null;

	public static LevelStartDialog Instance {
		get {
			return _instance;
		}
	}

	protected override void Start ()
	{
		base.Start ();
		Vector2 referenceResolution = GetComponent<CanvasScaler> ().referenceResolution;
		levelStartButton.OnPressed += delegate {
			LoadLevel();
		};
		likeUsButton.OnPressed += delegate {
			LikeUS();
		};
		// Rewarded-video availability is checked only once, here; the press handler then ignores
		// presses while the button is disabled.
		playMovieButton.IsEnabled = AdHelper.HasRewardedVideo;
		playMovieButton.OnPressed += delegate {
			if (playMovieButton.IsEnabled) {
				PlayMovie();
			}
		};
		buyCharacterButton.OnPressed += delegate {
			if (buyCharacterButton.IsEnabled) {
				BuyCharacter();
			}
		};
		closeButton.OnPressed += delegate {
			Cancel();
		};
		levelName.Text = string.Format("LEVEL {0}", Player.CurrentLevel);
		stars.SetSprite (string.Format ("{0}Stars", Player.StarsCollectedOnCurrentLevel));
		_instance = this;
	}

	void LoadLevel() {
		// Pages start at 1, so this lets through only characters whose index is below the unlocked
		// count.
		if (characterSelector.selector.currentPageNumber <= Player.CharactersUnlocked) {
			aditionalBackground.SetActive (true);
			Close ("POSITIVE");
		}
	}

	void LikeUS() {
		Application.OpenURL ("https://www.facebook.com/examplegamepage");
		// The like character is unlocked right after the page opens, without waiting for any
		// result.
		UnlockLikeCharacter (characterSelector);
	}

	void PlayMovie() {
		// The movie character is unlocked only when the callback reports success.
		AdHelper.ShowRewaredVideo (delegate (bool result) {
			if(result) {
				UnlockMovieCharacter(characterSelector);
			}
		});
	}

	void UnlockLikeCharacter(CharacterSelect characterSelector)
	{
		SoundManager.Instance.PlaySfx ("Audio/Sound/ui_buy");
		Player.LikeCharacterUnlocked = true;
		// Indices 1 and 2 are the Tiger and Prisoner promo slots, matching IsLockedPromoCharacter.
		characterSelector.UnlockCharacterIcon (1);
		Player.CurrentCharacter = CharacterType.Tiger;
		characterSelector.SwitchButtons (1);
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UnlockedCharacter", 1);
	}

	void UnlockMovieCharacter(CharacterSelect characterSelector)
	{
		SoundManager.Instance.PlaySfx ("Audio/Sound/ui_buy");
		Player.MovieCharacterUnlocked = true;
		characterSelector.UnlockCharacterIcon (2);
		Player.CurrentCharacter = CharacterType.Prisoner;
		characterSelector.SwitchButtons(2);
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UnlockedCharacter", 2);
	}

	public void UnlockAllCharacterIcons()
	{
		characterSelector.UnlockAllCharacterIcons ();
		// Only the icon locks change here; the Player counts and flags stay as they are.
		characterSelector.SwitchButtons (characterSelector.selector.currentPageNumber - 1);
	}

	void BuyCharacter() {
		SoundManager.Instance.PlaySfx ("Audio/Sound/ui_buy");
		// The page number minus one is the character index. The unlocked count is set to index +
		// 1, so buying index 4 makes 5 characters unlocked.
		var characterType = characterSelector.selector.currentPageNumber - 1;
		GameState.Instance.numberOfCoins -= Character.Prices [characterType];
		characterSelector.UnlockCharacterIcon (characterType);
		Player.CharactersUnlocked = characterType + 1;
		Player.CurrentCharacter = (CharacterType)characterType;
		characterSelector.SwitchButtons(characterType);
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UnlockedCharacter", characterType);
	}

	void Cancel() {
		Close ("CANCELED");
	}
}
