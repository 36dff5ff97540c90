/*
 * Draws one character in the carousel, switching between locked and idle sprites, and each frame
 * scales and places itself by how many cells it sits from the selector's scroll position.
 */
using UnityEngine;

public class CharacterSelectIcon: MonoBehaviour {
	public float index;
	public TextLabel info;
	public Color lockedColor;

	float indexOffset;
	float indexDelta;
	tk2dSprite sprite;
	CharacterType _characterType;
	bool _locked;
	public float cellWidth = 150f;
	float halfWidth = 320f;

	public CharacterType characterType
	{
		get
		{
			return _characterType;
		}
		set
		{
			_characterType = value;
			SetIcon();
		}
	}

	public bool locked
	{
		get
		{
			return _locked;
		}
		set
		{
			_locked = value;
			SetIcon();
		}
	}

	void SetIcon()
	{
		if (_locked) {
			sprite.SetSprite(string.Format("{0}Locked", _characterType));
			sprite.color = lockedColor;
			info.gameObject.SetActive (true);
		} else {
			sprite.SetSprite(string.Format("{0}Idle", _characterType));
			sprite.color = Color.white;
			info.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Awake runs during Instantiate, so the sprite is ready before CharacterSelect assigns
	/// characterType and locked.
	/// </summary>
	void Awake()
	{
		sprite = GetComponent<tk2dSprite> ();
	}

	void Update () {
		Vector3 localPosition = transform.localPosition;
		// With cellWidth 150 and parent x -300, icon 2 has delta 0 and scale cos(0)*3+1 = 4. Icon
		// 3 has delta 1 and scale about 3.12. Beyond a delta of ±2 the scale stays at 1.
		indexOffset = transform.parent.localPosition.x / cellWidth;
		indexDelta = index + indexOffset;
		if (indexDelta > -2f && indexDelta < 2f) {
			float radiusDelta = Mathf.Cos (indexDelta / 2f * Mathf.PI / 2f) * 3f;
			transform.localScale = Vector3.one * (radiusDelta + 1f);
		} else {
			transform.localScale = Vector3.one;
		}
		localPosition.z = -1f + Mathf.Abs (indexDelta) * 0.1f;
		// Subtracting the parent's x cancels the scroll. The clamp stacks icons more than one cell
		// away at ±cellWidth around halfWidth.
		localPosition.x = Mathf.Clamp (indexDelta, -1f, 1f) * cellWidth + halfWidth - transform.parent.localPosition.x;
		transform.localPosition = localPosition;
	}
}
