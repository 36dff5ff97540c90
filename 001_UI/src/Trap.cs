/*
 * A base class for traps. It forwards 2D trigger enter, stay and exit events to overridable hooks,
 * but only while the component is active and enabled and only for colliders that carry a Character
 * component.
 */
using UnityEngine;

public class Trap : MonoBehaviour
{
	void OnTriggerEnter2D( Collider2D collision )
	{
		if( isActiveAndEnabled )
		{
			Character character = collision.GetComponent<Character>();
			if( character != null ) { OnCharacterEnter( character ); }
		}
	}
	
	void OnTriggerExit2D( Collider2D collision )
	{
		if( isActiveAndEnabled )
		{
			Character character = collision.GetComponent<Character>();
			if( character != null ) { OnCharacterExit( character ); }
		}
	}

	void OnTriggerStay2D( Collider2D collision )
	{
		if( isActiveAndEnabled )
		{
			Character character = collision.GetComponent<Character>();
			if( character != null ) { OnCharacterStay( character ); }
		}
	}

	/// <summary>
	/// The hooks do nothing by default, so subclasses override only the ones they need.
	/// </summary>
	protected virtual void OnCharacterEnter( Character character ) {}
	protected virtual void OnCharacterExit( Character character ) {}
	protected virtual void OnCharacterStay( Character character ) {}
}
