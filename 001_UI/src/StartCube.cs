/*
 * On Start, builds a 6-by-6 hollow square of UI blocks scaled by the parent canvas scaler. The
 * bottom row has downward spikes, the top row has upward spikes, and columns 0 and 5 fill the
 * sides between them.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartCube : MonoBehaviour
{
	private CanvasScaler _scaler;

	public void Start()
	{
		_scaler = GetComponentInParent<CanvasScaler>();

		Create();
	}

	private void Create()
	{
		for (int r = 0; r < 6; r++)
			for (int c = 0; c < 6; c++)
				if (r == 0 || r == 5)
				{
					var block = BaseBlock.Create(c, r, transform, _scaler.scaleFactor);
					if (r == 0)
						block.downSpiked = true;
					else
						block.spiked = true;
				}
				else if (c == 0 || c == 5)
				{
					BaseBlock.Create(c, r, transform, _scaler.scaleFactor);
				}
	}
}
