using UnityEngine;

public class StartScreen : SceneScreen
{
	public Button startButton;
	public Button infiniteGameButton;
	public Button achivementsButton;

	/// <summary>
	/// Base start runs first, then the start buttons are wired and the game is marked as in the menu.
	/// </summary>
	protected override void Start()
	{
		base.Start();
		startButton.OnPressed += (sender, args) => StartGame();
		infiniteGameButton.OnPressed += (sender, args) => StartInfiniteGame();
		GameState.Instance.state = GameStateType.InMenu;

		TouchInput.Instance.SetControlScheme(false);
	}

	void Update()
	{

	}

	/// <summary>
	/// Start game
	/// </summary>
	private void StartGame()
	{
		GameState.Instance.ToLevelSelectDialog(gameObject.scene);
	}

	/// <summary>
	/// Start infinite game
	/// </summary>
	private void StartInfiniteGame()
	{
		GameState.Instance.state = GameStateType.InMenu;
		GameState.Instance.showMenuButton = false;

		// The menu button is shown again whatever the result; only a "POSITIVE" result starts play,
		// at level 0.
		var intention = new DialogIntention <AnimationInTransition, AnimationOutTransition>("LevelStartDialog", null, (dialog, result) => 
		{
			GameState.Instance.showMenuButton = true;
			if (result == "POSITIVE")
			{
				Player.CurrentLevel = 0;

				// The scene is looked up again inside the callback rather than taken from this
				// instance.
				GameState.Instance.ToGameplay(FindObjectOfType<StartScreen>().gameObject.scene);
			}
		});
		DialogManager.Instance.OpenDialog(intention);
	}

	/// <summary>
	/// Called when the back button was pressed.
	/// </summary>
	public override void OnBackButtonPressed()
	{
		// Back on the start screen quits the application.
		Application.Quit();
	}
}
