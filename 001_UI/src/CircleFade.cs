/*
 * Animates a circular fade by writing the radius and centre properties of a material and toggling
 * a renderer. FadeIn shrinks the radius to zero and FadeOut grows it to the half screen diagonal,
 * optionally tracking a world transform each frame; every call first stops running fades, so the
 * latest call wins.
 */
using UnityEngine;
using System.Collections;

public class CircleFade : MonoBehaviour {
	/// <summary>
	/// Distance from the screen centre to a corner; at 1920x1080 it is about 1101.
	/// </summary>
	private float maxRadius { get {
		return new Vector2(Screen.width/2f, Screen.height/2f).magnitude;
	} }

	public Material material;
	public Renderer _renderer;

	private float radius { get {
		return material.GetFloat("_CircleRadius");
	} set {
		material.SetFloat("_CircleRadius", value);
	} }

	private Vector3 position { get {
		return material.GetVector("_CirclePosition");
	} set {
		material.SetVector("_CirclePosition", value);
	} }

	public float speed = 1f;

	public void FadeIn(Transform target = null, bool fast = false) {
		StopAllCoroutines();
		if (fast) {
			radius = 0f;
			_renderer.enabled = true;
		} else {
			position = new Vector3(Screen.width/2f, Screen.height/2f, 0f);
			StartCoroutine(FadeInCoroutine(target));
		}
	}

	public void FadeOut(Transform target = null, bool fast = false) {
		StopAllCoroutines();
		if (fast) {
			radius = Screen.width;
			_renderer.enabled = false;
		} else {
			position = new Vector3(Screen.width/2f, Screen.height/2f, 0f);
			StartCoroutine(FadeOutCoroutine(target));
		}
	}

	private Vector3 ToScreenPosition(Transform target) {
		Vector3 screen = Game.Instance.WorldCamera.WorldToScreenPoint(target.position);
		// Unity screen y grows upward; this measures it from the top edge instead.
		screen.y = Screen.height - screen.y;
		return screen;
	}

	private IEnumerator FadeInCoroutine(Transform target) {
		_renderer.enabled = true;

		while (radius > 0f) {
			if (target != null) {
				position = ToScreenPosition(target);
			}

			// Unscaled time keeps the fade running while the game is paused; with speed 1 a full
			// sweep lasts about one second.
			radius -= Time.unscaledDeltaTime * speed * maxRadius;
			if (radius < 0f) {
				radius = 0f;
			}

			yield return null;
		} 
	}

	private IEnumerator FadeOutCoroutine(Transform target) {
		while (radius < maxRadius) {
			if (target != null) {
				position = ToScreenPosition(target);
			}

			radius += Time.unscaledDeltaTime * speed * maxRadius;
			if (radius > maxRadius) {
				radius = maxRadius;
			}

			yield return null;
		}

		_renderer.enabled = false;
	}
}
