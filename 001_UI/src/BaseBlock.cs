/*
 * A UI block made of top, bottom and spike sprites. Setting color, skin or texture redraws both
 * sprites at once. Negative colors pick named special sprites, and other values build a sprite
 * name from texture, skin and color. Create places a block on a ten-across reference grid, scales
 * it and gives it a random color and texture.
 */
using UnityEngine;

public class BaseBlock : MonoBehaviour
{
	public tk2dSprite top;
	public tk2dSprite bottom;
	public tk2dSprite spike;
	public tk2dSprite downSpike;

	private int _color = 0;
	public int color 
	{
		get { return _color; }
		set
		{
			_color = value;
			UpdateSprites();
		}
	}

	private int _skin = 0;
	public int skin
	{ 
		get { return _skin; }
		set 
		{ 
			_skin = value; 
			UpdateSprites();
		}
	}

	private int _texture = 0;
	public BlockTexture texture 
	{
		get { return (BlockTexture)_texture; } 
		set 
		{ 
			_texture = (int)value; 
			UpdateSprites();
		}
	}

	public bool spiked 
	{
		// Uses activeInHierarchy, so this reads false whenever a parent is inactive, even after
		// spiked was set to true.
		get { return spike.gameObject.activeInHierarchy; }
		set { spike.gameObject.SetActive(value); }
	}

	public bool downSpiked 
	{
		get { return downSpike.gameObject.activeInHierarchy; }
		set { downSpike.gameObject.SetActive(value); }
	}

	private void UpdateSprites()
	{
		// Any negative color swaps the top for the special sprite. The bottom switch below names
		// only -1 to -7.
		if (_color < 0) //special block
			top.SetSprite("specialBlockTop");
		else 
			top.SetSprite(string.Format("blockTop{0}{1}", _texture % 3, _skin % 7));

		switch (_color)
		{
		case -1: //spiked block
			bottom.SetSprite("spikedBlock");
			break;
		case -2: //slimed block
			bottom.SetSprite("slimedBlock");
			break;
		case -3: //wet block
			bottom.SetSprite("wetBlock");
			break;
		case -4: //warm block
			bottom.SetSprite("warmBlock");
			break;
		case -5: //cannon block
			bottom.SetSprite("cannonBlock");
			break;
		case -6: //spring block
			bottom.SetSprite("springBlock");
			break;
		case -7: //ice block
			bottom.SetSprite("iceBlock");
			break;
		default: //normal block
			// The parts are wrapped as texture % 3, skin % 7 and color % 4, so color 5 with skin 0
			// and texture 1 draws "block101".
			bottom.SetSprite(string.Format("block{0}{1}{2}", _texture % 3, _skin % 7, _color % 4));
			break;
		}
	}


	/// <summary> Create base block. </summary>
	public static BaseBlock Create(int columnIndex, int rowIndex, Transform parent, float scaleFactor)
	{
		BaseBlock prefab = Resources.Load<BaseBlock>("Prefabs/UI/UIBlock");
		BaseBlock block = Instantiate(prefab, parent);
		// The block size is a tenth of the reference width. A reference width of 1000 gives blocks
		// of 100 units, and cell (2, 0) then sits at (250, 250).
		float referenceBlockSize = Units.ReferencePixelWidht / 10f;
		block.transform.localPosition = new Vector3(referenceBlockSize * (columnIndex + 0.5f), referenceBlockSize * (rowIndex + 2.5f), -0.1f);
		block.transform.localScale = Vector3.one *  scaleFactor;

		// Each of these three assignments redraws the sprites. The final look comes from the
		// random color and texture with skin 0.
		block.color = Utils.Random.Next(0, 4);
		block.skin = 0;
		block.texture = (BlockTexture)Utils.Random.Next(0, 2);
		return block;
	}

}
