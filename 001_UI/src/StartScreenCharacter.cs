/*
 * Plays idle, walk or jump animations for the current player character. Setting characterType
 * builds the three clip names from the type's name, and Update plays any requested clip.
 */
using UnityEngine;

public class StartScreenCharacter : MonoBehaviour
{
	tk2dSpriteAnimator spriteAnimator;

	private CharacterType _characterType;
	public CharacterType characterType 
	{
		get { return _characterType; }
		set 
		{ 
			_characterType = value;
			// A type named Hero gives "HeroIdle", "HeroWalk" and "HeroJump". The defaults above
			// match that case.
			idleAnimation = string.Format("{0}Idle", _characterType); 
			walkAnimation = string.Format("{0}Walk", _characterType); 
			jumpAnimation = string.Format("{0}Jump", _characterType); 
		}
	}

	public bool idle = false;
	public bool walk = false;
	public bool jump = false;

	string idleAnimation = "HeroIdle";
	string walkAnimation = "HeroWalk";
	string jumpAnimation = "HeroJump";

	void Start()
	{
		spriteAnimator = GetComponent<tk2dSpriteAnimator>();
		characterType = Player.CurrentCharacter;
	}

	/// <summary>
	/// Flags act as one-shot requests; each is reset once its animation is played.
	/// </summary>
	void Update()
	{
		// The checks run in this order, so if several flags are set in one frame, jump is the clip
		// left playing.
		if (idle)
		{
			spriteAnimator.Play(idleAnimation);
			idle = false;
		}

		if (walk)
		{
			spriteAnimator.Play(walkAnimation);
			walk = false;
		}

		if (jump)
		{
			spriteAnimator.Play(jumpAnimation);
			jump = false;
		}
	}
}
