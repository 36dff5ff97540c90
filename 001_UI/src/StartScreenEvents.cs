/*
 * Plays the logo-fall sound effect through the shared sound manager whenever IULogoFall is called.
 */
using UnityEngine;

public class StartScreenEvents : MonoBehaviour
{
	public void IULogoFall()
	{
		SoundManager.Instance.PlaySfx("Audio/Sound/ui_logo_fall", false);
	}
}
