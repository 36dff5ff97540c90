/*
 * Holds the tunable parameters of a game field: size, speeds, block layers, spike and space
 * limits, which block kinds appear, skins and pickup chances. The Serializable attribute lets
 * Unity show and save it inside a component. The copy constructor copies every member, so
 * FieldManager can change a per-field copy without changing its template.
 */
using UnityEngine;
using System;
using Hive;

[Serializable]
public class GameFieldSettings
{
    public bool randomOnly = false;
    public int width = 10;
    public int height = 32;

    public float startGameSpeed = 1f;
    public float endGameSpeed = 10f;

    /// <summary>
    /// For chained fields after the first, FieldManager overwrites this with height.
    /// </summary>
    public int blockLayers = 16;
    public float blockSpeed = 100f;
    public int maxSpaceSize = 4;

    public int minSpikesInLine = 0;
    /// <summary>
    /// int.MaxValue puts no cap on spikes per line; FieldManager raises this limit only when it is
    /// below width.
    /// </summary>
    public int maxSpikesInLine = int.MaxValue;
    public int minSpikeSize = 0;
    public int maxSpikeSize = 15;
    public int spikesVerticalDistance = 1;
    public bool disableDownSpikes = false;

    public int corePeriod = 1;

    public GameSpeedType gameSpeedType;

    public int coinsVerticalDistance = 1;

    public GameFieldForm form;
    public GameFieldType type;

    public bool hasSpikedBlocks = true;
    public bool hasSlimedBlocks = true;
    public bool hasHotBlocks = true;
    public bool hasCannonBlocks = true;
    public bool hasVerticalCannonBlocks = true;
    public bool hasSpringBlocks = true;
    public bool hasIceBlocks = true;

    public int backgroundSkinID = 0;
    public int foregroundSkinID = 0;

    /// <summary>
    /// The default chances of coins, big coins, bombs and hearts sum to 100 (50 + 10 + 30 + 10).
    /// </summary>
    public int chanceOfCoins = 50;
    public int chanceOfBigCoins = 10;
    public int chanceOfBombs = 30;
    public int chanceOfHearts = 10;

    /// <summary>
    /// Reading from a null settings throws on the first member access; FieldManager builds one copy
    /// per spawned field so its spike adjustment stays local to that field.
    /// </summary>
    public GameFieldSettings(GameFieldSettings settings)
    {
        this.width = settings.width;
        this.height = settings.height;
        this.startGameSpeed = settings.startGameSpeed;
        this.endGameSpeed = settings.endGameSpeed;
        this.blockLayers = settings.blockLayers;
        this.blockSpeed = settings.blockSpeed;
        this.randomOnly = settings.randomOnly;
        this.maxSpaceSize = settings.maxSpaceSize;
        this.minSpikesInLine = settings.minSpikesInLine;
        this.maxSpikesInLine = settings.maxSpikesInLine;
        this.minSpikeSize = settings.minSpikeSize;
        this.maxSpikeSize = settings.maxSpikeSize;
        this.spikesVerticalDistance = settings.spikesVerticalDistance;
        this.disableDownSpikes = settings.disableDownSpikes;
        this.corePeriod = settings.corePeriod;
        this.gameSpeedType = settings.gameSpeedType;
        this.coinsVerticalDistance = settings.coinsVerticalDistance;
        this.form = settings.form;
        this.type = settings.type;
        this.hasSpikedBlocks = settings.hasSpikedBlocks;
        this.hasSlimedBlocks = settings.hasSlimedBlocks;
        this.hasHotBlocks = settings.hasHotBlocks;
        this.hasCannonBlocks = settings.hasCannonBlocks;
        this.hasVerticalCannonBlocks = settings.hasVerticalCannonBlocks;
        this.hasSpringBlocks = settings.hasSpringBlocks;
        this.hasIceBlocks = settings.hasIceBlocks;
        this.backgroundSkinID = settings.backgroundSkinID;
        this.foregroundSkinID = settings.foregroundSkinID;

        this.chanceOfCoins = settings.chanceOfCoins;
        this.chanceOfBigCoins = settings.chanceOfBigCoins;
        this.chanceOfBombs = settings.chanceOfBombs;
        this.chanceOfHearts = settings.chanceOfHearts;
    }
}
