/*
 * Holds a group of blocks that GameField gathers and later releases together. HasBlocks reports
 * whether any non-null block has not exploded yet, and Activate sets the blocks dynamic.
 */
using System.Collections.Generic;

public class Figure
{
    private List<Block> _blocks;

    public Figure()
    {
        _blocks = new List<Block>();
    }

    public List<Block> blocks
    {
        get { return _blocks; }
    }

    public bool HasBlocks()
    {
        foreach (Block block in _blocks)
        {
            if (block != null && !block.exploded)
            {
                return true;
            }
        }
        return false;
    }

    public void Activate()
    {
        // With several blocks, exploded ones are skipped; a lone block is set dynamic without that
        // check.
        if (_blocks.Count > 1)
        {
            for (int i = 0; i < _blocks.Count; i++)
            {
                if (_blocks[i] != null && !_blocks[i].exploded)
                {
                    _blocks[i].dynamic = true;
                }
            }
        }
        else if (_blocks[0] != null)
        {
            _blocks[0].dynamic = true;
        }
    }
}
