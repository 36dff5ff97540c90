/*
 * Places a wall block from a prefab at a grid cell and chooses its top and bottom sprites from
 * color, skin and texture. Every property setter rebuilds both sprites, so the three assignments
 * in Create redraw three times, and only the last redraw uses all the final values. Negative
 * colors mark special blocks that use fixed sprites.
 */
using UnityEngine;

public class WallBlock : MonoBehaviour
{
    public tk2dSprite top;
    public tk2dSprite bottom;

    int _color;
    int _skin;
    int _texture;

    public int color
    {
        get { return _color; }
        set
        {
            _color = value;
            UpdateSprites();
        }
    }

    public int skin
    {
        get { return _skin; }
        set
        {
            _skin = value;
            UpdateSprites();
        }
    }

    public BlockTexture texture
    {
        get { return (BlockTexture) _texture; }
        set
        {
            _texture = (int)value;
            UpdateSprites();
        }
    }

    void UpdateSprites()
    {
        if( _color < 0 )
        {
            top.SetSprite( "specialBlockTop" );
        }
        else
        {
            // Texture wraps modulo 3 and skin modulo 7, so texture 4 with skin 8 gives
            // "blockTop11".
            top.SetSprite( "blockTop" + (_texture % 3) + (_skin % 7) );
        }

        switch( _color )
        {
            case -1: bottom.SetSprite( "spikedBlock" ); break;
            case -2: bottom.SetSprite( "slimedBlock" ); break;
            case -3: bottom.SetSprite( "wetBlock" ); break;
            case -4: bottom.SetSprite( "warmBlock" ); break;
            case -5: bottom.SetSprite( "cannonBlock" ); break;
            case -6: bottom.SetSprite( "springBlock" ); break;
            case -7: bottom.SetSprite( "iceBlock" ); break;
            // Color also wraps modulo 4, so texture 1, skin 2 and color 5 give "block121".
            default: bottom.SetSprite (string.Format ("block{0}{1}{2}", _texture%3, _skin%7, _color%4)); break;
        }
    }

    public static WallBlock Create( int columnIndex, int rowIndex, Transform parent, int color, int skin, BlockTexture texture, int blockSize )
    {
        WallBlock res = Resources.Load<WallBlock>( "Prefabs/wallBlockPrefab" );

        WallBlock block = Instantiate( res, parent );
        // Centres the block in its cell, so column 2, row 0 at size 58 gives (145, 29). The z of
        // -0.1 places it slightly toward the camera.
        block.transform.localPosition = new Vector3( blockSize * (columnIndex + 0.5f), blockSize * (rowIndex + 0.5f), -0.1f );

        block.color = color;
        block.skin = skin;
        block.texture = texture;

        return block;
    }
}
