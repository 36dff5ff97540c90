/*
 * Shows the name, hearts, item count, ability and starting item icon of whichever character type
 * is assigned. It reads these from a CharacterAbilities instance that is refreshed on every
 * assignment.
 */
using UnityEngine;

public class CharacterTypeBar: MonoBehaviour
{
	public TextLabel characterName;
	public TextLabel numberOfHearts;
	public TextLabel numberOfItems;
	public TextLabel abilityName;
	public tk2dSprite itemIcon;

	CharacterType _characterType;
	CharacterAbilities abilities = new CharacterAbilities();

	public CharacterType characterType
	{
		get
		{
			return _characterType;
		}
		set
		{
			_characterType = value;
			abilities.SetupFor(_characterType);
			numberOfHearts.Text = string.Format("{0}", abilities.numberOfHearts);
			numberOfItems.Text = string.Format("{0}", abilities.numberOfItems);
			abilityName.Text = abilities.abilityName;
			characterName.Text = abilities.characterName;
			// The icon is hidden for Empty. Item types not listed in the switch leave the previous
			// sprite in place while the icon is shown.
			itemIcon.gameObject.SetActive (abilities.item != CollectibleItemType.Empty);
			switch (abilities.item) {
				case CollectibleItemType.Bomb:
					itemIcon.SetSprite ("bombIcon");
					break;
				case CollectibleItemType.BigBomb:
					itemIcon.SetSprite ("bigBombIcon");
					break;
				case CollectibleItemType.Pickaxe:
					itemIcon.SetSprite ("pickaxeIcon");
					break;
				case CollectibleItemType.Magnet:
					itemIcon.SetSprite ("magnetIcon");
					break;
				case CollectibleItemType.Sword:
					itemIcon.SetSprite ("swordIcon");
					break;
				case CollectibleItemType.Ankh:
					itemIcon.SetSprite ("ankhIcon");
					break;
			}
		}
	}

}
