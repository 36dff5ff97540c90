/*
 * Counts down on screen from four seconds of unscaled time, shows "GO!" and restores a time scale
 * of 1. It clears the text half a second later.
 */
using System.Collections;
using UnityEngine;

public class ResumeGameCounter : MonoBehaviour
{
	public TextLabel timeToResumeText;

	public void Resume()
	{
		// Stopping running coroutines first means a repeated Resume restarts the countdown rather
		// than running two at once.
		this.StopAllCoroutines();
		this.StartCoroutine(this.ResumeGame());
	}

	private IEnumerator ResumeGame()
	{
		float timeToResume = 4.0f;
		int previousTime = 0;

		SoundManager.Instance.PlaySfx("Audio/Sound/ui_count");

		while (timeToResume >= 1.0f)
		{
			yield return null;

			// Unscaled time keeps the countdown moving while timeScale is not yet 1.
			timeToResume -= Time.unscaledDeltaTime;
			this.timeToResumeText.Text = ((int)timeToResume).ToString();

			if ((int)timeToResume != previousTime)
				previousTime = (int)timeToResume;
		}

		this.timeToResumeText.Text = "GO!";
		Time.timeScale = 1.0f;

		yield return new WaitForSecondsRealtime(0.5f);

		this.timeToResumeText.Text = string.Empty;
	}
}
