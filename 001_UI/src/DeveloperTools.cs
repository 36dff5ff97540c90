/*
 * Runs a hidden panel of counters and toggles that edit player and game-state values directly.
 * Start stores this instance for the static Instanse accessor and shows the opening button only in
 * developer mode. It then wires each widget's change event to its setter and hides the panel's
 * canvas. Show enables the canvas and loads every widget from Player and GameState. After that,
 * each change the user makes is written straight through by its setter.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeveloperTools : MonoBehaviour
{
	public UnityEngine.UI.Button developerToolsButton;
	public Counter numberOfKeys;
	public Counter numberOCoins;
	public Counter charactersUnlocked;
	public Toggle tigerUnlocked;
	public Toggle prisonerUnlocked;
	public Counter levelsUnlocked;
	public Toggle endlessDoubleGems;
	public Toggle endlessKeys;
	public Toggle charactersOffer;
	public Toggle gemsOffer;
	public Toggle firstStart;
	private static DeveloperTools _instanse = null;

	void SetNumberOfKeys(int newValue)
	{
		// Show fills this counter from Player.NumberOfKeys, but edits are written to GameState.
		GameState.Instance.numberOfKeys = newValue;
	}

	void SetNumberOfCoins(int newValue)
	{
		GameState.Instance.numberOfCoins = newValue;
	}

	void SetCharactersUnlocked(int newValue)
	{
		Player.CharactersUnlocked = newValue;
	}

	void SetTigerUnlocked(bool newValue)
	{
		Player.LikeCharacterUnlocked = newValue;
	}

	void SetPrisonerUnlocked(bool newValue)
	{
		Player.MovieCharacterUnlocked = newValue;
	}

	void SetLevelsUnlocked(int newValue)
	{
		Player.LevelsUnlocked = newValue;
	}

	void SetEndlessDoubleGems(bool newValue)
	{
		Player.EndlessDoubleGems = newValue;
	}

	void SetEndlessKeys(bool newValue)
	{
		Player.EndlessKeys = newValue;
		GameState.Instance.endlessKeys = newValue;
	}

	void SetCharactersOfferEnabled(bool newValue)
	{
		if (newValue)
		{
			// The other offer toggle is switched off first. Unity fires its listener only on a
			// real change, and that listener writes Inactive. The assignment that follows then
			// overwrites Inactive with this offer, whereas the reverse order would leave Inactive
			// in place.
			gemsOffer.isOn = false;
			GameState.Instance.currentOffer = OfferType.Characters;
		}
		else
			GameState.Instance.currentOffer = OfferType.Inactive;
	}

	void SetGemsOfferEnabled(bool newValue)
	{
		if (newValue)
		{
			charactersOffer.isOn = false;
			GameState.Instance.currentOffer = OfferType.Gems;
		}
		else
			GameState.Instance.currentOffer = OfferType.Inactive;
	}

	void SetFirstStart(bool newValue)
	{
		Player.FirstStart = newValue;
	}

	void Start()
	{
		// This is set in Start, so Instanse returns null until this component has started.
		_instanse = this;

		developerToolsButton.gameObject.SetActive(Player.DeveloperMode);

		numberOfKeys.onValueChanged.AddListener(SetNumberOfKeys);
		numberOCoins.onValueChanged.AddListener(SetNumberOfCoins);
		charactersUnlocked.onValueChanged.AddListener(SetCharactersUnlocked);
		tigerUnlocked.onValueChanged.AddListener(SetTigerUnlocked);
		prisonerUnlocked.onValueChanged.AddListener(SetPrisonerUnlocked);
		levelsUnlocked.onValueChanged.AddListener(SetLevelsUnlocked);
		endlessDoubleGems.onValueChanged.AddListener(SetEndlessDoubleGems);
		endlessKeys.onValueChanged.AddListener(SetEndlessKeys);
		charactersOffer.onValueChanged.AddListener(SetCharactersOfferEnabled);
		gemsOffer.onValueChanged.AddListener(SetGemsOfferEnabled);
		firstStart.onValueChanged.AddListener(SetFirstStart);

		// This runs last, so the panel starts hidden even though its widgets are already wired.
		Close();
	}

	public void Show()
	{
		GetComponent<Canvas>().enabled = true;
		// Setting Counter.value does not raise onValueChanged, so the counter lines write nothing
		// back. The Toggle.isOn assignments below do fire their listeners whenever the state
		// actually changes.
		numberOfKeys.value = Player.NumberOfKeys;
		numberOCoins.value = Player.NumberOfCoins;
		charactersUnlocked.value = Player.CharactersUnlocked;
		tigerUnlocked.isOn = Player.LikeCharacterUnlocked;
		prisonerUnlocked.isOn = Player.MovieCharacterUnlocked;
		levelsUnlocked.value = Player.LevelsUnlocked;
		endlessDoubleGems.isOn = Player.EndlessDoubleGems;
		endlessKeys.isOn = Player.EndlessKeys;
		// At most one offer toggle comes on here, because currentOffer holds a single value; it is
		// read once, since turning a toggle off sets it Inactive.
		OfferType offer = GameState.Instance.currentOffer;
		charactersOffer.isOn = offer == OfferType.Characters;
		gemsOffer.isOn = offer == OfferType.Gems;
		firstStart.isOn = Player.FirstStart;
	}

	public void Close()
	{
		GetComponent<Canvas>().enabled = false;
	}

	public bool activated
	{
		// isActiveAndEnabled is also false when a parent object is inactive, so the getter can
		// return false even after the setter was given true.
		get { return developerToolsButton.isActiveAndEnabled; }
		set { developerToolsButton.gameObject.SetActive(value);}
	}

	public static DeveloperTools Instanse
	{
		get { return _instanse; }
	}
}
