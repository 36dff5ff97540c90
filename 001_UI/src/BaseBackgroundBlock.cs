/*
 * Spawns a background tile from a prefab under a parent and places it on a grid in tenth-width
 * units. It then gives the tile a random color and texture and a fixed skin. Each of the three
 * properties rebuilds the sprite name when set, so the three assignments in Create rebuild it
 * three times and only the last name stays.
 */
using UnityEngine;

public class BaseBackgroundBlock : MonoBehaviour 
{
	public tk2dSprite bottom;

	private int _color;
	public int color
	{
		get 
		{
			return this._color;
		}
		set
		{
			this._color = value;
			this.UpdateSprites();
		}
	}

	private int _skin;
	public int skin
	{
		get 
		{
			return this._skin;
		}
		set
		{
			this._skin = value;
			this.UpdateSprites();
		}
	}

	private int _texture;
	public BlockTexture texture
	{
		get 
		{
			return (BlockTexture)this._texture;
		}
		set
		{
			this._texture = (int)value;
			this.UpdateSprites();
		}
	}

	private void UpdateSprites()
	{
		// Each index wraps before formatting: texture 1, skin 6 and color 3 give "darkBlock163",
		// and a color of 5 would wrap to 1.
		this.bottom.SetSprite(string.Format("darkBlock{0}{1}{2}", this._texture % 3, this._skin % 7, this._color % 4));
	}

	public static BaseBackgroundBlock Create(int columnIndex, int rowIndex, Transform parent, float scaleFactor)
	{
		var prefab = Resources.Load<BaseBackgroundBlock>("Prefabs/UI/UIBackgroundBlock");	
		var block = Object.Instantiate(prefab, parent);
		float unitSize = (Units.ReferencePixelWidht / 10);

		block.transform.localPosition = new Vector3(unitSize * (0.5f + columnIndex), unitSize * (5.8f + rowIndex), 0.5f);
		block.transform.localScale = Vector3.one * scaleFactor;

		block.color = Utils.Random.Next(0, 4);
		block.skin = 6;
		block.texture = (BlockTexture)Utils.Random.Next(0, 2);

		return block;
	}
}
