/*
 * Game-wide constants: the grid cell size, level and character totals, reference screen size, ad
 * banner height, key cap and key price.
 */
using UnityEngine;
using Hive;

public static class Units
{
    public static readonly int CellSize = 58;
    public static readonly int LevelsTotal = 72;
    public static readonly int CharactersTotal = 25;

    public static readonly int ReferencePixelWidht = 640;
    public static readonly int ReferencePixelHeight = 1136;

    public static readonly int BannerHeight = 90;

    public static readonly int MaxNumberOfKeys = 15; 

    public static readonly int KeyPrice = 10;
}
