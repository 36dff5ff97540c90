/*
 * Shows a left or right arrow, either as a fixed direction or as a one-second alternating
 * animation started by PlayHint.
 */
using UnityEngine;

public class UnfreezeHint : MonoBehaviour 
{
	public tk2dSprite left;
	public tk2dSprite right;

	bool playSwap;
	float playtime = 1.0f;

	public void PlayHint()
	{
		this.playSwap = true;
	}

	void StopHint()
	{
		this.playtime = 1.0f;
		this.playSwap = false;
	}

	public void HideHint()
	{
		this.StopHint();
		this.left.gameObject.SetActive(false);
		this.right.gameObject.SetActive(false);
	}

	void Update()
	{
		if (this.playSwap)
		{
			// cos(4πt) changes sign at t = 0.875, 0.625, 0.375 and 0.125. As playtime runs from 1
			// down to 0, the arrows start on left and swap four times.
			var gotLeft = Mathf.Cos(this.playtime * Mathf.PI * 4) > 0;
			this.left.gameObject.SetActive(gotLeft);
			this.right.gameObject.SetActive(!gotLeft);

			this.playtime -= Time.deltaTime;
		}

		if (this.playtime < 0)
		{
			this.playtime = 1.0f;
			this.playSwap = false;
		}
	}

	public void ShowDirection(bool directionLeft)
	{
		this.StopHint();

		this.left.gameObject.SetActive(directionLeft);
		this.right.gameObject.SetActive(!directionLeft);
	}
}
