using UnityEngine;

/// <summary>
/// Adds 1 to the character's speed reduction on enter and removes it on exit.
/// </summary>
public class Slime : Trap {
    protected override void OnCharacterEnter (Character character) {
        character.ReduceSpeed (1);
    }

    protected override void OnCharacterExit (Character character) {
        character.ReduceSpeed (-1);
    }
}
