/*
 * Adds an Inspector-assigned icon sprite reference to ValueCounter, with no behaviour of its own.
 */
using UnityEngine;

public class IconCounter : ValueCounter
{
	public tk2dSprite Icon;
}
