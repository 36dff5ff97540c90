/*
 * On Start, lays three rows of twenty base blocks and then ten rows of twenty background blocks
 * over the same cell positions. All of them are scaled by the parent canvas scaler.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartScreenMovie : MonoBehaviour
{
	private CanvasScaler _scaler;

	public void Start()
	{
		_scaler = GetComponentInParent<CanvasScaler>();

		Create();
	}

	private void Create()
	{
		for (int r = 0; r < 3; r++)
			for (int c = 0; c < 20; c++)
			{
				BaseBlock.Create(c, r, transform, _scaler.scaleFactor);
			}

		for (int r = 0; r < 10; r++)
			for (int c = 0; c < 20; c++)
			{
				BaseBackgroundBlock.Create(c, r, transform, _scaler.scaleFactor);
			}
	}
}
