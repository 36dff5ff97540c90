/*
 * Fills a tk2d tile map with block tiles around a game field, either as a backdrop layer or as a
 * foreground frame of walls, floor and top. Create places and scales the map, copies size and
 * skins from the field's settings, and chooses which parts to draw from the field and FieldManager
 * state. It then calls Build once, which writes every tile and rebuilds the map. Tile sprites are
 * looked up by a name made of a random texture, the layer's skin and a random color.
 */
using UnityEngine;

public class BackgroundTileMap : MonoBehaviour
{
	#region Prefabs

	[Header("Prefabs")]

	public tk2dTileMap map;

	#endregion

	#region Settings

	[Header("Settings")]

	public int width;
	public int height;

	public int backgroundSkinID = 0;
	public int foregroundSkinID = 0;

	public bool hasTop = false;
	public bool hasFloor = false;
	public bool hasWalls = false;
	public bool hasBack = false;

	#endregion

	int GetRandomBlockTexture()
	{
		return Utils.Random.Next(0, 2);
	}

	void CreateBackgroundBlock(int columnIndex, int rowIndex)
	{
		// Background tiles use the "darkBlock" sprite family and foreground tiles use "block";
		// both go on layer 0.
		var spriteId = map.SpriteCollectionInst.GetSpriteIdByName(string.Format("darkBlock{0}{1}{2}",
			GetRandomBlockTexture(), backgroundSkinID, Utils.Random.Next(0,4)));
		
		map.SetTile(columnIndex, rowIndex, 0, spriteId);    
	}
	
	void CreateForegroungBlock(int columnIndex, int rowIndex)
	{
		var spriteId = map.SpriteCollectionInst.GetSpriteIdByName(string.Format("block{0}{1}{2}",
			GetRandomBlockTexture(), foregroundSkinID, Utils.Random.Next(0,4)));
		
		map.SetTile(columnIndex, rowIndex, 0, spriteId);    
	}


	/// <summary>
	/// The map is three field sizes wide and high, so the field sits in the middle third with a
	/// margin on each side. Take width 4, height 5 and pushFloor 0. The map is 12 by 15. Columns 4
	/// to 7 form the centre band: rows 0 to 4 are floor, rows 10 to 14 are top and rows 5 to 9 are
	/// back. Outer columns become wall tiles in the middle rows, and they follow the same floor and
	/// top rules above and below.
	/// </summary>
	public void Build(int pushFloor = 0)
	{
		map.width = width * 3;
		map.height = height * 3;

		for (int r = 0; r < height * 3; r++)
		{
			for (int c = 0; c < width * 3; c++)
			{
				if (c >= width && c < width * 2)
				{
					if (r < height - pushFloor)
					{
						if (hasFloor)
							CreateForegroungBlock(c, r);
					}
					else if (r >= height * 2)
					{
						if (hasTop)
							CreateForegroungBlock(c, r);
					}
					else if (hasBack)
					{
						CreateBackgroundBlock(c, r);
					}
				}
				else if (hasWalls)
				{
					if (r < height - pushFloor)
					{
						if (hasFloor)
							CreateForegroungBlock(c, r);
					}
					else if (r >= height * 2)
					{
						if (hasTop)
							CreateForegroungBlock(c, r);
					}
					else
					{
						CreateForegroungBlock(c, r);
					}
				}

			}
		}

		map.Build();
	}

	public static void Create(GameField field, bool background)
	{
		var position = new Vector3();
		// The offsets are measured in cells, so the map's middle third lines up with the field's
		// cells.
		position.x = (0.5f - field.settings.width) * Units.CellSize;
		position.y = (0.38f - field.settings.height) * Units.CellSize;

		// The background layer is raised slightly and given z = 2. The foreground layer gets z =
		// -2.
		if (background)
		{
			position.y += 0.29f * Units.CellSize;
			position.z = 2f;
		}
		else
		{
			position.z = -2f;
		}

		var prefab = Resources.Load<BackgroundTileMap>("Prefabs/backgroundPrefab");
		var blocks = Instantiate(prefab, field.transform);
		blocks.transform.localPosition = position;

		// The render data is scaled by CellSize / 140, so a 140-unit tile spans one cell.
		blocks.map.renderData.transform.localScale = Vector3.one * Units.CellSize / 140f;

		blocks.width = field.settings.width;
		blocks.height = field.settings.height;
		blocks.backgroundSkinID = field.settings.backgroundSkinID;
		blocks.foregroundSkinID = field.settings.foregroundSkinID;

		int pushFloor = 0;
		// pushFloor lowers the floor limit to height - width. When width is at least height, no
		// floor rows are drawn in this case.
		if(FieldManager.Instance.oneField && field.settings.form != GameFieldForm.Flat){
			pushFloor = field.settings.width;
		}
		
		if (background)
		{
			blocks.hasTop = false;
			blocks.hasFloor = false;
			blocks.hasWalls = false;
			blocks.hasBack = true;
		}
		else
		{
			// Any foreground layer always gets walls. In the single-field case it also gets floor
			// and top. A bounded Normal field gets only a top, and other bounded fields get only a
			// floor.
			if(FieldManager.Instance.oneField)
			{
				blocks.hasTop = true;
				blocks.hasFloor = true;
			}
			else if (field.hasBound)
			{
				if (field.settings.type == GameFieldType.Normal)
				{
					blocks.hasTop = true;
					blocks.hasFloor = false;
				}
				else
				{
					blocks.hasTop = false;
					blocks.hasFloor = true;
				}
			}
			else
			{
				blocks.hasTop = false;
				blocks.hasFloor = false;
			}

			blocks.hasWalls = true;
			blocks.hasBack = false;
		}

		blocks.Build(pushFloor);
	}
}
