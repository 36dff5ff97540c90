// Stand-ins for the 2D Toolkit plug-in (tk2d). Nothing is drawn: a sprite keeps the sprite name, colour
// and scale it is given, a tile map keeps its tiles, its sprite collection gives each sprite name one
// stable id, the animator keeps the clip it plays and the colour changer keeps its colour.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteDefinition
{
    public string name;
}

public class tk2dBaseSprite : MonoBehaviour
{
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;
    public string spriteName;

    public tk2dSpriteDefinition CurrentSprite
    {
        get { return new tk2dSpriteDefinition { name = spriteName }; }
    }

    public void SetSprite(string name)
    {
        spriteName = name;
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    /// <summary>The name of the clip last played.</summary>
    public string playing;

    public void Play(string name)
    {
        playing = name;
    }
}

public class tk2dColorChanger : MonoBehaviour
{
    public Color Color = Color.white;
}

public class tk2dSpriteCollectionData
{
    readonly Dictionary<string, int> ids = new Dictionary<string, int>();

    public int GetSpriteIdByName(string name)
    {
        if (!ids.TryGetValue(name, out var id))
            ids[name] = id = ids.Count;
        return id;
    }
}

public class tk2dTileMap : MonoBehaviour
{
    readonly Dictionary<(int, int, int), int> tiles = new Dictionary<(int, int, int), int>();

    public int width;
    public int height;
    public GameObject renderData;

    public tk2dSpriteCollectionData SpriteCollectionInst { get; } = new tk2dSpriteCollectionData();

    /// <summary>How many times the map was built.</summary>
    public int builds { get; private set; }

    public void SetTile(int x, int y, int layer, int tile)
    {
        tiles[(x, y, layer)] = tile;
    }

    /// <summary>The sprite id at a cell, or -1 where none is set.</summary>
    public int GetTile(int x, int y, int layer)
    {
        return tiles.TryGetValue((x, y, layer), out var tile) ? tile : -1;
    }

    public void Build()
    {
        builds++;
    }
}
