/*
 * Holds the game's version number as a read-only 1.0 value.
 */
using UnityEngine;

public static class GameConst
{
    public static readonly System.Version VERSION = new System.Version( 1, 0 );
}
