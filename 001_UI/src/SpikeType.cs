/*
 * Two-value enum: Top is 0 and Down is 1.
 */
using UnityEngine;

public enum SpikeType
{
	Top,
	Down
}
