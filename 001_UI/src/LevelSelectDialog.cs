/*
 * Builds the paged level list, with one LevelGroup per page laid side by side one reference width
 * apart; the last page shows the "soon" label. It hooks the selector so that each page switch
 * updates the page label and saves the page. It then puts the game into menu state and restores
 * the last viewed page.
 */
using UnityEngine;

public class LevelSelectDialog : SceneScreen {
	public Button closeDialogButton;
	public TextLabel pageNumber;
	public PageSelector selector;

	float pageWidth;
	public int numberOfPages = 10;

	protected override void Start () {
		base.Start ();
		pageWidth = GetComponent<UnityEngine.UI.CanvasScaler> ().referenceResolution.x;
		LevelGroup levelPagePrefab = Resources.Load<LevelGroup> ("Prefabs/UI/levelGroup");
		for (int i = 0; i < numberOfPages; i++) {
			LevelGroup levelPage = Instantiate (levelPagePrefab, selector.content.transform);
			levelPage.transform.localPosition = new Vector3 (i*pageWidth, 0f, -0.5f);
			levelPage.CreateButtons (i);
			levelPage.soonLabel.gameObject.SetActive (i == numberOfPages-1);
		}
		closeDialogButton.OnPressed += delegate {
			GameState.Instance.ToStartScreen(gameObject.scene);
		};
		selector.Init (pageWidth, numberOfPages);
		// The listener is attached before SwitchToPage, so a PageSwitched raised by the restore
		// already updates the label and the saved page.
		selector.PageSwitched.AddListener(UpdatePageNumber);
		GameState.Instance.state = GameStateType.InMenu;
		TouchInput.Instance.SetControlScheme (false);
		selector.SwitchToPage (Player.CurrentLevelPage);
	}

	void UpdatePageNumber()
	{
		pageNumber.Text = string.Format("{0} / {1}", selector.currentPageNumber, numberOfPages);
		Player.CurrentLevelPage = selector.currentPageNumber;
	}

	public override void OnBackButtonPressed ()
	{
		GameState.Instance.ToStartScreen (gameObject.scene);
	}
}
