using UnityEngine;

/// <summary>
/// One cell of a field. A block stays where it was made until it turns dynamic; then it moves
/// toward frezePosition (a local height) at gravityMultipler units per second and freezes there.
/// Its type shows the matching trap part, and its bonus is the item hidden inside it.
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class Block : MonoBehaviour
{
    [Header("Parts")]
    public tk2dSprite top;
    public tk2dSprite bottom;
    public Spike spike;
    public Spike downSpike;
    public CollectibleItem item;

    [Header("Traps")]
    public Simple simple;
    public Slime slime;
    public Heat heat;
    public Cannon cannon;
    public VerticalCannon verticalCannon;
    public Spring spring;
    public Ice ice;

    int _color;
    int _skin;
    BlockTexture _texture;
    bool _dynamic;
    bool _frozen = true;
    BonusType _bonus = BonusType.Empty;

    BlockType _type;
    public bool isChecked { get; set; }
    public int columnIndex { get; private set; }
    /// <summary>
    /// The row the block was made in, counted from the bottom of the field.
    /// </summary>
    public int rowIndex { get; private set; }
    public bool exploded { get; private set; }
    public bool explodable { get; set; } = true;
    public float gravityMultipler { get; set; }
    public float frezePosition { get; set; }

    public int color
    {
        get { return _color; }
        set
        {
            _color = value;
            UpdateSprites();
        }
    }

    public BlockType type
    {
        get { return _type; }
        set
        {
            _type = value;
            simple.gameObject.SetActive(value == BlockType.Simple);
            spike.gameObject.SetActive(value == BlockType.Spiked);
            slime.gameObject.SetActive(value == BlockType.Slimed);
            heat.gameObject.SetActive(value == BlockType.Hot);
            cannon.gameObject.SetActive(value == BlockType.Cannon);
            verticalCannon.gameObject.SetActive(value == BlockType.VerticalCannon);
            spring.gameObject.SetActive(value == BlockType.Spring);
            ice.gameObject.SetActive(value == BlockType.Ice);
            UpdateSprites();
        }
    }

    /// <summary>
    /// A usable item turns into the item of the current character, or a coin when it has none.
    /// </summary>
    public BonusType bonus
    {
        get { return _bonus; }
        set
        {
            _bonus = value;
            switch (value)
            {
                case BonusType.Coin: item.type = CollectibleItemType.Coin; break;
                case BonusType.BigCoin: item.type = CollectibleItemType.BigCoin; break;
                case BonusType.Heart: item.type = CollectibleItemType.Heart; break;
                case BonusType.Star: item.type = CollectibleItemType.Star; break;
                case BonusType.Key: item.type = CollectibleItemType.Key; break;
                case BonusType.UsableItem:
                    var abilities = new CharacterAbilities();
                    abilities.SetupFor(Player.CurrentCharacter);
                    item.type = abilities.item != CollectibleItemType.Empty ? abilities.item : CollectibleItemType.Coin;
                    break;
                default: item.type = CollectibleItemType.Empty; break;
            }
        }
    }

    /// <summary>
    /// Setting it releases the block; it moves until it reaches its freeze position.
    /// </summary>
    public bool dynamic
    {
        set
        {
            _dynamic = value;
            _frozen = !value;
            downSpike.freezed = _frozen;
        }
    }

    /// <summary>
    /// Only a block on its way can throw the character.
    /// </summary>
    public bool canThrowCharacterUp
    {
        get { return _dynamic && !_frozen; }
    }

    void Awake()
    {
        gameObject.layer = PhysicalLayers.Platform;
        GetComponent<BoxCollider2D>().size = Vector2.one * Units.CellSize;
        downSpike.type = SpikeType.Down;
        downSpike.parentBlock = this;
        downSpike.freezed = _frozen;
        spike.type = SpikeType.Top;
        heat.blockSprite = bottom;
        heat.blockTopSprite = top;
        item.type = CollectibleItemType.Empty;
        type = BlockType.Simple;
    }

    public static Block Create(GameField field, int skin, BlockTexture texture)
    {
        var block = Instantiate(Resources.Load<Block>("Prefabs/blockPrefab"), field.transform);
        block._skin = skin;
        block._texture = texture;
        block.UpdateSprites();
        return block;
    }

    public void SetInitialValues(float y, float initialY, int column, int row)
    {
        frezePosition = initialY;
        columnIndex = column;
        rowIndex = Mathf.FloorToInt(y / Units.CellSize);
    }

    /// <summary>
    /// Freezing stops the block where it is; a frozen block's down spike crushes instead of
    /// piercing.
    /// </summary>
    public void Freze(bool value)
    {
        _frozen = value;
        _dynamic = false;
        downSpike.freezed = value;
    }

    void Update()
    {
        if (!_dynamic || _frozen)
            return;

        var position = transform.localPosition;
        position.y = Mathf.MoveTowards(position.y, frezePosition, Mathf.Abs(gravityMultipler) * Time.deltaTime);
        transform.localPosition = position;
        if (position.y == frezePosition)
        {
            Freze(true);
        }
    }

    /// <summary>
    /// Breaks the block; its item drops out onto the field. Returns whether it broke.
    /// </summary>
    public bool Explode()
    {
        if (!explodable || exploded)
            return false;

        exploded = true;
        Achievements.BlocksCrusher.Value++;
        if (type == BlockType.Ice)
        {
            Achievements.IceCrusher.Value++;
        }
        if (item.type != CollectibleItemType.Empty)
        {
            item.Deattach(transform.parent);
        }
        Destroy(gameObject);
        return true;
    }

    /// <summary>
    /// Special blocks show their trap; simple ones are built from texture, skin and colour, each
    /// wrapped by modulo as in BaseBlock.
    /// </summary>
    void UpdateSprites()
    {
        top.SetSprite(_type == BlockType.Simple ? string.Format("blockTop{0}{1}", (int)_texture % 3, _skin % 7) : "specialBlockTop");
        switch (_type)
        {
            case BlockType.Spiked: bottom.SetSprite("spikedBlock"); break;
            case BlockType.Slimed: bottom.SetSprite("slimedBlock"); break;
            case BlockType.Hot: bottom.SetSprite("warmBlock"); break;
            case BlockType.Cannon:
            case BlockType.VerticalCannon: bottom.SetSprite("cannonBlock"); break;
            case BlockType.Spring: bottom.SetSprite("springBlock"); break;
            case BlockType.Ice: bottom.SetSprite("iceBlock"); break;
            default: bottom.SetSprite(string.Format("block{0}{1}{2}", (int)_texture % 3, _skin % 7, _color % 4)); break;
        }
    }
}
