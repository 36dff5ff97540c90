/*
 * Turns touch presses and releases on an on-screen control into character commands and button
 * sprites. Start reads the current character's abilities, subscribes OnPress and OnRelease to this
 * object's press and release gestures, then calls ResetState. On a Control button, a press stores
 * a direction in axis. FixedUpdate feeds that direction to the character every physics step until
 * a release clears it and stops the character. On an Action button, a press uses the held item,
 * and the action sprite switches between active and inactive forms chosen by the item read into
 * abilities.
 */
using UnityEngine;
using System;
using TouchScript.Gestures;

public class ControlPressButton : MonoBehaviour
{
	//=== PUBLIC FIELD ==========//
	public ControlButtonType 	type;
	//==========================//

	CharacterAbilities abilities = new CharacterAbilities();
	//=== PRIVATE FIELD ==========//
	private PressGesture 		_press;
	private ReleaseGesture		_release;
	private float 				axis;
	//============================//

	public tk2dSprite 			leftButton;
	public tk2dSprite 			rightButton;
	public tk2dSprite 			actionButton;
	public BoxCollider2D 		_collider;

	void Start()
	{	
		abilities.SetupFor(Player.CurrentCharacter);
		_press		= GetComponent<PressGesture>();
		_press.Pressed += (object sender, EventArgs args) =>{ OnPress(); };

		_release	= GetComponent<ReleaseGesture>();
		_release.Released += (object sender, EventArgs args) =>{ OnRelease(); };

		ResetState();
	}

	/// <summary>
	/// Unassigned sprites are skipped, so a Control button needs no action sprite and an Action
	/// button needs no arrow sprites.
	/// </summary>
	void SafeSetSprite(tk2dSprite sprite, string name)
	{
		if (sprite != null)
			sprite.SetSprite(name);
	} 

	void OnPress()
	{
		// Input is ignored until a character exists, so early presses change neither the sprites
		// nor axis.
		if (!Character.IsCreated)
			return;

		switch(type)
		{
			case ControlButtonType.Control:
				// The newest touch decides the side by comparing its screen x with the screen x of
				// the collider's centre. For example, a touch at 300 with the centre at 320 gives
				// -1, which is left. Mathf.Sign returns 1 for zero, so a touch exactly at the
				// centre counts as right.
				var touch 		= _press.ActiveTouches[_press.ActiveTouches.Count - 1];
				var camera 		= Game.Instance.WorldCamera;
				var centerX 	= camera.WorldToScreenPoint(_collider.bounds.center).x;

				axis = Mathf.Sign (touch.Position.x - centerX);

				if (axis < 0)
					SafeSetSprite(leftButton, "controlButton");
				else
					SafeSetSprite(rightButton, "controlButton");
			break;

			case ControlButtonType.Action:
				// The sprite shown depends on the item read into abilities at the last ResetState,
				// not on what UseItem does next.
				ActiveActionButton();
				Character.Instance.UseItem();
			break;
		}
	}

	void ActiveActionButton()
	{
		// Bomb and BigBomb share one sprite, and any item type not listed shows the empty dot.
		switch (abilities.item)
		{
			case CollectibleItemType.Bomb:
					SafeSetSprite(actionButton, "bombButton");		
				break;
			case CollectibleItemType.BigBomb:
					SafeSetSprite(actionButton, "bombButton");
				break;
			case CollectibleItemType.Pickaxe:
					SafeSetSprite(actionButton, "pickaxeButton");	
				break;
			case CollectibleItemType.Magnet:
					SafeSetSprite(actionButton, "magnetButton");	
				break;
			case CollectibleItemType.Sword:
					SafeSetSprite(actionButton, "swordButton");		
				break;
			case CollectibleItemType.Ankh:
					SafeSetSprite(actionButton, "ankhButton");		
				break;
			default:
					SafeSetSprite(actionButton, "emptyDot");		
				break;
		}
	}

	void InactiveActionButton()
	{
		switch (abilities.item)
		{
			case CollectibleItemType.Bomb:
					SafeSetSprite(actionButton, "inactiveBombButton");		
				break;
			case CollectibleItemType.BigBomb:
					SafeSetSprite(actionButton, "inactiveBombButton");
				break;
			case CollectibleItemType.Pickaxe:
					SafeSetSprite(actionButton, "inactivePickaxeButton");	
				break;
			case CollectibleItemType.Magnet:
					SafeSetSprite(actionButton, "inactiveMagnetButton");	
			break;
			case CollectibleItemType.Sword:
					SafeSetSprite(actionButton, "inactiveSwordButton");		
				break;
			case CollectibleItemType.Ankh:
					SafeSetSprite(actionButton, "inactiveAnkhButton");		
				break;
			default:
					SafeSetSprite(actionButton, "emptyDot");		
				break;
		}
	}

	void OnRelease()
	{
		if (!Character.IsCreated)
			return;
		switch(type)
		{
			case ControlButtonType.Control:
				if (axis < 0)
					SafeSetSprite(leftButton, "inactiveControlButton");
				else
					SafeSetSprite(rightButton, "inactiveControlButton");
				
				// Clearing axis stops FixedUpdate from moving the character again after the Stop
				// call.
				axis = 0;
				Character.Instance.Stop();
			break;

			case ControlButtonType.Action:
				InactiveActionButton();
			break;
		}
	}

	void FixedUpdate()
	{
		// Movement is applied on every physics step rather than once per press, so holding the
		// button keeps the character moving.
		if (axis != 0 && Character.IsCreated)
			Character.Instance.MoveDirection(axis);

	}

	/// <summary>
	/// Clears the direction, shows both arrows as inactive and re-reads the abilities of whichever
	/// character Player reports now, so the action sprite matches that character's item.
	/// </summary>
	public void ResetState()
	{
		axis = 0;
		SafeSetSprite(leftButton, "inactiveControlButton");
		SafeSetSprite(rightButton, "inactiveControlButton");
		abilities.SetupFor(Player.CurrentCharacter);
		InactiveActionButton();
	}
}
