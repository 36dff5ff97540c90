/*
 * Builds one playing field of falling blocks from GameFieldSettings and then releases the blocks
 * row by row. Init sizes the cameras and adds side walls, generates the block grid and places
 * bonuses. When FieldManager reports a single field it also adds stars, a key, a floor and a
 * victory door; then it bends the grid into a ladder, spawns the character and can start
 * activation. Blocks live in _fieldGrid, and in _aditionalFieldGrid under ladder slopes.
 * GenerateBlocks must run before any method that reads them, and it sets readyForActivate, which
 * the activation coroutine waits on. Activation groups blocks into Figures, sets them dynamic one
 * by one, raises the speed per row and fires fieldActivated at the end; Inverted fields then keep
 * refilling empty cells.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using System.Collections;


public class GameField : MonoBehaviour
{
    [Header("Settings")]
    public GameFieldSettings settings;
	public CharacterSettings characterSettings;
    /// <summary>
    /// Handed to the victory door as its doorPassed event in Init.
    /// </summary>
    public UnityEvent fieldPassed;
    /// <summary>
    /// Invoked once ActivateCoroutine has gone through every figure row; Init adds the victory
    /// door's OpenDoor to it.
    /// </summary>
    public UnityEvent fieldActivated;
    public bool createImmediately;
    /// <summary>
    /// Main block grid indexed [column, row], sized width by blockLayers in GenerateBlocks.
    /// </summary>
    protected Block[,] _fieldGrid;
    /// <summary>
    /// Blocks filling the slope under a ladder-shaped field, indexed [column, row] with width - 1
    /// rows; allocated only when GenerateBlocks builds them.
    /// </summary>
    protected Block[,] _aditionalFieldGrid;
    /// <summary>
    /// Per column, the last row used for a refill block; CreateAditionalBlocks decrements it before
    /// each spawn, so refills go to rows -1, -2 and so on.
    /// </summary>
    protected int[] _destroyedBlocks;
    /// <summary>
    /// Set at the end of GenerateBlocks; ActivateCoroutine waits for it so activation cannot start
    /// before the grid is filled.
    /// </summary>
    protected bool readyForActivate;
    /// <summary>
    /// Figures released per second during activation: each wait lasts 1 / currentGameSpeed seconds.
    /// Init starts it at settings.startGameSpeed.
    /// </summary>
    public float currentGameSpeed;
    /// <summary>
    /// Count of figure rows processed under LinearProgression, used as the interpolation step.
    /// </summary>
    private int step;

    [Header("Aditional settings")]
    public bool activaveOnStart = true;
    /// <summary>
    /// When set, a Normal field gets a row of spikes at row height and any other field a floor at
    /// row 0.
    /// </summary>
    public bool hasBound = true;
    public bool hasCharacter = true;

    private CharacterAbilities abilities = new CharacterAbilities();
    private List<BlockType> specialBlockTypes = new List<BlockType>();
    private List<BonusType> bonuses = new List<BonusType>();
    /// <summary>
    /// Checked in both GenerateBlocks and ActivateCoroutine, which must agree before
    /// _aditionalFieldGrid is read.
    /// </summary>
    protected bool hasBlocksUnderLadder = true;

    public Block[,] fieldGrid
    {
        get { return _fieldGrid; }
    }

    /// <summary>
    /// Lists each special type enabled in settings; an empty list makes every generated block
    /// Simple.
    /// </summary>
    private void InitSpecialBlockTypesList()
    {
        if (settings.hasSpikedBlocks)
        {
            specialBlockTypes.Add(BlockType.Spiked);
        }
        if (settings.hasSlimedBlocks)
        {
            specialBlockTypes.Add(BlockType.Slimed);
        }
        if (settings.hasHotBlocks)
        {
            specialBlockTypes.Add(BlockType.Hot);
        }
        if (settings.hasCannonBlocks)
        {
            specialBlockTypes.Add(BlockType.Cannon);
        }
        if (settings.hasVerticalCannonBlocks)
        {
            specialBlockTypes.Add(BlockType.VerticalCannon);
        }
        if (settings.hasSpringBlocks)
        {
            specialBlockTypes.Add(BlockType.Spring);
        }
        if (settings.hasIceBlocks)
        {
            specialBlockTypes.Add(BlockType.Ice);
        }
    }

    /// <summary>
    /// Builds a weighted pool: each chance value adds that many entries, so with chanceOfCoins 3,
    /// chanceOfHearts 1 and the others 0, a draw yields a coin three times in four.
    /// </summary>
    private void InitBonusList()
    {
        for (int i = 0; i < settings.chanceOfCoins; i++)
        {
            bonuses.Add(BonusType.Coin);
        }
        for (int i = 0; i < settings.chanceOfBigCoins; i++)
        {
            bonuses.Add(BonusType.BigCoin);
        }
        for (int i = 0; i < settings.chanceOfBombs; i++)
        {
            bonuses.Add(BonusType.UsableItem);
        }
        for (int i = 0; i < settings.chanceOfHearts; i++)
        {
            bonuses.Add(BonusType.Heart);
        }
    }

    /// <summary>
    /// Order matters: GenerateBlocks fills _fieldGrid before bonuses, stars and the key are placed
    /// on it, CreateBonuses runs before CreateStars and CreateKey so those skip blocks already
    /// holding a bonus, and FormField shifts the grid only after all of that.
    /// </summary>
    public void Init(Transform fieldManager = null)
    {
        abilities.SetupFor(Player.CurrentCharacter);
        InitSpecialBlockTypesList();
        InitBonusList();
        // Width is clamped to 10..20 cells before scaling, so width 18 gives 18 / 9 * 8 = 16 cells
        // of orthographic size, while width 6 still gives 10 / 9 * 8 ≈ 8.9 cells.
        float _worldCameraSize = Mathf.Clamp(settings.width, 10, 20) / 9f * 8f * Units.CellSize;
        Game.Instance.WorldCamera.orthographicSize = _worldCameraSize;
        Game.Instance.DialogCamera.orthographicSize = _worldCameraSize;

        currentGameSpeed = settings.startGameSpeed;
        CreateWalls();
        GenerateBlocks();
        CreateBonuses();
        if (FieldManager.Instance.oneField)
        {
            CreateStars();
            if (!Player.EndlessKeys)
            {
                CreateKey();
            }
            int floorRowIndex = 0;
            // The door column is drawn between 2 and width - 2, keeping it off the outer columns.
            float doorXPos = Utils.Random.Next(2, settings.width - 2) * Units.CellSize;
            float doorYPos = 0;
            bool isFloor = false;
            if (settings.type == GameFieldType.Normal)
            {
                if (settings.form == GameFieldForm.Flat)
                {
                    // In both Normal cases the door's y is the centre of the floor row: row -1 is
                    // centred at -0.5 cells, and on ladder forms row -width lies one row below the
                    // lowest slope row, 1 - width.
                    floorRowIndex = -1;
                    doorYPos = -0.5f * Units.CellSize;
                }
                else
                {
                    floorRowIndex = -settings.width;
                    doorYPos = (0.5f - settings.width) * Units.CellSize;
                }
                isFloor = true;
            }
            else
            {
                // Non-Normal fields put the floor at row height, past the stack, and the door just
                // beyond the block layers.
                floorRowIndex = settings.height;
                doorYPos = (settings.blockLayers + 0.5f) * Units.CellSize;
                isFloor = false;
            }
            CreateFloor(floorRowIndex, isFloor);
            VictoryDoor victoryDoor = VictoryDoor.Create(transform, settings.backgroundSkinID);
            victoryDoor.transform.position = new Vector3(doorXPos, doorYPos, 0.2f);
            victoryDoor.doorway.doorPassed = fieldPassed;
            fieldActivated.AddListener(victoryDoor.OpenDoor);
        }
        if (hasBound)
        {
            // The bound on a Normal field is a spike row; otherwise it is a floor at row 0, which
            // gets no coins because CreateFloor adds them only on Normal fields.
            if (settings.type == GameFieldType.Normal)
            {
                CreateSpikes();
            }
            else
            {
                CreateFloor(0, true);
            }
        }
        FormField();
        if (hasCharacter)
        {
            CreateCharacter(fieldManager);
        }
        if (activaveOnStart)
        {
            Activate();
        }

    }

    /// <summary>
    /// Returns a list of zero or one block so callers can AddRange it; out-of-range cells, empty
    /// cells, other colours and blocks already marked isChecked all give an empty list.
    /// </summary>
    private List<Block> GetBlockIfPresentAndMatch(int column, int row, int color)
    {
        List<Block> result = new List<Block>();
        if (column < settings.width && row < settings.blockLayers && column >= 0 && row >= 0)
        {
            Block block = _fieldGrid[column, row];
            if (block != null && block.color == color && !block.isChecked)
            {
                result.Add(block);
            }
        }
        return result;
    }

    /// <summary>
    /// Only left and right neighbours are checked, so a figure grows along a single row.
    /// </summary>
    private List<Block> FindMatchedNeighbors(Block block)
    {
        List<Block> result = new List<Block>();
        int column = block.columnIndex;
        int row = 0;
        if (settings.type == GameFieldType.Normal)
        {
            row = block.rowIndex;
        }
        else
        {
            // On non-Normal fields the block's rowIndex is mapped through height - rowIndex - 1
            // before the grid lookup.
            row = settings.height - block.rowIndex - 1;
        }
        int color = block.color;
        result.AddRange(GetBlockIfPresentAndMatch(column - 1, row, color));
        result.AddRange(GetBlockIfPresentAndMatch(column + 1, row, color));
        return result;
    }

    /// <summary>
    /// Places the character horizontally centred, half a cell above the block layers on Normal
    /// fields or 1.5 cells up otherwise.
    /// </summary>
    protected virtual void CreateCharacter(Transform parent)
    {
		Character character = Character.Create (parent);

		Vector3 characterPosition = character.gameObject.transform.localPosition;
		characterPosition.x = settings.width * Units.CellSize / 2;
		characterPosition.y = settings.type == GameFieldType.Normal ? (settings.blockLayers + 0.5f) * Units.CellSize : 1.5f * Units.CellSize;
		character.gameObject.transform.localPosition = characterPosition;

        // The follow camera is always set up with GameFieldType.Normal, whatever the field type.
        character.SetupFollowCamera(GameFieldType.Normal);

        character.settings = characterSettings;
        // FirstStart is cleared even when the tutorial is not shown, so the tutorial can appear
        // only on the first start.
        if (Player.FirstStart)
        {
            if(Player.ControlScheme == ControlScheme.Dragging)
            {
                Tutorial.Instance.Show();
            }
            Player.FirstStart = false;
        }
    }

    private void CreateWalls()
    {
        BoxCollider2D leftWall = new GameObject("leftCollider").AddComponent<BoxCollider2D>();
        leftWall.gameObject.layer = PhysicalLayers.Platform;
        leftWall.transform.SetParent(transform);
        // Each wall is one cell wide just outside the field and 2 * height tall, centred at height
        // / 2, so it spans from -height / 2 to 1.5 * height cells.
        leftWall.transform.localPosition = new Vector3(-0.5f * Units.CellSize, Units.CellSize * settings.height / 2, 0);
        leftWall.size = new Vector2(Units.CellSize, Units.CellSize * settings.height * 2);
        BoxCollider2D rightWall = new GameObject("rightCollider").AddComponent<BoxCollider2D>();
        rightWall.gameObject.layer = PhysicalLayers.Platform;
        rightWall.transform.SetParent(transform);
        rightWall.transform.localPosition = new Vector3((settings.width + 0.5f) * Units.CellSize, Units.CellSize * settings.height / 2, 0);
        rightWall.size = new Vector2(Units.CellSize, Units.CellSize * settings.height * 2);
        BackgroundTileMap.Create(this, false);
        BackgroundTileMap.Create(this, true);
    }

    protected BlockType GetRandomSpecialBlockType()
    {
        // Returns Simple only when no special type is enabled, since the list never holds Simple.
        if (specialBlockTypes.Count > 0)
        {
            return specialBlockTypes[Utils.Random.Next(0, specialBlockTypes.Count)];
        }
        else
        {
            return BlockType.Simple;
        }
    }

    protected BonusType GetRandomBonusType()
    {
        // Empty when every bonus chance is zero.
        if (bonuses.Count > 0)
        {
            return bonuses[Utils.Random.Next(0, bonuses.Count)];
        }
        else
        {
            return BonusType.Empty;
        }
    }

    protected BlockTexture GetRandomBlockTexture()
    {
        return (BlockTexture)(Utils.Random.Next(0, 2));
    }

    /// <summary>
    /// Builds one row as a list of codes, one per column: a positive code is a special BlockType,
    /// zero or below is the negated colour index of a run of simple blocks. Special groups and the
    /// gaps between them are sized first, then joined, then leftover runs are added at one or both
    /// ends, and finally blocks are created from the codes. With underLadder the row goes to
    /// _aditionalFieldGrid, keeping only the cells inside the slope triangle.
    /// </summary>
    private void GenerateLineRow(int rowIndex, bool underLadder = false)
    {
        List<int> specialBlocksSizesList = new List<int>();
        int specialBlocksCount = 0;
        // True for every row except the top one on Normal and row 0 on Inverted, so those rows
        // never get special blocks.
        bool notTopRow = settings.type == GameFieldType.Normal ? (rowIndex + 1) < settings.blockLayers : rowIndex != 0;
        // A row gets special blocks only when it is not the top row, some special type is enabled
        // and rowIndex is a multiple of spikesVerticalDistance.
        if (notTopRow && GetRandomSpecialBlockType() != BlockType.Simple && rowIndex % settings.spikesVerticalDistance == 0)
        {
            // The target count lies between minSpikesInLine and min(maxSpikesInLine, width).
            int targetSize = Utils.Random.Next(settings.minSpikesInLine, Mathf.Min(settings.maxSpikesInLine, settings.width) + 1);
            while (specialBlocksCount < targetSize)
            {
                int specialBlockSize = Utils.Random.Next(settings.minSpikeSize > 0 ? settings.minSpikeSize : 1, settings.maxSpikeSize + 1);
                // Groups are added until the target is reached or the next one would push the
                // total past maxSpikesInLine, so the total may pass the target but never that
                // limit.
                if (specialBlockSize + specialBlocksCount <= settings.maxSpikesInLine)
                {
                    specialBlocksSizesList.Add(specialBlockSize);
                    specialBlocksCount += specialBlockSize;
                }
                else
                {
                    break;
                }
            }
        }
        // Groups need at least one gap cell between them, so G groups need count + G - 1 cells;
        // leading groups are dropped until that fits. E.g. width 10 with groups [4, 4, 3]: 11 + 2
        // = 13 > 10, and dropping the first leaves [4, 3] with 7 + 1 = 8.
        while (specialBlocksCount + specialBlocksSizesList.Count - 1 > settings.width)
        {
            specialBlocksCount -= specialBlocksSizesList[0];
            specialBlocksSizesList.RemoveAt(0);
        }
        List<int> spacesSizesList = new List<int>();
        // Every cell not taken by a special block belongs to a simple-block run.
        int spacesLeftCount = settings.width - specialBlocksCount;
        int availableSpacesCount = specialBlocksSizesList.Count - 1;
        int spacesCreatedCount = 0;
        // One gap is made for each slot between groups before any extra runs.
        while (availableSpacesCount > 0)
        {
            int newSpaceSize = Utils.Random.Next(1, settings.maxSpaceSize);
            spacesSizesList.Add(newSpaceSize);
            spacesCreatedCount += newSpaceSize;
            availableSpacesCount--;
        }
        // More runs are added until the gaps cover at least the free cells.
        while (spacesCreatedCount < spacesLeftCount)
        {
            int newSpaceSize = Utils.Random.Next(1, settings.maxSpaceSize);
            spacesSizesList.Add(newSpaceSize);
            spacesCreatedCount += newSpaceSize;
        }
        // Any overshoot is removed one cell at a time around the list, never shrinking a run below
        // one cell.
        while (spacesCreatedCount > spacesLeftCount)
        {
            for (int i = 0; i < spacesSizesList.Count; i++)
            {
                if (spacesCreatedCount > spacesLeftCount && spacesSizesList[i] > 1)
                {
                    spacesSizesList[i]--;
                    spacesCreatedCount--;
                }
            }
        }
        int spacesIndex = 0;
        int difIndex = 0;
        BlockType specialBlockType = GetRandomSpecialBlockType();
        List<int> colors = new List<int>();
        // Each group gets its own random special type and is followed by the next gap, if one is
        // left; each gap takes the next colour index difIndex, stored negated.
        for (int i = 0; i < specialBlocksSizesList.Count; i++)
        {
            for (int k = 0; k < specialBlocksSizesList[i]; k++)
            {
                colors.Add((int)specialBlockType);
            }
            specialBlockType = GetRandomSpecialBlockType();
            if (spacesIndex < spacesSizesList.Count)
            {
                for (int k = 0; k < spacesSizesList[spacesIndex]; k++)
                {
                    colors.Add(-difIndex);
                }
                difIndex++;
                spacesIndex++;
            }
        }
        // Runs left over go to the row's ends: type 0 sends each cell at random to the front or
        // back, type 1 puts them all in front, type 2 all at the end. A run split by type 0 keeps
        // one colour index at both ends.
        int generationType = Utils.Random.Next(0, 3);
        for (; spacesIndex < spacesSizesList.Count; spacesIndex++)
        {
            for (int i = 0; i < spacesSizesList[spacesIndex]; i++)
            {
                switch (generationType)
                {
                    case 0:
                        if (Utils.Random.Next(0, 2) == 0)
                        {
                            colors.Add(-difIndex);
                        }
                        else
                        {
                            colors.Insert(0, -difIndex);
                        }
                        break;
                    case 1:
                        colors.Insert(0, -difIndex);
                        break;
                    case 2:
                        colors.Add(-difIndex);
                        break;
                }
            }
            difIndex++;
        }
        // Codes map to columns from left to right; e.g. with no special blocks, width 10 and runs
        // [3, 4, 3] under type 2, the codes are 0,0,0,-1,-1,-1,-1,-2,-2,-2, giving simple blocks
        // coloured 0, 1 and 2.
        int columnIndex = 0;

        BlockTexture lastTexture = GetRandomBlockTexture();
        int lastColor = 0;
        foreach (int i in colors)
        {
            // A fresh texture is drawn only when the code differs from the previous cell's, so
            // each run or group shares one texture; the first cell keeps the initial texture when
            // its code is 0.
            if(lastColor != -i)
            {
                lastTexture = GetRandomBlockTexture();
            }
            if (underLadder)
            {
                // Keeps only the cells under the slope: column < width - rowIndex - 1 on
                // LeftLadder, column > rowIndex on RightLadder. With width 10, LeftLadder fills
                // columns 0 to 8 at rowIndex 0 and only column 0 at rowIndex 8.
                if ((settings.form == GameFieldForm.LeftLadder && columnIndex < settings.width - rowIndex - 1) || (settings.form == GameFieldForm.RightLadder && columnIndex > rowIndex))
                {
                    // Places the block below the field: rowIndex 0 maps to row 1 - width, rowIndex
                    // width - 2 to row -1.
                    int diagonalRow = rowIndex - settings.width + 1;
                    Block block = null;
                    if (i > 0)
                    {
                        block = CreateBlock(columnIndex, diagonalRow, 0, (BlockType)i, lastTexture);
                    }
                    else
                    {
                        block = CreateBlock(columnIndex, diagonalRow, -i, BlockType.Simple, lastTexture);
                    }
                    // frezePosition is raised by the column's distance from the low end of the
                    // slope: width - 1 - column cells on RightLadder, column cells on LeftLadder.
                    if (settings.form == GameFieldForm.RightLadder)
                    {
                        block.frezePosition += (settings.width - 1 - columnIndex) * Units.CellSize;
                    }
                    else
                    {
                        block.frezePosition += columnIndex * Units.CellSize;
                    }
                    _aditionalFieldGrid[columnIndex, rowIndex] = block;
                }
            }
            else
            {
                // A special code creates a block of that type with colour 0; any other code
                // creates a Simple block with colour -code.
                if (i > 0)
                {
                    _fieldGrid[columnIndex, rowIndex] = CreateBlock(columnIndex, rowIndex, 0, (BlockType)i, lastTexture);
                }
                else
                {
                    _fieldGrid[columnIndex, rowIndex] = CreateBlock(columnIndex, rowIndex, -i, BlockType.Simple, lastTexture);
                }
            }
            columnIndex++;
            lastColor = -i;
        }
    }

    public int[] destroyedBlocksAt
    {
        get { return _destroyedBlocks; }
    }

    /// <summary>
    /// Endless refill loop, started after activation on non-Normal fields. Once a second it scans
    /// rows from the top layer down, visiting columns in the order Utils.CreateCustomArray gives;
    /// for each empty cell it waits 1 / currentGameSpeed seconds and spawns a dynamic Simple block
    /// with a random colour. The block is created at the column's next refill row but stored in the
    /// empty grid cell.
    /// </summary>
    IEnumerator CreateAditionalBlocks()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            for (int rowIndex = settings.blockLayers - 1; rowIndex >= 0; rowIndex--)
            {
                List<int> row = Utils.CreateCustomArray(settings.width, Utils.ArrayType.Random);
                for (int column = 0; column < settings.width; column++)
                {
                    int columnIndex = row[column];
                    Block block = _fieldGrid[columnIndex, rowIndex];
                    if (block == null)
                    {
                        yield return new WaitForSeconds(1 / currentGameSpeed);
                        // The -= expression yields the new value, so a column's first refill is
                        // created at row -1 and the next at -2.
                        block = CreateBlock(columnIndex, _destroyedBlocks[columnIndex] -= 1, Utils.Random.Next(0, 4), BlockType.Simple, GetRandomBlockTexture());
                        block.dynamic = true;
                        _fieldGrid[columnIndex, rowIndex] = block;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Splits a row into runs of consecutive Simple blocks; a run ends at a non-Simple block or at
    /// a block in the last column, while empty cells are skipped without ending it. Runs of at
    /// least minLength + 2 blocks are kept, with each end block dropped unless it lies on the field
    /// edge: with minLength 3, a run over columns 2..6 becomes 3..5 and one over 0..4 becomes 0..3.
    /// </summary>
    private List<List<Block>> FindFreeRows(int rowIndex, int minLength)
    {
        List<List<Block>> freeSpaces = new List<List<Block>>();
        List<Block> freeSpace = new List<Block>();
        for (int columnIndex = 0; columnIndex < settings.width; columnIndex++)
        {
            Block block = _fieldGrid[columnIndex, rowIndex];
            if (block != null)
            {
                if (block.type == BlockType.Simple)
                {
                    freeSpace.Add(block);
                }
                if (columnIndex + 1 == settings.width || block.type != BlockType.Simple)
                {
                    if (freeSpace.Count >= minLength + 2)
                    {
                        if (freeSpace[0].columnIndex > 0)
                        {
                            freeSpace.RemoveAt(0);
                        }
                        if (freeSpace[freeSpace.Count - 1].columnIndex < settings.width - 1)
                        {
                            freeSpace.RemoveAt(freeSpace.Count - 1);
                        }
                        freeSpaces.Add(freeSpace);
                    }
                    // A new list is started, so the one just stored keeps its blocks.
                    freeSpace = new List<Block>();
                }
            }
        }
        return freeSpaces;
    }

    protected virtual void GenerateBlocks()
    {
        _fieldGrid = new Block[settings.width, settings.blockLayers];
        _destroyedBlocks = new int[settings.width];
        // Rows are generated from the top layer down.
        for (int rowIndex = settings.blockLayers - 1; rowIndex >= 0; rowIndex--)
        {
            GenerateLineRow(rowIndex);
        }
        // Slope blocks exist only on Normal, non-Flat, single-field setups with
        // hasBlocksUnderLadder; ActivateCoroutine checks the same conditions before reading
        // _aditionalFieldGrid.
        if (settings.type == GameFieldType.Normal && settings.form != GameFieldForm.Flat && FieldManager.Instance.oneField && hasBlocksUnderLadder)
        {
            // One slope row per step of the ladder: width - 1 rows, filled from rowIndex 0 upward.
            _aditionalFieldGrid = new Block[settings.width, settings.width - 1];
            for (int rowIndex = 0; rowIndex < settings.width - 1; rowIndex++)
            {
                GenerateLineRow(rowIndex, true);
            }
        }
        readyForActivate = true;
    }

    /// <summary>
    /// Builds the top bound of a Normal field: one frozen, non-explodable Simple block per column
    /// at row height, with its top part hidden.
    /// </summary>
    private void CreateSpikes()
    {
        for (int columnIndex = 0; columnIndex < settings.width; columnIndex++)
        {
            Block block = CreateBlock(columnIndex, settings.height, Utils.Random.Next(0, 4), BlockType.Simple, GetRandomBlockTexture());
            block.Freze(false);
            block.explodable = false;
            block.downSpike.hiden = settings.disableDownSpikes;
            block.top.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Lays a floor of non-explodable blocks at the given row; with isFloor on a Normal field at
    /// the newest unlocked level, each floor block also carries a coin counted as a spawned item.
    /// </summary>
    private void CreateFloor(int index = 0, bool isFloor = false)
    {
        if (isFloor)
        {
            for (int columnIndex = 0; columnIndex < settings.width; columnIndex++)
            {
                Block block = CreateFloorBlock(columnIndex, index);
                if (Player.CurrentLevel == Player.LevelsUnlocked && settings.type == GameFieldType.Normal)
                {
                    block.bonus = BonusType.Coin;
                    GameSessionState.Instance.AddSpawnedItems();
                }
            }
        }
        else
        {
            for (int columnIndex = 0; columnIndex < settings.width; columnIndex++)
            {
                CreateFloorBlock(columnIndex, index);
            }
        }
    }

    /// <summary>
    /// Unlike CreateBlock, this positions the block from the bottom on every field type and sets no
    /// gravity or initial values.
    /// </summary>
    private Block CreateFloorBlock(int column, int row)
    {
        Block result = Block.Create(this, settings.foregroundSkinID, GetRandomBlockTexture());
        result.gameObject.transform.localPosition = new Vector3((column + 0.5f) * Units.CellSize, (row + 0.5f) * Units.CellSize, -0.1f);
        result.type = BlockType.Simple;
        result.color = Utils.Random.Next(0, 4);
        result.explodable = false;
        result.downSpike.hiden = settings.disableDownSpikes;
        return result;
    }

    /// <summary>
    /// A column counts as free when its block exists, is neither Spiked nor VerticalCannon and
    /// holds no bonus, so later placements never land on an earlier bonus.
    /// </summary>
    protected List<int> FindFreePositionsInRow(int rowIndex)
    {
        List<int> freeColumns = new List<int>();
        for (int columnIndex = 0; columnIndex < settings.width; columnIndex++)
        {
            Block block = _fieldGrid[columnIndex, rowIndex];
            if (block != null && block.type != BlockType.Spiked && block.type != BlockType.VerticalCannon && block.bonus == BonusType.Empty)
            {
                freeColumns.Add(columnIndex);
            }
        }
        return freeColumns;
    }

    /// <summary>
    /// Places at most one random bonus in every coinsVerticalDistance-th row, skipping the top row
    /// on Normal fields; each placed bonus is counted with AddSpawnedItems.
    /// </summary>
    protected virtual void CreateBonuses()
    {
        for (int rowIndex = 0; rowIndex < settings.blockLayers; rowIndex++)
        {
            if (rowIndex + 1 < settings.blockLayers || settings.type == GameFieldType.Inverted)
            {
                if (rowIndex % settings.coinsVerticalDistance == 0)
                {
                    List<int> freeColumns = FindFreePositionsInRow(rowIndex);
                    if (freeColumns.Count > 0)
                    {
                        int columnIndex = freeColumns[Utils.Random.Next(0, freeColumns.Count)];
                        Block block = _fieldGrid[columnIndex, rowIndex];
                        if (block != null)
                        {
                            block.bonus = GetRandomBonusType();
                            GameSessionState.Instance.AddSpawnedItems();
                        }
                    }
                }
            }
        }
        // On Inverted fields at the newest unlocked level every block of row 0 gets a coin,
        // replacing any bonus drawn above.
        if (settings.type == GameFieldType.Inverted && Player.CurrentLevel == Player.LevelsUnlocked)
        {
            for (int columnIndex = 0; columnIndex < settings.width; columnIndex++)
            {
                _fieldGrid[columnIndex, 0].bonus = BonusType.Coin;
                GameSessionState.Instance.AddSpawnedItems();
            }
        }
    }

    /// <summary>
    /// Places three stars about a quarter of the layers apart: star n goes near row blockLayers / 4
    /// * n, moved by blockLayers / 10 times an offset from Next(-1, 2) and clamped to
    /// 1..blockLayers - 2. With 40 layers and offset 1, star 3 lands in row 30 + 4 = 34.
    /// </summary>
    protected virtual void CreateStars()
    {
        int starsCount = 3;
        while (starsCount > 0)
        {
            int rowIndex = Mathf.Clamp(settings.blockLayers / 4 * starsCount + settings.blockLayers / 10 * Utils.Random.Next(-1, 2), 1, settings.blockLayers - 2);
            List<int> freeColumns = FindFreePositionsInRow(rowIndex);
            int columnIndex = freeColumns[Utils.Random.Next(0, freeColumns.Count)];
            _fieldGrid [columnIndex, rowIndex].bonus = BonusType.Star;
            starsCount--;
            GameSessionState.Instance.AddSpawnedItems();
        }
    }

    /// <summary>
    /// Puts the key near the middle: blockLayers / 2 plus blockLayers / 10 times an offset from
    /// Next(-2, 3), clamped to 1..blockLayers - 2; with 40 layers and offset -2 that is row 12.
    /// </summary>
    protected virtual void CreateKey()
    {
        int rowIndex = Mathf.Clamp(settings.blockLayers / 2 + settings.blockLayers / 10 * Utils.Random.Next(-2, 3), 1, settings.blockLayers - 2);
        List<int> freeColumns = FindFreePositionsInRow(rowIndex);
        int columnIndex = freeColumns[Utils.Random.Next(0, freeColumns.Count)];
        _fieldGrid[columnIndex, rowIndex].bonus = BonusType.Key;
        GameSessionState.Instance.AddSpawnedItems();
    }

    /// <summary>
    /// Creates a falling grid block positioned by field type: Normal rows count up from the bottom
    /// with positive gravity, other rows count down from the top with negated gravity. Colour is
    /// applied only to Simple blocks.
    /// </summary>
    protected Block CreateBlock(int column, int row, int color, BlockType blockType, BlockTexture texture)
    {
        Block result = Block.Create(this, settings.foregroundSkinID, texture);
        float yCoord = 0;
        float initialPos = 0;
        if (settings.type == GameFieldType.Normal)
        {
            result.gameObject.transform.localPosition = new Vector3((column + 0.5f) * Units.CellSize, (row + 0.5f) * Units.CellSize, -0.1f);
            result.gravityMultipler = settings.blockSpeed;
            yCoord = result.gameObject.transform.localPosition.y;
            // The initial position is raised by the gap between this field's height and the
            // FieldManager's blockLayers.
            initialPos = result.transform.localPosition.y + (settings.height - FieldManager.Instance.fieldSettings.blockLayers) * Units.CellSize;
        }
        else
        {
            // Row 0 sits at the top: with height 20 it is at 19.5 cells, row 1 at 18.5.
            result.gameObject.transform.localPosition = new Vector3((column + 0.5f) * Units.CellSize, (settings.height - 0.5f - row) * Units.CellSize, -0.1f);
            result.gravityMultipler = -settings.blockSpeed;
            yCoord = result.gameObject.transform.localPosition.y;
            // Mirrored: the initial position is lowered by height - 1 minus the FieldManager's
            // blockLayers.
            initialPos = result.transform.localPosition.y - (settings.height - 1 - FieldManager.Instance.fieldSettings.blockLayers) * Units.CellSize;
        }
        result.SetInitialValues(yCoord, initialPos, column, row);
        result.type = blockType;
        if (blockType == BlockType.Simple)
        {
            result.color = color;
        }
        result.downSpike.hiden = settings.disableDownSpikes;
        return result;
    }

    public virtual void Activate()
    {
        StartCoroutine(ActivateCoroutine());
    }

    /// <summary>
    /// Waits for generation, gathers Figures row by row from the top layer down, adds the slope
    /// diagonals, then releases the figures with a 1 / currentGameSpeed delay before each one.
    /// </summary>
    IEnumerator ActivateCoroutine()
    {
        yield return new WaitUntil(() => readyForActivate == true);
        int figuresTotal = 0;
        int figuresActivated = 0;
        List<List<Figure>> figures = new List<List<Figure>>();
        for (int rowIndex = settings.blockLayers - 1; rowIndex >= 0; rowIndex--)
        {
            List<Figure> figureRow = new List<Figure>();
            for (int columnIndex = 0; columnIndex < settings.width; columnIndex++)
            {
                // On Flat fields a figure gathers a same-colour horizontal run, and later cells of
                // that run return null; on other forms each block is its own figure.
                Figure currentFigure = CollectBlocks(_fieldGrid[columnIndex, rowIndex]);
                if (currentFigure != null)
                {
                    figureRow.Add(currentFigure);
                    figuresTotal++;
                }
            }
            figures.Add(figureRow);
        }
        if (settings.type == GameFieldType.Normal && settings.form != GameFieldForm.Flat && FieldManager.Instance.oneField && hasBlocksUnderLadder)
        {
            int maxRowSize = settings.width - 1;
            if (settings.form == GameFieldForm.LeftLadder)
            {
                // Walks the slope by anti-diagonals: each pass takes the cells whose column + row
                // equals rowIndex, from width - 2 down to 0, and maxRowSize shrinks so row i never
                // exceeds rowIndex.
                for (int rowIndex = settings.width - 2; rowIndex >= 0; rowIndex--)
                {
                    List<Figure> figureRow = new List<Figure>();
                    for (int i = 0; i < maxRowSize; i++)
                    {
                        Figure currentFigure = CollectBlocks(_aditionalFieldGrid[rowIndex - i, i]);
                        if (currentFigure != null)
                        {
                            figureRow.Add(currentFigure);
                            figuresTotal++;
                        }
                    }
                    figures.Add(figureRow);
                    maxRowSize--;
                }
            }
            else
            {
                // Mirror of the left case: each pass takes the cells whose column - row equals
                // rowIndex, from 1 up to width - 1, ending at column width - 1.
                for (int rowIndex = 1; rowIndex < settings.width; rowIndex++)
                {
                    List<Figure> figureRow = new List<Figure>();
                    for (int i = 0; i < maxRowSize; i++)
                    {
                        Figure currentFigure = CollectBlocks(_aditionalFieldGrid[rowIndex + i, i]);
                        if (currentFigure != null)
                        {
                            figureRow.Add(currentFigure);
                            figuresTotal++;
                        }
                    }
                    figures.Add(figureRow);
                    maxRowSize--;
                }

            }
        }
        foreach (List<Figure> figureRow in figures)
        {
            List<int> row = null;
            // Below speed 5, unless randomOnly is set, each row uses one of five ArrayType orders
            // picked at random; at higher speed the order is always Random.
            if (currentGameSpeed < 5 && !settings.randomOnly)
            {
                row = Utils.CreateCustomArray(figureRow.Count, (Utils.ArrayType)Utils.Random.Next(0, 5));
            }
            else
            {
                row = Utils.CreateCustomArray(figureRow.Count, Utils.ArrayType.Random);
            }
            foreach (int i in row)
            {
                // Figures whose blocks have all exploded are skipped with no delay and are not
                // counted.
                if (figureRow[i].HasBlocks())
                {
                    yield return new WaitForSeconds(1f / currentGameSpeed);
                    figureRow[i].Activate();
                    figuresActivated++;
                    // Integer percent: 7 of 40 figures gives 17.
                    GameSessionState.Instance.completeness = figuresActivated * 100 / figuresTotal;
                }
            }
            // Speed rises once per figure row, slope rows included.
            IncrementGameSpeed();
        }
        fieldActivated.Invoke();
        if (settings.type == GameFieldType.Inverted)
        {
            // Runs the refill loop as a nested coroutine, so on Inverted fields this coroutine
            // keeps going.
            yield return CreateAditionalBlocks();
        }
    }

    /// <summary>
    /// Bends the main grid into a ladder by moving each column down: LeftLadder lowers column c by
    /// c cells, RightLadder by width - 1 - c cells; Flat and other forms are left as they are.
    /// Floor, spikes and slope blocks are not moved.
    /// </summary>
    protected virtual void FormField()
    {
        switch (settings.form)
        {
            case GameFieldForm.LeftLadder:
                for (int columnIndex = 0; columnIndex < settings.width; columnIndex++)
                {
                    for (int rowIndex = 0; rowIndex < settings.blockLayers; rowIndex++)
                    {
                        Block block = _fieldGrid[columnIndex, rowIndex];
                        block.transform.position = new Vector3(block.transform.position.x, block.transform.position.y - Units.CellSize * columnIndex, block.transform.position.z);
                    }
                }
                break;
            case GameFieldForm.RightLadder:
                for (int columnIndex = 0; columnIndex < settings.width; columnIndex++)
                {
                    for (int rowIndex = 0; rowIndex < settings.blockLayers; rowIndex++)
                    {
                        Block block = _fieldGrid[columnIndex, rowIndex];
                        block.transform.position = new Vector3(block.transform.position.x, block.transform.position.y - Units.CellSize * (settings.width - columnIndex - 1), block.transform.position.z);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Returns null for an empty cell. On non-Flat forms it returns a one-block figure; on Flat
    /// forms it flood-fills same-colour horizontal neighbours, marking each visited block isChecked
    /// so it joins only one figure, and returns null when the start block was already taken. E.g. a
    /// row coloured 0,0,1,1,1 gives figures over columns 0-1 and 2-4.
    /// </summary>
    private Figure CollectBlocks(Block first)
    {
        Figure result = null;
        if (first == null)
        {
            return result;
        }
        if (settings.form != GameFieldForm.Flat)
        {
            result = new Figure();
            result.blocks.Add(first);
            return result;
        }
        if (!first.isChecked)
        {
            result = new Figure();
            result.blocks.Add(first);
            int size = 0;
            do
            {
                size = result.blocks.Count;
                // New neighbours go to tmp because a List cannot be changed while foreach
                // enumerates it; the loop ends when a pass adds nothing.
                List<Block> tmp = new List<Block>();
                foreach (Block block in result.blocks)
                {
                    if (!block.isChecked)
                    {
                        tmp.AddRange(FindMatchedNeighbors(block));
                        block.isChecked = true;
                    }
                }
                result.blocks.AddRange(tmp);
            } while (result.blocks.Count != size);
        }
        return result;
    }

    /// <summary>
    /// Constant keeps the speed, as does any type without a case; LinearProgression interpolates
    /// from startGameSpeed to endGameSpeed by step / blockLayers. From 2 to 6 over 40 layers, the
    /// speed is 2.1 after the first row and 4 after twenty, and since Mathf.Lerp clamps, later rows
    /// stay at endGameSpeed.
    /// </summary>
    private void IncrementGameSpeed()
    {
        switch (settings.gameSpeedType)
        {
            case GameSpeedType.Constant:
                break;
            case GameSpeedType.LinearProgression:
                currentGameSpeed = Mathf.Lerp(settings.startGameSpeed, settings.endGameSpeed, 1f / settings.blockLayers * (step += 1));
                break;
        }
    }
}
