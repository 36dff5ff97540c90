/*
 * Keeps a canvas that survives scene loads and shows Player's saved keys, coins and stars in
 * counters. It chooses which counters are visible for each GameStateType, and opens or queues the
 * menu, purchase and offer dialogs through DialogManager. State changes go through the state
 * setter. Once initialized, that setter slides the animated object away, applies SetState midway
 * and slides it back. Update runs on unscaled time: it refills keys every newKeyEverySeconds and
 * counts down the double-gems and special-offer timers. Start sets the singleton and reads the key
 * timer through LoadState, and StoreState writes that timer back to Player.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using Hive;
using Hive.GameCenter;
using Tween;


/// <summary>
/// GameState manages the state of the app's UI (main menu, in-game), its counters, dialogs and special offers.
/// You should only ever have ONE GameState in a scene. Because it is a singleton, you can always access it
/// by calling GameState.Instance.
/// </summary>
public class GameState : MonoBehaviour
{
	/// <summary>
	/// Stays null until Start runs, so Instance logs an error if it is read before then.
	/// </summary>
	static GameState _instance = null;

	[Header("Prefabs")]
	public GameObject caption;
	public GameObject captionFrame;
	/// <summary>
	/// The object whose local position the state and showCaption tweens move up by 100 units and
	/// then back to the origin.
	/// </summary>
	public GameObject animated;

	[Header("UI Elements")]
	public IconButton menuButton;
	public IconButton gameCenterButton;
	public KeyCounter keyCounter;
	public ItemCounter heartCounter;
	public ItemCounter coinCounter;
	public ItemCounter itemCounter;
	public ItemCounter starCounter;
	public StarsetCounter starsetCounter;
	
	[Header("Settings")]
	public float newKeyEverySeconds = 600.0f;
	/// <summary>
	/// Seconds gathered toward the next free key, carried across sessions by StoreState and
	/// LoadState.
	/// </summary>
	private float timeOutOfLastKey;
	/// <summary>
	/// Seconds of double gems left. Update counts it down unless Player.EndlessDoubleGems is set.
	/// </summary>
	public float doubleGemsTime;


	GameStateType _state = GameStateType.NotInitialized;
	/// <summary>
	/// The latest state requested through the setter. showCaption's tween applies it if a pending
	/// slide was cancelled.
	/// </summary>
	GameStateType _nextState = GameStateType.NotInitialized;
	bool _showMenuButton = true;
	CanvasScaler _scaler;	

	/// <summary>
	/// Write-only. It changes only the counter display; Player.EndlessKeys is read in Start but
	/// never written here.
	/// </summary>
	public bool endlessKeys 
	{
		set 
		{
			keyCounter.endlessKeys = value;
		}
	}

	/// <summary>
	/// The getter reads the counter, and the setter writes both Player and the counter, so the two
	/// stay in step.
	/// </summary>
	public int numberOfKeys 
	{
		get
		{
			return this.keyCounter.count;
		}

		set 
		{
			Player.NumberOfKeys = value;
			this.keyCounter.count = value;
		}
	}

	/// <summary>
	/// Shown only; unlike keys and coins, the value is not saved to Player.
	/// </summary>
	public int numberOfHearts
	{
		get
		{
			return this.heartCounter.count;
		}

		set 
		{
			this.heartCounter.count = value;
		}
	}

	public int numberOfCoins
	{
		get
		{
			return this.coinCounter.count;
		}

		set 
		{
			Player.NumberOfCoins = value;
			this.coinCounter.count = value;
		}
	}

	/// <summary>
	/// The counter's icon is whatever item the current character carries, as SetItemType chooses,
	/// so this count can stand for items other than bombs.
	/// </summary>
	public int numberOfBombs
	{
		get
		{
			return this.itemCounter.count;
		}

		set 
		{
			this.itemCounter.count = value;
		}
	}

	public int numberOfStars
	{
		get
		{
			return this.starCounter.count;
		}

		set 
		{
			// Three stars per level is the ceiling, so the count is held within 0 to three times
			// Units.LevelsTotal.
			int value_clamped = Mathf.Clamp(value, 0, Units.LevelsTotal * 3);
			Player.NumberOfStars = value_clamped;
			this.starCounter.count = value_clamped;
		}
	}

	public int numberOfStarsInStarset
	{
		get
		{
			return this.starsetCounter.count;
		}

		// One starset holds 0 to 3 stars; for example, 5 is stored as 3 and -1 as 0.
		set 
		{
			this.starsetCounter.count = Mathf.Clamp(value, 0, 3);
		}
	}

	/// <summary>
	/// Truncated to whole seconds: with 600 and 123.7 seconds gathered, 600 - 123.7 = 476.3 gives
	/// 476.
	/// </summary>
	public int nextKeyAfter
	{
		get
		{
			return (int)(newKeyEverySeconds - timeOutOfLastKey);
		}
	}
	
	public static GameState Instance
	{
		get 
		{
			if (_instance == null) 
			{
				Debug.LogError("GameState has not been created properly! Create Main canvas with GameState component.");
			}
			return _instance;
		}
	}

	public static bool IsCreated
	{
		get
		{
			return _instance != null;
		}
	}

	/// <summary>
	/// _instance is set before the counters are seeded, so code that runs from here on can reach
	/// Instance. DontDestroyOnLoad keeps the canvas through SceneManager switches.
	/// </summary>
	void Start()
	{
		DontDestroyOnLoad(this.gameObject);
		_instance = this;
		_scaler = GetComponent<CanvasScaler>();
		LoadState();
		// Hearts and the item counter are not seeded from Player here.
		keyCounter.count = Player.NumberOfKeys;
		keyCounter.endlessKeys = Player.EndlessKeys;
		coinCounter.count = Player.NumberOfCoins;
		starCounter.count = Player.NumberOfStars;
		// The total matches the ceiling that numberOfStars clamps to.
		starCounter.total = Units.LevelsTotal * 3;
		menuButton.OnPressed += delegate(object sender, EventArgs args) {
			ShowMenu();
		};
		gameCenterButton.OnPressed += delegate(object sender, EventArgs args) {
            GameCenter.ShowAchievements(null);
		};
	}

	public GameStateType state 
	{
		get 
		{
			return _state;
		}
		
		// Assigning the current state does nothing. From NotInitialized the new state applies at
		// once. Otherwise it applies after a 0.4 s upward slide and is followed by a 0.4 s slide
		// back, so for about 0.4 s the old counters stay visible.
		set 
		{
			if (_state != value)
			{
				_nextState = value;
				if (_state == GameStateType.NotInitialized || _state == value) 
				{
					SetState(value);
				}
				else 
				{
					// Stopping any running slide drops its pending SetState, so only the newest
					// request takes effect.
					animated.transform.StopAllTweens();
					animated.transform.RunTween(new Sequence(
						new EaseExponentialIn(new PositionBy(0.0f, 100.0f, 0.4f, Space.Self)),
						new InvokeAction(() => SetState(value), false),
						new EaseExponentialIn(new PositionTo(0.0f, 0.0f, 0.4f, Space.Self))
					));
				}
			}
		}
	}

	private bool showCaption 
	{
		get
		{
			// activeInHierarchy also reads false when a parent is inactive, not only when the
			// caption itself is off.
			return this.caption.gameObject.activeInHierarchy;
		}
		set
		{
			// Every assignment replays the slide, even when the caption already has the requested
			// visibility. A state change whose slide is stopped here is applied in this one.
			animated.transform.StopAllTweens();
			animated.transform.RunTween(new Sequence(
				new EaseExponentialIn(new PositionBy(0.0f, 100.0f, 0.4f, Space.Self)),
				new InvokeAction(() => { if (_state != _nextState) SetState(_nextState); caption.gameObject.SetActive(value); }, false),
				new EaseExponentialIn(new PositionTo(0.0f, 0.0f, 0.4f, Space.Self))
			));
		}
	}

	/// <summary>
	/// Every dialog opener hides the button, and its dialog callback shows it again.
	/// </summary>
	public bool showMenuButton
	{
		set
		{
			_showMenuButton = value;
            menuButton.gameObject.SetActive(_showMenuButton);
		}
		get
		{
			return _showMenuButton;
		}
	}

	/// <summary>
	/// Visibility by state: InMenu shows the Game Center button, keys and stars; InGame shows
	/// hearts, coins, item and starset; NotInitialized shows coins only.
	/// </summary>
	void SetState(GameStateType value)
	{
		_state = value;
		caption.SetActive(true);
		gameCenterButton.gameObject.SetActive(_state == GameStateType.InMenu);
		keyCounter.gameObject.SetActive(_state == GameStateType.InMenu);
		heartCounter.gameObject.SetActive(_state == GameStateType.InGame);
		coinCounter.gameObject.SetActive(_state == GameStateType.NotInitialized || _state == GameStateType.InGame);
		itemCounter.gameObject.SetActive(_state == GameStateType.InGame);
		starCounter.gameObject.SetActive(_state == GameStateType.InMenu);
		starsetCounter.gameObject.SetActive(_state == GameStateType.InGame);

		Vector3 pos = coinCounter.transform.localPosition;
		// In NotInitialized the coin counter sits at x 190 and skips the item and touch setup;
		// every other state uses x 192.
		if (_state == GameStateType.NotInitialized)
		{
			pos.x = 190.0f;
		}
		else
		{
			pos.x = 192.0f;
			// This runs in every state but NotInitialized, so the character's item decides the
			// item counter's visibility even in InMenu, overriding the InGame check above.
			SetItemType();
			TouchInput.Instance.ResetState();
		}
		coinCounter.transform.localPosition = pos;
	
		SelectMusicTheme();
	}

	/// <summary>
	/// Builds the abilities for Player.CurrentCharacter. An item type not listed in the switch
	/// keeps the previous icon.
	/// </summary>
	void SetItemType()
	{
		CharacterAbilities currentCharacterAbilities = new CharacterAbilities();
		currentCharacterAbilities.SetupFor(Player.CurrentCharacter);
		this.itemCounter.gameObject.SetActive(currentCharacterAbilities.item != CollectibleItemType.Empty);
		switch (currentCharacterAbilities.item)
		{
			case CollectibleItemType.Bomb:
			this.itemCounter.sprite.SetSprite("bombIcon");
			break;
			case CollectibleItemType.BigBomb:
			this.itemCounter.sprite.SetSprite("bigBombIcon");
			break;
			case CollectibleItemType.Pickaxe:
			this.itemCounter.sprite.SetSprite("pickaxeIcon");
			break;
			case CollectibleItemType.Magnet:
			this.itemCounter.sprite.SetSprite("magnetIcon");
			break;
			case CollectibleItemType.Sword:
			this.itemCounter.sprite.SetSprite("swordIcon");
			break;
			case CollectibleItemType.Ankh:
			this.itemCounter.sprite.SetSprite("ankhIcon");
			break;
		}
	}

	/// <summary>
	/// Music changes only for InMenu and InGame; other states leave whatever is playing.
	/// </summary>
	void SelectMusicTheme()
	{
		switch (_state)
		{
			case GameStateType.InMenu:
			SoundManager.Instance.PlayMusic("Audio/Music/TempleOfSpikes_Menu_Theme");
			break;
			
			case GameStateType.InGame:
			// Each entry into InGame picks one of three gameplay themes, one per case.
			switch (Utils.Random.Next(0, 3))
			{
				case 0:
				SoundManager.Instance.PlayMusic("Audio/Music/TempleOfSpikes_Gameplay_Theme1");
				break;
				
				case 1:
				SoundManager.Instance.PlayMusic("Audio/Music/TempleOfSpikes_Gameplay_Theme2");
				break;

				case 2:
				SoundManager.Instance.PlayMusic("Audio/Music/TempleOfSpikes_Gameplay_Theme1_retrowave");
				break;
			}
			break;
		}
	}

	/// <summary>
	/// During a game session the menu button pauses the session; outside one it opens options.
	/// </summary>
	void ShowMenu()
	{
		if (GameSessionState.IsCreated)
		{
			GameSessionState.Instance.Pause();
		}
		else
		{
			OpenOptions();
		}
	}

	public void ToLevelSelectDialog(Scene from)
	{
		state = GameStateType.InMenu;
        // Cameras are reset to the CanvasScaler's reference resolution before the scene switch.
        Utils.ResetCameras(_scaler.referenceResolution);
		SceneManager.Instance.SwitchScene(
			new ImmediateSceneTransition(from),
			new AnimationInTransition("LevelSelectDialog", null, "AnimationIn"),
			SceneManager.TransitionType.NoTransition
		);
	}

	public void ToStartScreen(Scene from)
	{
		state = GameStateType.InMenu;
        Utils.ResetCameras(_scaler.referenceResolution);
		SceneManager.Instance.SwitchScene(
			new AnimationOutTransition(from, null, "AnimationOut"),
			new ImmediateSceneTransition("StartScreen"),
			SceneManager.TransitionType.CrossfadeTransition
		);
	}

	/// <summary>
	/// A positive result leaves the scene that holds the LevelSelectDialog, so that object must
	/// exist when the dialog closes.
	/// </summary>
	void OpenLevelStart()
	{
		GameState.Instance.state = GameStateType.InMenu;
		GameState.Instance.showMenuButton = false;
		DialogManager.Instance.OpenDialog(new DialogIntention<AnimationInTransition, AnimationOutTransition>(
			"LevelStartDialog",
			null,
			delegate (Dialog dialog, string result)
			{
				GameState.Instance.showMenuButton = true;
				if (result == DialogManager.ResultPositive) {
					ToGameplay(UnityEngine.Object.FindObjectOfType<LevelSelectDialog>().gameObject.scene);
				}
			}
		));
	}

	/// <summary>
	/// The state is left unchanged; only the scene is swapped, with no animation.
	/// </summary>
	public void ToGameplay(Scene from)
	{
		SceneManager.Instance.SwitchScene(
			new ImmediateSceneTransition(from),
			new ImmediateSceneTransition("Gameplay")
		);
	}

	void OpenOptions()
	{
		state = GameStateType.InMenu;
		showMenuButton = false;
		DialogManager.Instance.OpenDialog(new DialogIntention<AnimationInTransition, AnimationOutTransition>(
			"OptionsDialog",
			null,
			delegate (Dialog dialog, string result)
			{
				showMenuButton = true;
			}
		));
	}

	public void OpenAchievementDialog(bool queue)
	{
		state = GameStateType.InMenu;
		// The caption stays hidden after a positive result and comes back only on any other
		// result. This dialog does not hide the menu button.
		showCaption = false;
		if (queue)
		{
			DialogManager.Instance.QueueDialog(new DialogIntention<AnimationInTransition, AnimationOutTransition>(
				"AchievementsDialog",
				null,
				delegate (Dialog dialog, string result)
				{
					if (result != DialogManager.ResultPositive) {
						showCaption = true;
					}
				}
			));
		}
		else
		{
			DialogManager.Instance.OpenDialog(new DialogIntention<AnimationInTransition, AnimationOutTransition>(
				"AchievementsDialog",
				null,
				delegate (Dialog dialog, string result)
				{
					if (result != DialogManager.ResultPositive) {
						showCaption = true;
					}
				}
			));
		}
	}

	public void OpenTreasuresDialog(bool queue)
	{
		state = GameStateType.InMenu;
		// Same caption handling as the achievements dialog.
		showCaption = false;
		if (queue)
		{
			DialogManager.Instance.QueueDialog(new DialogIntention<AnimationInTransition, AnimationOutTransition>(
				"TreasuresDialog",
				null,
				delegate (Dialog dialog, string result)
				{
					if (result != DialogManager.ResultPositive) {
						showCaption = true;
					}
				}
			));
		}
		else
		{
			DialogManager.Instance.OpenDialog(new DialogIntention<AnimationInTransition, AnimationOutTransition>(
				"TreasuresDialog",
				null,
				delegate (Dialog dialog, string result)
				{
					if (result != DialogManager.ResultPositive) {
						showCaption = true;
					}
				}
			));
		}
	}

	public void OpenPurchaseJemsDialog()
	{
		// With endless double gems the dialog is not opened at all.
		if (!Player.EndlessDoubleGems)
		{
			GameState.Instance.state = GameStateType.InMenu;
			GameState.Instance.showMenuButton = false;
			DialogManager.Instance.OpenDialog(new DialogIntention<AnimationInTransition, AnimationOutTransition>(
				"PurchaseJemsDialog",
				null,
				delegate (Dialog dialog, string result) {
					showMenuButton = true;
				}
			));
		}
	}

	/// <summary>
	/// The caller's handler receives the dialog's result after the button is restored;
	/// TryStartLevel uses it to start the level after a purchase.
	/// </summary>
	public void OpenPurchaseKeysDialog(DialogHandler result)
	{
		state = GameStateType.InMenu;
		GameState.Instance.showMenuButton = false;
		DialogManager.Instance.OpenDialog(new DialogIntention<AnimationInTransition, AnimationOutTransition>(
			"PurchaseKeysDialog",
			null,
			delegate (Dialog dialog, string res) {
				// The caller's handler is optional; the menu button is restored first, as the other
				// dialogs do.
				showMenuButton = true;
				if (result != null)
				{
					result(dialog, res);
				}
			}
		));
	}

	/// <summary>
	/// Does not change the state itself; OpenSpecialOfferDialog sets InMenu before calling it.
	/// </summary>
	void OpenSpecialCharactersOfferDialog()
	{
		GameState.Instance.showMenuButton = false;
		DialogManager.Instance.OpenDialog(new DialogIntention<AnimationInTransition, AnimationOutTransition>(
			"SpecialCharactersOfferDialog",
			null,
			delegate (Dialog dialog, string result) {
				showMenuButton = true;
				ProcessOfferDialog(dialog, result);
			}
		));
	}

	void OpenSpecialJemsOfferDialog()
	{
		GameState.Instance.showMenuButton = false;
		DialogManager.Instance.OpenDialog(new DialogIntention<AnimationInTransition, AnimationOutTransition>(
			"SpecialJemsOfferDialog",
			null,
			delegate (Dialog dialog, string result) {
				showMenuButton = true;
				ProcessOfferDialog(dialog, result);
			}
		));
	}

	/// <summary>
	/// Queues the offer and then the level start dialog. The offer's callback does not restore the
	/// menu button; the level start dialog's callback does.
	/// </summary>
	void QueueSpecialCharactersOfferDialog()
	{
		GameState.Instance.showMenuButton = false;
		DialogManager.Instance.QueueDialog(new DialogIntention<AnimationInTransition, AnimationOutTransition>(
			"SpecialCharactersOfferDialog",
			null,
			ProcessOfferDialog
		));
		DialogManager.Instance.QueueDialog(new DialogIntention<AnimationInTransition, AnimationOutTransition>(
			"LevelStartDialog",
			null,
			delegate (Dialog dialog, string result)
			{
				GameState.Instance.showMenuButton = true;
				if (result == DialogManager.ResultPositive) {
					ToGameplay(UnityEngine.Object.FindObjectOfType<LevelSelectDialog>().gameObject.scene);
				}
			}
		));
	}

	void QueueSpecialJemsOfferDialog()
	{
		GameState.Instance.showMenuButton = false;
		DialogManager.Instance.QueueDialog(new DialogIntention<AnimationInTransition, AnimationOutTransition>(
			"SpecialJemsOfferDialog",
			null,
			ProcessOfferDialog
		));
		DialogManager.Instance.QueueDialog(new DialogIntention<AnimationInTransition, AnimationOutTransition>(
			"LevelStartDialog",
			null,
			delegate (Dialog dialog, string result)
			{
				GameState.Instance.showMenuButton = true;
				if (result == DialogManager.ResultPositive) {
					ToGameplay(UnityEngine.Object.FindObjectOfType<LevelSelectDialog>().gameObject.scene);
				}
			}
		));
	}

	/// <summary>
	/// operationResult gets true only when the dialog is confirmed and AdHelper reports a
	/// successful restore; a declined dialog or a failed restore gives false.
	/// </summary>
	public void OpenPurchasesDialog(AdHelper.BoolHandler operationResult)
	{
		GameState.Instance.showMenuButton = false;
        DialogManager.Instance.OpenDialog(new DialogIntention<AnimationInTransition, AnimationOutTransition>(
            "RestorePurchasesDialog",
            null,
            delegate (Dialog dialog, string result)
            {
				GameState.Instance.showMenuButton = true;
				if (result == DialogManager.ResultPositive) {
					AdHelper.RestorePurchase(delegate(bool isOK) {
						if (isOK) {
							SoundManager.Instance.PlaySfx("Audio/Sound/ui_buy");
							operationResult(true);
						} else {
							operationResult(false);
						}
					});
				} else {
					operationResult(false);
				}
			}
		));
	}

	/// <summary>
	/// A positive result writes the fields directly, so offerToShow and the timer refill in the
	/// currentOffer setter are skipped.
	/// </summary>
	void ProcessOfferDialog(Dialog dialog, string result)
	{
		if (result == DialogManager.ResultPositive)
		{
			_currentOfferTime = 0.0f;
			_currentOffer = OfferType.Inactive;
		}
	}

	/// <summary>
	/// With no active offer nothing opens, though the state still switches to InMenu.
	/// </summary>
	public void OpenSpecialOfferDialog()
	{
		state = GameStateType.InMenu;
		switch (_currentOffer)
		{
			case OfferType.Characters:
			OpenSpecialCharactersOfferDialog();
			break;

			case OfferType.Gems:
			OpenSpecialJemsOfferDialog();
			break;
		}
	}

	public void TryStartLevel()
	{
		// Endless keys let a level start even at zero keys.
		if (GameState.Instance.numberOfKeys > 0 || Player.EndlessKeys)
		{
			StartLevel();
		}
		else
		{
			OpenPurchaseKeysDialog(delegate (Dialog dialog, string res) {
				if (res == DialogManager.ResultPositive) {
					StartLevel();
				}
			});
		}
	}

	/// <summary>
	/// offerToShow is used once: an offer is queued ahead of the level start dialog, and Inactive
	/// opens that dialog alone. Either way it is cleared afterwards.
	/// </summary>
	private void StartLevel()
	{
		switch (offerToShow)
		{
			case OfferType.Characters:
			QueueSpecialCharactersOfferDialog();
			break;

			case OfferType.Gems:
			QueueSpecialJemsOfferDialog();
			break;

			case OfferType.Inactive:
			OpenLevelStart();
			break;
		}
		offerToShow = OfferType.Inactive;
	}

	/// <summary>
	/// How many seconds an offer stays active.
	/// </summary>
	const float offerTime = 1200.0f;
	public OfferType offerToShow;

	public float currentOfferTime
	{
		get
		{
			return _currentOfferTime;
		}
	}

	public OfferType currentOffer
	{
		get
		{
			return _currentOffer;
		}

		// Any assignment, Inactive included, refills the timer to offerTime and sets offerToShow
		// to the same value.
		set
		{
			_currentOffer = value;
			_currentOfferTime = offerTime;
			offerToShow = _currentOffer;
		}
	}

	float _currentOfferTime;
	private OfferType _currentOffer;

	void Update()
	{
		// The loop catches up after long frames or a restored timer. With 600 s per key and 1250 s
		// gathered, it runs twice, leaving 50 s and adding up to two keys. Keys beyond
		// Units.MaxNumberOfKeys are dropped, but their time is still used up.
		while (timeOutOfLastKey >= newKeyEverySeconds)
		{
			timeOutOfLastKey -= newKeyEverySeconds;
			if (numberOfKeys < Units.MaxNumberOfKeys)
				numberOfKeys++;
		}

		// The countdown shows only while no keys are left.
		if (numberOfKeys == 0)
			keyCounter.ShowTime(nextKeyAfter);

		// Unscaled time keeps key refills running while timeScale is changed, for example during a
		// pause.
		timeOutOfLastKey += Time.unscaledDeltaTime;

		if (!Player.EndlessDoubleGems)
		{
			if (this.doubleGemsTime > 0.0f)
			{
				this.doubleGemsTime -= Time.unscaledDeltaTime;
			}
			else
			{
				// The timer can dip below zero for one frame before it is pinned back to 0.
				this.doubleGemsTime = 0.0f;
			}
		}

		if (_currentOffer != OfferType.Inactive)
		{
			if (_currentOfferTime > 0.0f)
			{
				_currentOfferTime -= Time.unscaledDeltaTime;
			}
			else
			{
				// On expiry the setter clears offerToShow too, so a pending offer is not shown at
				// the next level start.
				currentOffer = OfferType.Inactive;
			}
		}
	}

	/// <summary>
	/// Only the key timer is saved; the double-gems and offer timers are not written to Player.
	/// </summary>
	public void StoreState()
	{
		Player.LastTimeOutOfNextKey = timeOutOfLastKey;
	}

	public void LoadState()
	{
		timeOutOfLastKey = Player.LastTimeOutOfNextKey;
	}

	public bool doubleGemsEnabled
	{
		get
		{
			if (Player.EndlessDoubleGems)
				return true;
			return doubleGemsTime > 0.0f;
		}
	}
}
