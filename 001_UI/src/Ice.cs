/*
 * Adds 1 to the character's ice state on enter and takes it back on exit.
 */
using UnityEngine;

public class Ice : Trap {

    protected override void OnCharacterEnter (Character character) {
        character.OnIce (1);
    }

    protected override void OnCharacterExit (Character character) {
        character.OnIce (-1);
    }
}
