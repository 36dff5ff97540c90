using UnityEngine;

public class Simple : Trap {
	/// <summary>
	/// On enter, passes -1000 to both ReduceSpeed and OnIce, the opposite sign of the Slime and Ice
	/// enter calls.
	/// </summary>
	protected override void OnCharacterEnter (Character character) {
		character.ReduceSpeed (-1000);
		character.OnIce (-1000);
	}
}
