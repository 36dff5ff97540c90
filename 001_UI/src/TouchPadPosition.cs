/*
 * Two-value enum: Left is 0 and Right is 1.
 */
using UnityEngine;

public enum TouchPadPosition
{
	Left,
	Right
}
