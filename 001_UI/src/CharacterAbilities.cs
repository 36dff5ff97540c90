/// <summary>
/// What a character can do: the item it uses, how many hearts and items it starts with, and the
/// traps it resists. Characters whose names say nothing about an ability get the plain defaults.
/// </summary>
public class CharacterAbilities
{
    public CollectibleItemType item;
    public int numberOfHearts;
    public int numberOfItems;
    public string abilityName;
    public string characterName;
    /// <summary>
    /// Above zero, pierce damage from spikes is ignored.
    /// </summary>
    public int armored;
    /// <summary>
    /// Above zero, a hot block burns only after half a second.
    /// </summary>
    public int fireFighter;
    /// <summary>
    /// Above zero, springs do not throw the character.
    /// </summary>
    public int lightFoot;

    public void SetupFor(CharacterType type)
    {
        item = CollectibleItemType.Empty;
        numberOfHearts = 3;
        numberOfItems = 0;
        abilityName = "NONE";
        characterName = type.ToString().ToUpper();
        armored = 0;
        fireFighter = 0;
        lightFoot = 0;

        switch (type)
        {
            case CharacterType.Hero:
            case CharacterType.Soldier:
            case CharacterType.Rambo:
                SetItem(CollectibleItemType.Bomb, 3, "BOMB");
                break;
            case CharacterType.Bomberman:
                SetItem(CollectibleItemType.BigBomb, 3, "BIG BOMB");
                break;
            case CharacterType.Miner:
            case CharacterType.Dwarf:
                SetItem(CollectibleItemType.Pickaxe, 3, "PICKAXE");
                break;
            case CharacterType.Scientist:
            case CharacterType.Banker:
                SetItem(CollectibleItemType.Magnet, 3, "MAGNET");
                break;
            case CharacterType.Crusader:
            case CharacterType.Pirate:
                SetItem(CollectibleItemType.Sword, 3, "SWORD");
                break;
            case CharacterType.Pharaon:
            case CharacterType.Mummy:
                SetItem(CollectibleItemType.Ankh, 1, "ANKH");
                break;
            case CharacterType.Spartan:
                armored = 1;
                abilityName = "ARMOR";
                break;
            case CharacterType.FireFighter:
                fireFighter = 1;
                abilityName = "FIRE RESISTANCE";
                break;
            case CharacterType.Cat:
                lightFoot = 1;
                abilityName = "LIGHT FOOT";
                break;
            case CharacterType.Cthulhu:
                numberOfHearts = 5;
                abilityName = "FIVE HEARTS";
                break;
        }
    }

    void SetItem(CollectibleItemType item, int numberOfItems, string abilityName)
    {
        this.item = item;
        this.numberOfItems = numberOfItems;
        this.abilityName = abilityName;
    }
}
