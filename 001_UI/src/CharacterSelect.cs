/*
 * Builds one icon per character inside the page selector's scrolling content, marks each as locked
 * or unlocked from the player's progress, and keeps the stored current character, the stats bar
 * and the action buttons in step with the visible page. Pages are numbered from 1 while character
 * indices start at 0, so page n always shows character n - 1. Each page switch runs
 * UpdateCharacter, which then calls SwitchButtons. The level start dialog calls SwitchButtons and
 * the icon unlock methods directly after a purchase or promo unlock.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelect: MonoBehaviour {
	[Header("Prefas")]
	public PageSelector selector;
	public CharacterTypeBar characterTypeBar;
	public TextLabel unlockPreviousCharacterFirst;

	[Header("Buttons")]
	public ClickButton levelStartButton;
	public ClickButton likeUsButton;
	public ClickButton playMovieButton;
	public ClickButton buyCharacterButton;
	public TextLabel characterPrice;

	[Header("Settings")]
	public float pageWidth = 150f;

	int numberOfCharacters = Units.CharactersTotal;
	System.Collections.Generic.List<CharacterSelectIcon> icons = new System.Collections.Generic.List<CharacterSelectIcon>();

	void Start()
	{
		Vector2 referenceResolution = GetComponent<CanvasScaler> ().referenceResolution;
		CharacterSelectIcon iconPrefab = Resources.Load<CharacterSelectIcon> ("Prefabs/UI/characterSelectIcon");

		for (int i = 0; i < numberOfCharacters; i++) {
			
			CharacterSelectIcon icon = Instantiate (iconPrefab, selector.content.transform);
			icon.cellWidth = pageWidth;
			icon.index = i;
			// The loop index doubles as the CharacterType value, so the enum order must match the
			// icon order.
			icon.characterType = (CharacterType)i;
			// Characters at or beyond the unlocked count are locked; with 3 unlocked, indices 3
			// and up are locked. The two promo characters stay locked until their own flags are
			// set, whatever the count.
			icon.locked = i + 1 > Player.CharactersUnlocked 
				|| IsLockedPromoCharacter(icon.characterType);
			icon.transform.localPosition = Vector3.zero;
			icons.Add (icon);
		}

		selector.Init(pageWidth, numberOfCharacters);
		selector.PageSwitched.AddListener (UpdateCharacter);
		// Page numbers start at 1, so character index 0 opens on page 1.
		selector.SwitchToPage ((int)Player.CurrentCharacter + 1);
	}

	public int currentlyVisibleCharacter {
		get {
			return selector.currentPageNumber - 1;
		}
	}

	bool IsLockedPromoCharacter(CharacterType type)
	{
		return (type == CharacterType.Tiger && !Player.LikeCharacterUnlocked)
			|| (type == CharacterType.Prisoner && !Player.MovieCharacterUnlocked);
	}

	void UpdateCharacter()
	{
		// The stored character never goes past the last unlocked one. With 3 unlocked and page 6
		// visible (index 5), Clamp gives 2. A promo character that is still locked falls back to
		// Hero.
		Player.CurrentCharacter = (CharacterType) Mathf.Clamp (currentlyVisibleCharacter, 0, Player.CharactersUnlocked - 1);
		if (IsLockedPromoCharacter (Player.CurrentCharacter)) {
			Player.CurrentCharacter = CharacterType.Hero;
		}
		// The bar shows the visible character's stats even when that character is locked, so it
		// can differ from the stored selection above.
		characterTypeBar.characterType = (CharacterType)currentlyVisibleCharacter;
		// The hint appears only for characters past index 3 and beyond the next one on sale. With
		// 3 unlocked, index 3 gives 3 - 3 = 0 and stays hidden, while index 5 gives -2 and shows
		// it.
		unlockPreviousCharacterFirst.gameObject.SetActive (Player.CharactersUnlocked - currentlyVisibleCharacter < 0
		&& currentlyVisibleCharacter > 3
		);
		
		SwitchButtons (currentlyVisibleCharacter);
	}

	public void SwitchButtons(int currentCharacter)
	{
		levelStartButton.gameObject.SetActive (currentCharacter < Player.CharactersUnlocked);
		if (IsLockedPromoCharacter((CharacterType) currentCharacter)) { 
			levelStartButton.gameObject.SetActive (false);
		}
		likeUsButton.gameObject.SetActive (!Player.LikeCharacterUnlocked && (CharacterType) currentCharacter == CharacterType.Tiger);
		playMovieButton.gameObject.SetActive (!Player.MovieCharacterUnlocked && (CharacterType) currentCharacter == CharacterType.Prisoner);
		// Indices below 3 are never sold. The buy button shows for any locked index from 3 up, but
		// it is enabled only for index 3 or the index equal to the unlocked count, and only when
		// the coins cover the price. With 4 unlocked, index 4 can be bought, while index 5 is
		// shown disabled.
		buyCharacterButton.gameObject.SetActive (currentCharacter >= Player.CharactersUnlocked && currentCharacter >= 3);
		buyCharacterButton.IsEnabled = (currentCharacter == 3 || currentCharacter <= Player.CharactersUnlocked) && GameState.Instance.numberOfCoins >= Character.Prices [currentCharacter];
		characterPrice.Text = Character.Prices [currentCharacter].ToString();
	}

	public void UnlockCharacterIcon(int index) {
		icons [index].locked = false;
	}

	public void UnlockAllCharacterIcons()
	{
		foreach (var icon in icons)
			icon.locked = false;
	}

	/// <summary>
	/// Returns true when the visible page is already unlocked. On the page just after the last
	/// unlocked one, it unlocks that character and raises the count. On any later page, it jumps
	/// back to that next page instead. Both of these cases return false.
	/// </summary>
	public bool TryUnlockAndSelectCharacter()
	{
		if (selector.currentPageNumber <= Player.CharactersUnlocked) {
			return true;
		} else if (selector.currentPageNumber == Player.CharactersUnlocked + 1) {
			icons [Player.CharactersUnlocked].locked = false;
			++Player.CharactersUnlocked;
		} else {
			selector.SwitchToPage (Player.CharactersUnlocked + 1);
		}
		return false;
	}

	/// <summary>
	/// Returns true when the visible page is unlocked; otherwise it jumps back to the last unlocked
	/// character's page and returns false.
	/// </summary>
	public bool SelectUnlockedCharacter()
	{
		if (selector.currentPageNumber <= Player.CharactersUnlocked) {
			return true;
		}
		selector.SwitchToPage (Player.CharactersUnlocked);
		return false;
	}
}
