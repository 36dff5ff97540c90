/*
 * A game field that spreads its generation over frames with coroutines. GenerateBlocks builds the
 * grid row by row from the top index down, then any blocks under a ladder, and finally sets
 * readyForActivate. Character, bonus, star, key and ladder-shaping coroutines each wait for that
 * flag before touching the grid. When createImmediately is false, the block and bonus loops yield
 * one frame per step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TimeDistributedGameField : GameField {
    protected override void CreateCharacter (Transform parent = null) {
        StartCoroutine (CreateCharacterCoroutine (parent));
    }

    IEnumerator CreateCharacterCoroutine (Transform parent = null) {
        // Blocks must all exist before the character is placed on them.
        yield return new WaitUntil (() => readyForActivate);

        Character character = Character.Create (parent);

        Vector3 characterPosition = character.gameObject.transform.localPosition;
        characterPosition.x = settings.width * Units.CellSize / 2;
        // In a Normal field the character starts half a cell above the top block row, at index
        // blockLayers - 1. Other field types start it at 1.5 cells. In both cases it is centred
        // horizontally.
        characterPosition.y = settings.type == GameFieldType.Normal ? (settings.blockLayers + 0.5f) * Units.CellSize : 1.5f * Units.CellSize;
        character.gameObject.transform.localPosition = characterPosition;

        character.SetupFollowCamera (GameFieldType.Normal);

        character.settings = characterSettings;

        FieldManager.Instance.fade.FadeOut (character.transform, false);
    }

    IEnumerator GenerateLineRow (int rowIndex, bool underLadder = false) {
        // Each entry in spikes is the length of one run of special blocks, and spikesGenerated is
        // their total cell count.
        List<int> spikes = new List<int> ();
        int spikesGenerated = 0;
        // The top row, which is the last index in Normal fields and index 0 otherwise, never gets
        // special blocks.
        bool notTopRow = settings.type == GameFieldType.Normal ? (rowIndex + 1) < settings.blockLayers : (rowIndex != 0);
        // Calling GetRandomSpecialBlockType here also draws from the random sequence. Runs are
        // made only on rows that are multiples of spikesVerticalDistance.
        if (notTopRow && GetRandomSpecialBlockType () != BlockType.Simple && (rowIndex % settings.spikesVerticalDistance) == 0) {
            int numberOfSpikesInLine = Utils.Random.Next (settings.minSpikesInLine, Mathf.Min (settings.maxSpikesInLine, settings.width) + 1);
            while (spikesGenerated < numberOfSpikesInLine) {
                int spikeSize = Utils.Random.Next (settings.minSpikeSize > 0 ? settings.minSpikeSize : 1, settings.maxSpikeSize + 1);
                // Drawing stops at the target count or when the next run would push the total past
                // maxSpikesInLine, so a row can end with fewer cells than drawn.
                if (spikeSize + spikesGenerated <= settings.maxSpikesInLine) {
                    spikes.Add (spikeSize);
                    spikesGenerated += spikeSize;
                } else {
                    break;
                }
            }
        }

        // Runs need at least one gap cell between them, so runs plus gaps must fit in the width,
        // and whole runs are dropped from the front until they do. Example: width 5 with runs [3,
        // 2] needs 3 + 2 + 1 = 6 cells, so the 3 is dropped, leaving [2].
        while (spikesGenerated + spikes.Count - 1 > settings.width) {
            spikesGenerated -= spikes[0];
            spikes.RemoveAt (0);
        }

        var spaces = new List<int> ();
        // Every cell not used by a run is a gap, so runs plus gaps fill exactly the width.
        int spacesTargetNumber = settings.width - spikesGenerated;
        int minSpacesLinesNumber = spikes.Count - 1;
        int numberOfSpaces = 0;
        // First there is one gap between each pair of runs. Then more gaps are added until the gap
        // total reaches the target, even if it goes over.
        while (minSpacesLinesNumber > 0) {
            int spaceSize = Utils.Random.Next (1, settings.maxSpaceSize);
            spaces.Add (spaceSize);
            numberOfSpaces += spaceSize;
            minSpacesLinesNumber--;
        }
        while (numberOfSpaces < spacesTargetNumber) {
            int spaceSize = Utils.Random.Next (1, settings.maxSpaceSize);
            spaces.Add (spaceSize);
            numberOfSpaces += spaceSize;
        }
        // Any excess is removed one cell at a time from gaps longer than 1. This ends because the
        // earlier trimming leaves room for at least one cell per required gap.
        while (numberOfSpaces > spacesTargetNumber) {
            for (int i = 0; i < spaces.Count; i++) {
                if (numberOfSpaces > spacesTargetNumber && spaces[i] > 1) {
                    spaces[i] -= 1;
                    numberOfSpaces -= 1;
                }
            }
        }

        int spaceIndex = 0;
        // Первая половина уровня генерируется обычным способом
        BlockType newBlockType = GetRandomSpecialBlockType ();
        // Row values above zero are block types. Zero or below is a Simple block whose negated
        // value is a colour index, and each gap gets the next index.
        var row = new List<int> ();
        int color = 0;
        for (int spikeIndex = 0; spikeIndex < spikes.Count; spikeIndex++) {
            for (int block = 0; block < spikes[spikeIndex]; block++) {
                row.Add ((int)newBlockType);
            }
            newBlockType = GetRandomSpecialBlockType ();
            if (spaceIndex < spaces.Count) {
                for (int block = 0; block < spaces[spaceIndex]; block++) {
                    // Each cell of a gap gets -color, so the first gap is stored as 0.
                    row.Add (-color);
                }
                color++;
                spaceIndex++;
            }
        }

        // Вторая половина уровня генерируется спереди, или сзади, или и сзади и спереди
        int direction = Utils.Random.Next (0, 3);
        // Gaps not placed between runs, which is all of them when there are no runs, are added at
        // the back, the front or a random end per cell, depending on the direction that was drawn.
        while (spaceIndex < spaces.Count) {
            for (int block = 0; block < spaces[spaceIndex]; block++) {
                switch (direction) {

                case 0:
                    // Спереди и сзади
                    if (Utils.Random.Next (0, 2) == 0) {
                        row.Add (-color);
                    } else {
                        row.Insert (0, -color);
                    }
                    break;

                case 1:
                    // Спереди
                    row.Insert (0, -color);
                    break;

                case 2:
                    // Сзади
                    row.Add (-color);
                    break;
                }
            }
            color++;
            spaceIndex++;
        }

        int columnIndex = 0;
        var blockTexture = GetRandomBlockTexture ();
        int previousColor = 0;
        foreach (var blockType in row) {

            // A new random texture is picked each time the value changes, so a run or gap shares
            // one texture. The first cell keeps the texture picked before the loop.
            if (previousColor != -blockType) {
                blockTexture = GetRandomBlockTexture ();
            }

            if (!createImmediately)
                yield return null;

            if (underLadder) {
                // Only cells on one side of the diagonal are filled. For width 5 and row 0,
                // LeftLadder fills columns 0 to 3 and RightLadder fills columns 1 to 4.
                if ((settings.form == GameFieldForm.LeftLadder && columnIndex < (settings.width - rowIndex - 1)) ||
                    (settings.form == GameFieldForm.RightLadder && columnIndex > rowIndex)) {
                    // Row indices are shifted down by width - 1, so ladder rows sit below the main
                    // grid. For width 5, rows 0 to 3 become -4 to -1.
                    var realRowIndex = rowIndex - (settings.width - 1);
                    Block block = null;
                    if (blockType > 0) {
                        block = CreateBlock (columnIndex, realRowIndex, 0, (BlockType)blockType, blockTexture);
                    } else {
                        block = CreateBlock (columnIndex, realRowIndex, -blockType, BlockType.Simple, blockTexture);
                    }
                    if (settings.form == GameFieldForm.RightLadder) {
                        // The freeze position is raised by the same number of cells FormField
                        // drops that column.
                        block.frezePosition += (settings.width - 1 - columnIndex) * Units.CellSize;
                    } else {
                        block.frezePosition += columnIndex * Units.CellSize;
                    }
                    _aditionalFieldGrid[columnIndex, rowIndex] = block;
                }
            } else {
                if (blockType > 0) {
                    _fieldGrid[columnIndex, rowIndex] = CreateBlock (columnIndex, rowIndex, 0, (BlockType)blockType, blockTexture);
                } else {
                    _fieldGrid[columnIndex, rowIndex] = CreateBlock (columnIndex, rowIndex, -blockType, BlockType.Simple, blockTexture);
                }
            }
            columnIndex++;
            previousColor = -blockType;
        }
    }

    // Генерация уровня по горизонтальным линиям
    protected override void GenerateBlocks () {
        StartCoroutine (GenerateBlocksCoroutine ());
    }

    IEnumerator GenerateBlocksCoroutine () {

        // The grid is indexed [column, row], and GenerateLineRow fills each row with exactly width
        // blocks.
        _fieldGrid = new Block[settings.width, settings.blockLayers];

        _destroyedBlocks = new int[settings.width];

        for (int rowIndex = settings.blockLayers - 1; rowIndex >= 0; rowIndex--) {
            // Yielding the nested enumerator makes Unity finish each row before the next one
            // starts.
            yield return GenerateLineRow (rowIndex);
        }

        // Extra blocks under the ladder are made only for a Normal field with a non-Flat form,
        // when oneField and hasBlocksUnderLadder are both set.
        if (settings.type == GameFieldType.Normal && settings.form != GameFieldForm.Flat && FieldManager.Instance.oneField && hasBlocksUnderLadder) {

            _aditionalFieldGrid = new Block[settings.width, settings.width - 1];

            for (int rowIndex = 0; rowIndex < (settings.width - 1); rowIndex++) {
                yield return GenerateLineRow (rowIndex, true);
            }
        }

        // This flag releases every coroutine waiting in WaitUntil, so it must be set after all
        // grids are built.
        readyForActivate = true;
    }

    protected override void CreateBonuses () {
        StartCoroutine (CreateBonusesCoroutine ());
    }

    IEnumerator CreateBonusesCoroutine () {

        yield return new WaitUntil (() => readyForActivate);

        for (int rowIndex = 0; rowIndex < settings.blockLayers; rowIndex++) {
            // The last row index is skipped unless the field is Inverted. Bonuses go only on rows
            // that are multiples of coinsVerticalDistance, with at most one random free column per
            // row.
            if (rowIndex + 1 < settings.blockLayers || settings.type == GameFieldType.Inverted) {
                if ((rowIndex % (settings.coinsVerticalDistance)) == 0) {

                    if (!createImmediately)
                        yield return null;

                    var freePositions = FindFreePositionsInRow (rowIndex);
                    if (freePositions.Count > 0) {
                        int columnIndex = freePositions[Utils.Random.Next (0, freePositions.Count)];
                        Block currentBlock = _fieldGrid[columnIndex, rowIndex];
                        if (currentBlock != null) {
                            currentBlock.bonus = GetRandomBonusType ();
                        }
                    }
                }
            }
        }
    }

    protected override void CreateStars () {
        StartCoroutine (CreateStarsCoroutine ());
    }

    IEnumerator CreateStarsCoroutine () {
        yield return new WaitUntil (() => readyForActivate);
        int numberOfStars = 3;
        while (numberOfStars > 0) {

            if (!createImmediately)
                yield return null;

            // Integer division sets the rows. Example: with 40 layers, star n goes near row 10n,
            // moved by 4 times the random factor, then clamped to rows 1 through 38.
            int rowIndex = Mathf.Clamp (settings.blockLayers / 4 * numberOfStars + settings.blockLayers / 10 * Utils.Random.Next (-1, 2), 1, settings.blockLayers - 2);
            var freePositions = FindFreePositionsInRow (rowIndex);
            int columnIndex = freePositions[Utils.Random.Next (0, freePositions.Count)];
            _fieldGrid[columnIndex, rowIndex].bonus = BonusType.Star;
            numberOfStars -= 1;
        }
    }

    protected override void CreateKey () {
        StartCoroutine (CreateKeyCoroutine ());
    }

    IEnumerator CreateKeyCoroutine () {
        yield return new WaitUntil (() => readyForActivate);

        if (!createImmediately)
            yield return null;

        // Example: with 40 layers, the key goes near row 20, moved by 4 times the random factor,
        // then clamped to rows 1 through 38.
        int rowIndex = Mathf.Clamp (settings.blockLayers / 2 + settings.blockLayers / 10 * Utils.Random.Next (-2, 3), 1, settings.blockLayers - 2);
        var freePositions = FindFreePositionsInRow (rowIndex);
        int columnIndex = freePositions[Utils.Random.Next (0, freePositions.Count)];
        _fieldGrid[columnIndex, rowIndex].bonus = BonusType.Key;
    }

    protected override void FormField () {
        StartCoroutine (FormFieldCoroutine ());
    }

    IEnumerator FormFieldCoroutine () {
        yield return new WaitUntil (() => readyForActivate);

        switch (settings.form) {
            case GameFieldForm.LeftLadder:
                // Передвижение уровня влево. Создание лестницы.
                for (int i = 0; i < settings.width; i++) {
                    for (int j = 0; j < settings.blockLayers; j++) {
                        var block = _fieldGrid[i, j];
                        block.transform.position = new Vector3 (block.transform.position.x, block.transform.position.y - Units.CellSize * i, block.transform.position.z);
                    }
                }
                break;

            case GameFieldForm.RightLadder:
                // Передвижение уровня вправо. Создание лестницы.
                for (int i = 0; i < settings.width; i++) {
                    for (int j = 0; j < settings.blockLayers; j++) {
                        var block = _fieldGrid[i, j];
                        block.transform.position = new Vector3 (block.transform.position.x, block.transform.position.y - Units.CellSize * (settings.width - i - 1), block.transform.position.z);
                    }
                }
                break;
        }
    }

}
