/*
 * A trap that pushes a character up and plays a spring bounce animation. It ignores characters
 * whose lightFoot ability is nonzero and ignores new contacts while the animation is running.
 */
using UnityEngine;

public class Spring : Trap
{
	public Transform spring;

	bool activated = false;
	float time = 1f;
	
	protected override void OnCharacterEnter(Character character)
	{
		if( !activated  &&  character.abilities.lightFoot == 0 )
		{
			character.PushUp ();
			StartCoroutine(Activate());
		}
	}

	System.Collections.IEnumerator Activate()
	{
		activated = true;
		Vector3 defaultPosition = spring.localPosition;
		Vector3 targetPosition = defaultPosition + Vector3.up * 12f;

		while( time >= 0f )
		{
			yield return null;
			// time moves by deltaTime times CellSize (58), about 0.97 per frame at 60 fps, so each
			// leg lasts about two frames. Vector2.Lerp clamps any overshoot past 1.
			time -= Time.deltaTime * Units.CellSize;
			spring.localPosition = Vector2.Lerp( defaultPosition, targetPosition, 1f - time );
		}

		while( time < 1f )
		{
			yield return null;
			time += Time.deltaTime * Units.CellSize;
			
			if( time > 1f ) { time = 1f; }
			spring.localPosition = Vector2.Lerp( targetPosition, defaultPosition, time );
		}

		spring.localPosition = defaultPosition;

		activated = false;
	}
}
