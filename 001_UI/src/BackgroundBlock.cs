/*
 * Shows one dark background block whose sprite name comes from texture, skin and color. Create
 * loads the prefab once and caches it, then stores skin and texture; the sprite changes only when
 * color is assigned.
 */
using UnityEngine;

public class BackgroundBlock : MonoBehaviour
{
	private tk2dSprite _sprite;
	private int _color;
	private int skinID;
	private BlockTexture texture;

	void Awake()
	{
		_sprite = GetComponent<tk2dSprite>();
	}

	public int color{
		get{ 
			return _color;
		}
		set{
			_color = value;
			// Each part is wrapped into a fixed range, so texture 4, skin 9 and color 6 give
			// "darkBlock122". Awake must already have run, or _sprite is null here.
			_sprite.SetSprite(string.Format("darkBlock{0}{1}{2}", (int)texture % 3, skinID % 7, _color % 4));
		}
	}

	static BackgroundBlock _prebab = null;
	public static BackgroundBlock Create(Transform parent = null, int skin = 0, BlockTexture texture = BlockTexture.Temple)
	{
		if (_prebab == null)
			_prebab = Resources.Load<BackgroundBlock>("Prefabs/backgroundBlockPrefab");

		BackgroundBlock block = Instantiate(_prebab);
		block.transform.parent = parent;

		block.skinID = skin;
		block.texture = texture;

		return block.GetComponent<BackgroundBlock>();
	}
}
