/*
 * Runs the match-three rules over the shared grid game_ChessBoard.chessBoardData, reading and
 * changing the game_BlockUnit on each cell, with blocks falling toward row y = 0. checkCanPlay
 * looks for one move that would make three of a colour in a line and writes that move to the
 * board's suggest fields. checkBlockClear marks the line or lines through one block and picks a
 * CLEAR_THEN_..._CAN status from the line's length. doClearBlock then lets live blocks above drop
 * into marked cells and sends cells that nothing can fill to clearBlockThenRespawn or clearBlock.
 * When any ROOT-gravity block is on the board, that drop pass goes through doClearBlockWithRoot
 * instead, and stuck blocks are marked or released around the roots; bHasDelayClear is refreshed
 * at the start of each pass and handed to every clear call in it.
 */
using UnityEngine;

/// <summary>
/// Unity component that keeps no board of its own. Every method reads and writes
/// game_ChessBoard.chessBoardData through static access, so all calls act on the one shared grid,
/// indexed [x, y] with x below NUM_BLOCK_HORIZON and y below NUM_BLOCK_VERTICLE. Only soundMaster
/// and bHasDelayClear are per-instance state. Each cell must hold a GameObject that carries a
/// game_BlockUnit, because every cell touched is dereferenced straight through GetComponent.
/// </summary>
[System.Serializable]
public class gameLogic_Basic : MonoBehaviour
{
    /// <summary>
    /// Looked up once in Start from this same GameObject. It stays null when no SoundMaster is
    /// attached. Every playSound call below tests it for null and then tests the caller's bSound
    /// flag, so a missing component or bSound false mutes the clear sounds while leaving the
    /// marking unchanged.
    /// </summary>
    private SoundMaster soundMaster;
    /// <summary>
    /// Passed to every clear call. checkHasSpecialClear sets it true while a block on the board
    /// carries a line or box-bomb clear effect, so plain clears wait for that effect.
    /// </summary>
    private bool bHasDelayClear = false;

    /// <summary>
    /// Unity calls Start once, before this component's first frame update. A checkBlockClear call
    /// made before that finds soundMaster still null and plays nothing.
    /// </summary>
    public void Start()
    {
        soundMaster = gameObject.GetComponent<SoundMaster>();
    }

    /// <summary>
    /// Answers whether moving one block into a neighbouring cell can make three of a colour in a
    /// line. The board is scanned column by column, with x outer and y inner. Each cell tries a
    /// fixed list of shapes and returns true on the first hit, after writing the block to move into
    /// suggestAX/suggestAY, the cell it enters into suggestBX/suggestBY, and the colour into
    /// suggestColor. If nothing is found it returns false and leaves the suggest fields untouched.
    /// Only the moving block and the cell it enters are tested for ROOT gravity.
    /// </summary>
    public bool checkCanPlay()
    {
        //Check if we're able to move to trigger three block in a line
        //Check Horizon
        for(int x=0; x<Constants.NUM_BLOCK_HORIZON; x++)
        {
            // Both loops run to the edge, so a pair on the last row or column is checked too; every
            // read of x+1 or y+1 below is bound-checked first.
            for(int y=0; y<Constants.NUM_BLOCK_VERTICLE; y++)
            {
                GameObject gameBlock = game_ChessBoard.chessBoardData[x,y];
                // Every shape below is anchored on this cell. A horizontal pair is found from its
                // left member and a vertical pair from its lower member, so each pair or gap is
                // tried exactly once over the whole scan.
                int gameBlockColor = (gameBlock.GetComponent<game_BlockUnit>()).colorCode;
                //Check color of two next block
                if(x+1<Constants.NUM_BLOCK_HORIZON && gameBlockColor == (game_ChessBoard.chessBoardData[x+1, y].GetComponent<game_BlockUnit>()).colorCode)
                {
                    //Then, Check blocks below
                    //Check (x-1 , y)
                    if(x>0 && y>0 && (gameBlockColor == (game_ChessBoard.chessBoardData[x-1, y-1].GetComponent<game_BlockUnit>()).colorCode)
                    && (game_ChessBoard.chessBoardData[x-1, y-1].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT
                    && (game_ChessBoard.chessBoardData[x-1, y].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT)
                    {
                        // Worked example: (2,3) and (3,3) share a colour and (1,2) has it too.
                        // With x = 2 and y = 3 this test hits, giving A = (1,2) and B = (1,3).
                        // Moving (1,2) up into (1,3) lines up (1,3), (2,3) and (3,3). The x>0 and
                        // y>0 guards keep x-1 and y-1 inside the grid.
                        game_ChessBoard.suggestAX = x-1;
                        game_ChessBoard.suggestAY = y-1;
                        game_ChessBoard.suggestBX = x-1;
                        game_ChessBoard.suggestBY = y;
                        game_ChessBoard.suggestColor = gameBlockColor;
                        return true;
                    }
                    // (x-1,y+1) moves down into (x-1,y).
                    if(x>0 && y+1<Constants.NUM_BLOCK_VERTICLE && (gameBlockColor == (game_ChessBoard.chessBoardData[x-1, y+1].GetComponent<game_BlockUnit>()).colorCode)
                    &&  (game_ChessBoard.chessBoardData[x-1, y+1].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT
                    && (game_ChessBoard.chessBoardData[x-1, y].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT)
                    {
                        game_ChessBoard.suggestAX = x-1;
                        game_ChessBoard.suggestAY = y+1;
                        game_ChessBoard.suggestBX = x-1;
                        game_ChessBoard.suggestBY = y;
                        game_ChessBoard.suggestColor = gameBlockColor;
                        return true;
                    }
                    // Right-hand counterpart of the two tests above: the block at (x+2, y-1) would
                    // move up into (x+2, y), extending the pair to columns x..x+2. The guard x+1 <
                    // NUM_BLOCK_HORIZON-1 is the same as x+2 <= NUM_BLOCK_HORIZON-1, so column x+2
                    // exists, and y>0 keeps row y-1 in range.
                    if(y>0&&x+1<Constants.NUM_BLOCK_HORIZON-1 && (gameBlockColor == (game_ChessBoard.chessBoardData[x+2, y-1].GetComponent<game_BlockUnit>()).colorCode)
                    && (game_ChessBoard.chessBoardData[x+2, y-1].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT
                    && (game_ChessBoard.chessBoardData[x+2, y].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT)
                    {
                        game_ChessBoard.suggestAX = x+2;
                        game_ChessBoard.suggestAY = y-1;
                        game_ChessBoard.suggestBX = x+2;
                        game_ChessBoard.suggestBY = y;
                        game_ChessBoard.suggestColor = gameBlockColor;
                        return true;
                    }
                    // The same case from the row above: (x+2, y+1) moves down into (x+2, y). Both
                    // bounds come first in the && chain, and && stops at the first false operand,
                    // so on the right edge or top row no out-of-range cell is ever read.
                    if(x+1<Constants.NUM_BLOCK_HORIZON-1 && y+1<Constants.NUM_BLOCK_VERTICLE && (gameBlockColor == (game_ChessBoard.chessBoardData[x+2, y+1].GetComponent<game_BlockUnit>()).colorCode)
                    && (game_ChessBoard.chessBoardData[x+2, y+1].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT
                    && (game_ChessBoard.chessBoardData[x+2, y].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT)
                    {
                        game_ChessBoard.suggestAX = x+2;
                        game_ChessBoard.suggestAY = y+1;
                        game_ChessBoard.suggestBX = x+2;
                        game_ChessBoard.suggestBY = y;
                        game_ChessBoard.suggestColor = gameBlockColor;
                        return true;
                    }
                    //Then, Check blocks above
                    //Check (x-2 , y)
                    if(x>1 && (gameBlockColor == (game_ChessBoard.chessBoardData[x-2, y].GetComponent<game_BlockUnit>()).colorCode)
                    && (game_ChessBoard.chessBoardData[x-2, y].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT
                    && (game_ChessBoard.chessBoardData[x-1, y].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT)
                    {
                        // Straight-line case: a same-colour block two cells left of the pair, at
                        // (x-2, y), moves right into (x-1, y). That makes columns x-1, x and x+1
                        // one colour. x>1 keeps x-2 at zero or above.
                        game_ChessBoard.suggestAX = x-2;
                        game_ChessBoard.suggestAY = y;
                        game_ChessBoard.suggestBX = x-1;
                        game_ChessBoard.suggestBY = y;
                        game_ChessBoard.suggestColor = gameBlockColor;
                        return true;
                    }
                    // Mirror of the case above on the right: (x+3, y) moves left into (x+2, y).
                    // The guard x+2 < NUM_BLOCK_HORIZON-1 means x+3 <= NUM_BLOCK_HORIZON-1. On a
                    // board eight wide, x = 4 passes with x+3 = 7, and x = 5 is skipped.
                    if(x+2 < Constants.NUM_BLOCK_HORIZON-1 && (gameBlockColor == (game_ChessBoard.chessBoardData[x+3, y].GetComponent<game_BlockUnit>()).colorCode)
                    && (game_ChessBoard.chessBoardData[x+3, y].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT
                    && (game_ChessBoard.chessBoardData[x+2, y].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT)
                    {
                        game_ChessBoard.suggestAX = x+3;
                        game_ChessBoard.suggestAY = y;
                        game_ChessBoard.suggestBX = x+2;
                        game_ChessBoard.suggestBY = y;
                        game_ChessBoard.suggestColor = gameBlockColor;
                        return true;
                    }
                    //done checking
                }
                // Vertical pair: (x, y) and (x, y+1) share the colour. The six tests below are the
                // horizontal ones turned through a right angle. A block beside row y-1 or row y+2
                // moves sideways into the column, or a block at y-2 or y+3 moves along the column
                // into the next gap. Horizontal tests for this cell have already run, so when both
                // kinds would succeed the horizontal move is the one suggested.
                if(y+1<Constants.NUM_BLOCK_VERTICLE && gameBlockColor == (game_ChessBoard.chessBoardData[x, y+1].GetComponent<game_BlockUnit>()).colorCode)
                {
                    //Then, Check blocks below
                    //Check (x , y-1)
                    if(x>0 && y>0 && (gameBlockColor == (game_ChessBoard.chessBoardData[x-1, y-1].GetComponent<game_BlockUnit>()).colorCode)
                    && (game_ChessBoard.chessBoardData[x-1, y-1].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT
                    && (game_ChessBoard.chessBoardData[x, y-1].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT)
                    {
                        // Example: the pair is (3,1)-(3,2) and (2,0) has the same colour. Then A =
                        // (2,0) moves right into B = (3,0), and rows 0, 1 and 2 of column 3 match.
                        game_ChessBoard.suggestAX = x-1;
                        game_ChessBoard.suggestAY = y-1;
                        game_ChessBoard.suggestBX = x;
                        game_ChessBoard.suggestBY = y-1;
                        game_ChessBoard.suggestColor = gameBlockColor;
                        return true;
                    }
                    // (x-1, y+2) moves right into (x, y+2), the cell just above the pair. y+1 <
                    // NUM_BLOCK_VERTICLE-1 is the same as row y+2 being valid, and x>0 keeps
                    // column x-1 in range.
                    if(x>0 && (y+1<Constants.NUM_BLOCK_VERTICLE-1) && (gameBlockColor == (game_ChessBoard.chessBoardData[x-1, y+2].GetComponent<game_BlockUnit>()).colorCode)
                    && (game_ChessBoard.chessBoardData[x-1, y+2].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT
                    && (game_ChessBoard.chessBoardData[x, y+2].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT)
                    {
                        game_ChessBoard.suggestAX = x-1;
                        game_ChessBoard.suggestAY = y+2;
                        game_ChessBoard.suggestBX = x;
                        game_ChessBoard.suggestBY = y+2;
                        game_ChessBoard.suggestColor = gameBlockColor;
                        return true;
                    }
                    // Right-side twin of the first vertical test: (x+1, y-1) moves left into (x,
                    // y-1) below the pair. Column x+1 and row y-1 are both bound-checked before
                    // either is read.
                    if(x+1<Constants.NUM_BLOCK_HORIZON && y>0 && (gameBlockColor == (game_ChessBoard.chessBoardData[x+1, y-1].GetComponent<game_BlockUnit>()).colorCode)
                    && (game_ChessBoard.chessBoardData[x+1, y-1].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT
                    && (game_ChessBoard.chessBoardData[x, y-1].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT)
                    {
                        game_ChessBoard.suggestAX = x+1;
                        game_ChessBoard.suggestAY = y-1;
                        game_ChessBoard.suggestBX = x;
                        game_ChessBoard.suggestBY = y-1;
                        game_ChessBoard.suggestColor = gameBlockColor;
                        return true;
                    }
                    // (x+1, y+2) moves left into (x, y+2) above the pair. Example: pair
                    // (0,0)-(0,1) and a match at (1,2) give A = (1,2) and B = (0,2), completing
                    // rows 0..2 of column 0.
                    if(x+1<Constants.NUM_BLOCK_HORIZON && (y+1<Constants.NUM_BLOCK_VERTICLE-1) && (gameBlockColor == (game_ChessBoard.chessBoardData[x+1, y+2].GetComponent<game_BlockUnit>()).colorCode)
                    && (game_ChessBoard.chessBoardData[x+1, y+2].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT
                    && (game_ChessBoard.chessBoardData[x, y+2].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT)
                    {
                        game_ChessBoard.suggestAX = x+1;
                        game_ChessBoard.suggestAY = y+2;
                        game_ChessBoard.suggestBX = x;
                        game_ChessBoard.suggestBY = y+2;
                        game_ChessBoard.suggestColor = gameBlockColor;
                        return true;
                    }
                    //Then, Check blocks above
                    //Check (x , y+2)
                    if(y+2 < Constants.NUM_BLOCK_VERTICLE-1 && (gameBlockColor == (game_ChessBoard.chessBoardData[x, y+3].GetComponent<game_BlockUnit>()).colorCode)
                    && (game_ChessBoard.chessBoardData[x, y+3].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT
                    && (game_ChessBoard.chessBoardData[x, y+2].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT)
                    {
                        // Straight-line case along the column: (x, y+3) moves down into (x, y+2).
                        // The guard y+2 < NUM_BLOCK_VERTICLE-1 keeps y+3 a valid row. With nine
                        // rows, y may be at most 5, so y+3 stays at most 8.
                        game_ChessBoard.suggestAX = x;
                        game_ChessBoard.suggestAY = y+3;
                        game_ChessBoard.suggestBX = x;
                        game_ChessBoard.suggestBY = y+2;
                        game_ChessBoard.suggestColor = gameBlockColor;
                        return true;
                    }
                    // (x, y-2) moves up into (x, y-1), and y>1 keeps y-2 at zero or above. This is
                    // the last pair-based test, so after it only the gap shapes remain for this
                    // cell.
                    if(y>1 && (gameBlockColor == (game_ChessBoard.chessBoardData[x, y-2].GetComponent<game_BlockUnit>()).colorCode)
                    && (game_ChessBoard.chessBoardData[x, y-2].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT
                    && (game_ChessBoard.chessBoardData[x, y-1].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT)
                    {
                        game_ChessBoard.suggestAX = x;
                        game_ChessBoard.suggestAY = y-2;
                        game_ChessBoard.suggestBX = x;
                        game_ChessBoard.suggestBY = y-1;
                        game_ChessBoard.suggestColor = gameBlockColor;
                        return true;
                    }
                }
                //Then, Check middle
                if(x+1 < Constants.NUM_BLOCK_HORIZON-1 && (gameBlockColor == (game_ChessBoard.chessBoardData[x+2, y].GetComponent<game_BlockUnit>()).colorCode))
                {
                    // Gap case: (x, y) and (x+2, y) share the colour, so filling (x+1, y) makes
                    // three, and the outer guard makes sure column x+2 exists. Here the block
                    // below the gap, (x+1, y-1), would move up into it. Example: (0,4), (2,4) and
                    // (1,3) of one colour give A = (1,3) and B = (1,4).
                    if(y>0 && (gameBlockColor == (game_ChessBoard.chessBoardData[x+1, y-1].GetComponent<game_BlockUnit>()).colorCode)
                    && (game_ChessBoard.chessBoardData[x+1, y-1].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT
                    && (game_ChessBoard.chessBoardData[x+1, y].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT)
                    {
                        game_ChessBoard.suggestAX = x+1;
                        game_ChessBoard.suggestAY = y-1;
                        game_ChessBoard.suggestBX = x+1;
                        game_ChessBoard.suggestBY = y;
                        game_ChessBoard.suggestColor = gameBlockColor;
                        return true;
                    }
                    // The block above the gap, (x+1, y+1), moves down into (x+1, y). There is no
                    // straight-line variant of the gap, because the gap's only neighbours along
                    // the row are the two matching blocks themselves.
                    if(y+1<Constants.NUM_BLOCK_VERTICLE && (gameBlockColor == (game_ChessBoard.chessBoardData[x+1, y+1].GetComponent<game_BlockUnit>()).colorCode)
                    && (game_ChessBoard.chessBoardData[x+1, y+1].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT
                    && (game_ChessBoard.chessBoardData[x+1, y].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT)
                    {
                        game_ChessBoard.suggestAX = x+1;
                        game_ChessBoard.suggestAY = y+1;
                        game_ChessBoard.suggestBX = x+1;
                        game_ChessBoard.suggestBY = y;
                        game_ChessBoard.suggestColor = gameBlockColor;
                        return true;
                    }
                }
                // Vertical gap: (x, y) and (x, y+2) share the colour and (x, y+1) is the hole. The
                // guard y+1 < NUM_BLOCK_VERTICLE-1 keeps row y+2 inside the grid.
                if(y+1 < Constants.NUM_BLOCK_VERTICLE-1 && (gameBlockColor == (game_ChessBoard.chessBoardData[x, y+2].GetComponent<game_BlockUnit>()).colorCode))
                {
                    // (x-1, y+1) moves right into the hole. x>0 keeps the left column in range.
                    if(x>0 && (gameBlockColor == (game_ChessBoard.chessBoardData[x-1, y+1].GetComponent<game_BlockUnit>()).colorCode)
                    && (game_ChessBoard.chessBoardData[x-1, y+1].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT
                    && (game_ChessBoard.chessBoardData[x, y+1].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT)
                    {
                        game_ChessBoard.suggestAX = x-1;
                        game_ChessBoard.suggestAY = y+1;
                        game_ChessBoard.suggestBX = x;
                        game_ChessBoard.suggestBY = y+1;
                        game_ChessBoard.suggestColor = gameBlockColor;
                        return true;
                    }
                    // (x+1, y+1) moves left into the hole. If this also fails, the loops go on to
                    // the next cell, and false is returned only after every cell has been tried.
                    if(x+1<Constants.NUM_BLOCK_HORIZON && (gameBlockColor == (game_ChessBoard.chessBoardData[x+1, y+1].GetComponent<game_BlockUnit>()).colorCode)
                    && (game_ChessBoard.chessBoardData[x+1, y+1].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT
                    && (game_ChessBoard.chessBoardData[x, y+1].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT)
                    {
                        game_ChessBoard.suggestAX = x+1;
                        game_ChessBoard.suggestAY = y+1;
                        game_ChessBoard.suggestBX = x;
                        game_ChessBoard.suggestBY = y+1;
                        game_ChessBoard.suggestColor = gameBlockColor;
                        return true;
                    }
                }
            }
        }
        //Done checking
        return false;
    }

    /****************************************************************************/
    /*--------------------------------------------------------------------------*/
    /*-------------------------  Chess Board Logics  ---------------------------*/
    /*--------------------------------------------------------------------------*/
    /****************************************************************************/

    //Check around the triggerBlock is there any groups of three (or more) in a line for both Horizon and Verticle
    public bool checkBlockClear(int blockX, int blockY, bool bSound)
    {
        // Marks every block in a line of three or more through (blockX, blockY) with markAsClear.
        // It does not move, clear or respawn anything; those steps happen in doClearBlock, which
        // acts on CLEAR and CLEAR_SPECIAL statuses. Three horizontal shapes are tried in order
        // (trigger at the right end, in the middle, at the left end) and at most one is taken. The
        // same is then done vertically. bSound false silences every sound but leaves the marking
        // the same.
        int x;
        int y;
        // Each flag is set once a shape in its direction is accepted, and it blocks the later
        // shapes of that direction. So at most one row line and one column line are marked per
        // call. bClearH also tells the vertical branches that the trigger sits where two lines
        // cross.
        bool bClearH = false;
        bool bClearV = false;
        GameObject triggerBlock = game_ChessBoard.chessBoardData[blockX, blockY];
        int colorType = (triggerBlock.GetComponent<game_BlockUnit>()).colorCode;
        // count is how many extra blocks beyond the first three were added to the line being
        // extended. It is reset to 0 when a shape is accepted and shared by both scan directions
        // of that shape. So a line of four gives 1 and a line of five gives 2, whichever side the
        // extra blocks lie on.
        int count = 0;
        // A negative colorCode cannot match anything. The empty branch marks nothing and control
        // drops to the final return false.
        if(colorType < 0)
        {
        }
        else
        {
            // Shape [_ _ x]: the trigger is the right end, with blockX-1 and blockX-2 of the same
            // colour. blockX>1 is tested first, so the && chain never reads column -1 or -2.
            if(!bClearH &&blockX>1
            && ( (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).colorCode  ==
                (game_ChessBoard.chessBoardData[blockX-1, blockY].GetComponent<game_BlockUnit>()).colorCode )
                && ( (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).colorCode  ==
                (game_ChessBoard.chessBoardData[blockX-2, blockY].GetComponent<game_BlockUnit>()).colorCode ) )
            {
                // Only the two partners' statuses are checked, not the trigger's. Each partner
                // must be STANDBY, FALLING_DONE or already CLEAR. Accepting CLEAR lets this line
                // share blocks with a line marked earlier, for example by a previous call on a
                // crossing block. A partner in any other status, such as still falling, makes the
                // shape fail, and the next shape is tried.
                if( ((game_ChessBoard.chessBoardData[blockX-1, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_STANDBY
                  || ((game_ChessBoard.chessBoardData[blockX-1, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_FALLING_DONE
                  || ((game_ChessBoard.chessBoardData[blockX-1, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR)))
                  && ( (game_ChessBoard.chessBoardData[blockX-2, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_STANDBY
                  || ((game_ChessBoard.chessBoardData[blockX-2, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_FALLING_DONE
                  || ((game_ChessBoard.chessBoardData[blockX-2, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR) )))
                {
                    // The three shape blocks are marked before the extension scans, so a plain
                    // three-line is marked even if both scans stop at their first cell.
                    bClearH = true;
                    (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).markAsClear();
                    (game_ChessBoard.chessBoardData[blockX-1, blockY].GetComponent<game_BlockUnit>()).markAsClear();
                    (game_ChessBoard.chessBoardData[blockX-2, blockY].GetComponent<game_BlockUnit>()).markAsClear();
                    count = 0;
                    // Extends to the right from the first cell past the trigger. A block is
                    // accepted only if it has the trigger's colour and an acceptable status. The
                    // scan stops at the first block that fails either test, or at the board edge.
                    for(x=blockX+1; x<Constants.NUM_BLOCK_HORIZON; x++)
                    {
                        if( colorType ==
                            (game_ChessBoard.chessBoardData[x, blockY].GetComponent<game_BlockUnit>()).colorCode  )
                        {
                            if((game_ChessBoard.chessBoardData[x, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_STANDBY
                              || ((game_ChessBoard.chessBoardData[x, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_FALLING_DONE
                              || ((game_ChessBoard.chessBoardData[x, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR)))
                            {
                                // Trace for five in a row: the trigger is at blockX = 4 and
                                // columns 2..6 share one colour. This scan adds column 5, making
                                // count 1 and setting the trigger to CLEAR_THEN_SMALL_CAN if it is
                                // CLEAR. It then adds column 6, making count 2 and setting
                                // CLEAR_THEN_LARGE_CAN. The left scan finds column 1 not matching
                                // and stops. Four in a row stops at count 1.
                                count += 1;
                                (game_ChessBoard.chessBoardData[x, blockY].GetComponent<game_BlockUnit>()).markAsClear();
                                // The small-can upgrade needs the trigger's status to still be
                                // CLEAR, so if it already holds another status the first extra
                                // block changes nothing. count 2 sets LARGE_CAN whatever the
                                // status was. Counts of 3 or more leave the status alone.
                                if(count == 1 && (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR )
                                {
                                    (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status = Constants.BLOCK_STATUS_CLEAR_THEN_SMALL_CAN;
                                    //Play sound effect 4
                                    if(soundMaster != null)
                                    {
                                        if(bSound)
                                            soundMaster.playSound(Constants.SOUND_CODE_CLEAR_4);
                                    }
                                }
                                else if(count == 2)
                                {
                                    (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status = Constants.BLOCK_STATUS_CLEAR_THEN_LARGE_CAN;
                                    //Play sound effect 5
                                    if(soundMaster != null)
                                    {
                                        if(bSound)
                                            soundMaster.playSound(Constants.SOUND_CODE_CLEAR_5);
                                    }
                                }
                            }
                            else
                            {
                                //Play sound effect 3
                                if(soundMaster != null)
                                {
                                    // A block of the right colour but an unacceptable status also
                                    // ends the scan with sound 3, the same as a colour mismatch in
                                    // the else below. A scan that runs off the board edge plays
                                    // nothing, so one shape can play sound 3 zero, one or two
                                    // times.
                                    if(bSound)
                                        soundMaster.playSound(Constants.SOUND_CODE_CLEAR_3);
                                }
                                break;
                            }
                        }
                        else
                        {
                            //Play sound effect 3
                            if(soundMaster != null)
                            {
                                if(bSound)
                                    soundMaster.playSound(Constants.SOUND_CODE_CLEAR_3);
                            }
                            break;
                        }
                    }
                    // Extends to the left from blockX-3, the first cell outside the [_ _ x] shape.
                    // count carries on from the right scan, so extra blocks on both sides add up.
                    // With blockX = 2 the loop starts at -1 and does not run.
                    for(x=blockX-3; x>=0; x--)
                    {
                        if( colorType ==
                            (game_ChessBoard.chessBoardData[x, blockY].GetComponent<game_BlockUnit>()).colorCode  )
                        {
                            if((game_ChessBoard.chessBoardData[x, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_STANDBY
                              || ((game_ChessBoard.chessBoardData[x, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_FALLING_DONE
                              || ((game_ChessBoard.chessBoardData[x, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR)))
                            {
                                count += 1;
                                (game_ChessBoard.chessBoardData[x, blockY].GetComponent<game_BlockUnit>()).markAsClear();
                                if(count == 1 && (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR )
                                {
                                    (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status = Constants.BLOCK_STATUS_CLEAR_THEN_SMALL_CAN;
                                    //Play sound effect 4
                                    if(soundMaster != null)
                                    {
                                        if(bSound)
                                            soundMaster.playSound(Constants.SOUND_CODE_CLEAR_4);
                                    }
                                }
                                else if(count == 2)
                                {
                                    (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status = Constants.BLOCK_STATUS_CLEAR_THEN_LARGE_CAN;
                                    //Play sound effect 5
                                    if(soundMaster != null)
                                    {
                                        if(bSound)
                                            soundMaster.playSound(Constants.SOUND_CODE_CLEAR_5);
                                    }
                                }
                            }
                            else
                            {
                                //Play sound effect 3
                                if(soundMaster != null)
                                {
                                    if(bSound)
                                        soundMaster.playSound(Constants.SOUND_CODE_CLEAR_3);
                                }
                                break;
                            }
                        }
                        else
                        {
                            //Play sound effect 3
                            if(soundMaster != null)
                            {
                                if(bSound)
                                    soundMaster.playSound(Constants.SOUND_CODE_CLEAR_3);
                            }
                            break;
                        }
                    }
                }
            }
            //Continue to check [ _ x _ ] in a line
            if(!bClearH && blockX>0 && blockX<Constants.NUM_BLOCK_HORIZON-1
            && ( (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).colorCode  ==
                (game_ChessBoard.chessBoardData[blockX-1, blockY].GetComponent<game_BlockUnit>()).colorCode )
                && ( (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).colorCode  ==
                (game_ChessBoard.chessBoardData[blockX+1, blockY].GetComponent<game_BlockUnit>()).colorCode ) )
            {
                // Shape [_ x _] is tried only if [_ _ x] was not accepted. Its guard, blockX>0 and
                // blockX < NUM_BLOCK_HORIZON-1, keeps both neighbours on the board. Both
                // neighbours must pass the same status rule as before.
                if( ((game_ChessBoard.chessBoardData[blockX-1, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_STANDBY
                  || ((game_ChessBoard.chessBoardData[blockX-1, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_FALLING_DONE
                  || ((game_ChessBoard.chessBoardData[blockX-1, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR)))
                  && ( (game_ChessBoard.chessBoardData[blockX+1, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_STANDBY
                  || ((game_ChessBoard.chessBoardData[blockX+1, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_FALLING_DONE
                  || ((game_ChessBoard.chessBoardData[blockX+1, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR) )))
                {
                    // Marks the trigger and both side neighbours; the scans then start just beyond
                    // them.
                    bClearH = true;
                    (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).markAsClear();
                    (game_ChessBoard.chessBoardData[blockX-1, blockY].GetComponent<game_BlockUnit>()).markAsClear();
                    (game_ChessBoard.chessBoardData[blockX+1, blockY].GetComponent<game_BlockUnit>()).markAsClear();
                    count = 0;
                    // Extends to the right from blockX+2. Example: columns 1..5 share a colour and
                    // the trigger is at column 2. [_ _ x] fails because column 0 differs. This
                    // shape takes columns 1..3, the right scan adds 4 and 5 (count 2, LARGE_CAN),
                    // and the left scan stops at once on column 0.
                    for(x=blockX+2; x<Constants.NUM_BLOCK_HORIZON; x++)
                    {
                        if( colorType ==
                            (game_ChessBoard.chessBoardData[x, blockY].GetComponent<game_BlockUnit>()).colorCode  )
                        {
                            if((game_ChessBoard.chessBoardData[x, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_STANDBY
                              || ((game_ChessBoard.chessBoardData[x, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_FALLING_DONE
                              || ((game_ChessBoard.chessBoardData[x, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR)))
                            {
                                count += 1;
                                (game_ChessBoard.chessBoardData[x, blockY].GetComponent<game_BlockUnit>()).markAsClear();
                                if(count == 1 && (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR )
                                {
                                    (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status = Constants.BLOCK_STATUS_CLEAR_THEN_SMALL_CAN;
                                    //Play sound effect 4
                                    if(soundMaster != null)
                                    {
                                        if(bSound)
                                            soundMaster.playSound(Constants.SOUND_CODE_CLEAR_4);
                                    }
                                }
                                else if(count == 2)
                                {
                                    (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status = Constants.BLOCK_STATUS_CLEAR_THEN_LARGE_CAN;
                                    //Play sound effect 5
                                    if(soundMaster != null)
                                    {
                                        if(bSound)
                                            soundMaster.playSound(Constants.SOUND_CODE_CLEAR_5);
                                    }
                                }
                            }
                            else
                            {
                                //Play sound effect 3
                                if(soundMaster != null)
                                {
                                    if(bSound)
                                        soundMaster.playSound(Constants.SOUND_CODE_CLEAR_3);
                                }
                                break;
                            }
                        }
                        else
                        {
                            //Play sound effect 3
                            if(soundMaster != null)
                            {
                                if(bSound)
                                    soundMaster.playSound(Constants.SOUND_CODE_CLEAR_3);
                            }
                            break;
                        }
                    }
                    // Extends to the left from blockX-2, the cell past the left neighbour. It
                    // keeps adding to the count left by the right scan.
                    for(x=blockX-2; x>=0; x--)
                    {
                        if( colorType ==
                            (game_ChessBoard.chessBoardData[x, blockY].GetComponent<game_BlockUnit>()).colorCode  )
                        {
                            if((game_ChessBoard.chessBoardData[x, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_STANDBY
                              || ((game_ChessBoard.chessBoardData[x, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_FALLING_DONE
                              || ((game_ChessBoard.chessBoardData[x, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR)))
                            {
                                count += 1;
                                (game_ChessBoard.chessBoardData[x, blockY].GetComponent<game_BlockUnit>()).markAsClear();
                                if(count == 1 && (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR )
                                {
                                    (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status = Constants.BLOCK_STATUS_CLEAR_THEN_SMALL_CAN;
                                    //Play sound effect 4
                                    if(soundMaster != null)
                                    {
                                        if(bSound)
                                            soundMaster.playSound(Constants.SOUND_CODE_CLEAR_4);
                                    }
                                }
                                else if(count == 2)
                                {
                                    (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status = Constants.BLOCK_STATUS_CLEAR_THEN_LARGE_CAN;
                                    //Play sound effect 5
                                    if(soundMaster != null)
                                    {
                                        if(bSound)
                                            soundMaster.playSound(Constants.SOUND_CODE_CLEAR_5);
                                    }
                                }
                            }
                            else
                            {
                                //Play sound effect 3
                                if(soundMaster != null)
                                {
                                    if(bSound)
                                        soundMaster.playSound(Constants.SOUND_CODE_CLEAR_3);
                                }
                                break;
                            }
                        }
                        else
                        {
                            //Play sound effect 3
                            if(soundMaster != null)
                            {
                                if(bSound)
                                    soundMaster.playSound(Constants.SOUND_CODE_CLEAR_3);
                            }
                            break;
                        }
                    }
                }
            }
            //Continue to check [x _ _] in a line
            if(!bClearH && blockX<Constants.NUM_BLOCK_HORIZON-2
            && ( (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).colorCode  ==
                (game_ChessBoard.chessBoardData[blockX+1, blockY].GetComponent<game_BlockUnit>()).colorCode )
                && ( (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).colorCode  ==
                (game_ChessBoard.chessBoardData[blockX+2, blockY].GetComponent<game_BlockUnit>()).colorCode ) )
            {
                // Shape [x _ _]: the trigger is the left end, with blockX+1 and blockX+2 as
                // partners. It is reached only when neither earlier horizontal shape matched.
                // blockX < NUM_BLOCK_HORIZON-2 keeps blockX+2 on the board.
                if( ((game_ChessBoard.chessBoardData[blockX+1, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_STANDBY
                  || ((game_ChessBoard.chessBoardData[blockX+1, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_FALLING_DONE
                  || ((game_ChessBoard.chessBoardData[blockX+1, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR)))
                  && ( (game_ChessBoard.chessBoardData[blockX+2, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_STANDBY
                  || ((game_ChessBoard.chessBoardData[blockX+2, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_FALLING_DONE
                  || ((game_ChessBoard.chessBoardData[blockX+2, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR) )))
                {
                    // All three are marked, and a later vertical match through the trigger can
                    // still turn it into a cross.
                    bClearH = true;
                    (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).markAsClear();
                    (game_ChessBoard.chessBoardData[blockX+1, blockY].GetComponent<game_BlockUnit>()).markAsClear();
                    (game_ChessBoard.chessBoardData[blockX+2, blockY].GetComponent<game_BlockUnit>()).markAsClear();
                    count = 0;
                    // Extends to the right from blockX+3, past the two partners.
                    for(x=blockX+3; x<Constants.NUM_BLOCK_HORIZON; x++)
                    {
                        if( colorType ==
                            (game_ChessBoard.chessBoardData[x, blockY].GetComponent<game_BlockUnit>()).colorCode  )
                        {
                            if((game_ChessBoard.chessBoardData[x, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_STANDBY
                              || ((game_ChessBoard.chessBoardData[x, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_FALLING_DONE
                              || ((game_ChessBoard.chessBoardData[x, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR)))
                            {
                                count += 1;
                                (game_ChessBoard.chessBoardData[x, blockY].GetComponent<game_BlockUnit>()).markAsClear();
                                if(count == 1 && (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR )
                                {
                                    (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status = Constants.BLOCK_STATUS_CLEAR_THEN_SMALL_CAN;
                                    //Play sound effect 4
                                    if(soundMaster != null)
                                    {
                                        if(bSound)
                                            soundMaster.playSound(Constants.SOUND_CODE_CLEAR_4);
                                    }
                                }
                                else if(count == 2)
                                {
                                    (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status = Constants.BLOCK_STATUS_CLEAR_THEN_LARGE_CAN;
                                    //Play sound effect 5
                                    if(soundMaster != null)
                                    {
                                        if(bSound)
                                            soundMaster.playSound(Constants.SOUND_CODE_CLEAR_5);
                                    }
                                }
                            }
                            else
                            {
                                //Play sound effect 3
                                if(soundMaster != null)
                                {
                                    if(bSound)
                                        soundMaster.playSound(Constants.SOUND_CODE_CLEAR_3);
                                }
                                break;
                            }
                        }
                        else
                        {
                            //Play sound effect 3
                            if(soundMaster != null)
                            {
                                if(bSound)
                                    soundMaster.playSound(Constants.SOUND_CODE_CLEAR_3);
                            }
                            break;
                        }
                    }
                    // Extends to the left from blockX-1, directly beside the trigger. With blockX
                    // = 0 the loop does not run.
                    for(x=blockX-1; x>=0; x--)
                    {
                        if( colorType ==
                            (game_ChessBoard.chessBoardData[x, blockY].GetComponent<game_BlockUnit>()).colorCode  )
                        {
                            if((game_ChessBoard.chessBoardData[x, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_STANDBY
                              || ((game_ChessBoard.chessBoardData[x, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_FALLING_DONE
                              || ((game_ChessBoard.chessBoardData[x, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR)))
                            {
                                count += 1;
                                (game_ChessBoard.chessBoardData[x, blockY].GetComponent<game_BlockUnit>()).markAsClear();
                                if(count == 1 && (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR )
                                {
                                    (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status = Constants.BLOCK_STATUS_CLEAR_THEN_SMALL_CAN;
                                    //Play sound effect 4
                                    if(soundMaster != null)
                                    {
                                        if(bSound)
                                            soundMaster.playSound(Constants.SOUND_CODE_CLEAR_4);
                                    }
                                }
                                else if(count == 2)
                                {
                                    (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status = Constants.BLOCK_STATUS_CLEAR_THEN_LARGE_CAN;
                                    //Play sound effect 5
                                    if(soundMaster != null)
                                    {
                                        if(bSound)
                                            soundMaster.playSound(Constants.SOUND_CODE_CLEAR_5);
                                    }
                                }
                            }
                            else
                            {
                                //Play sound effect 3
                                if(soundMaster != null)
                                {
                                    if(bSound)
                                        soundMaster.playSound(Constants.SOUND_CODE_CLEAR_3);
                                }
                                break;
                            }
                        }
                        else
                        {
                            //Play sound effect 3
                            if(soundMaster != null)
                            {
                                if(bSound)
                                    soundMaster.playSound(Constants.SOUND_CODE_CLEAR_3);
                            }
                            break;
                        }
                    }
                }
            }
            //2 Check verticle (bottom up) also bottom down and combine for case [ _ x _ ]
            if(!bClearV && blockY<Constants.NUM_BLOCK_VERTICLE-2
            && ( (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).colorCode  ==
                (game_ChessBoard.chessBoardData[blockX, blockY+1].GetComponent<game_BlockUnit>()).colorCode )
                && ( (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).colorCode  ==
                (game_ChessBoard.chessBoardData[blockX, blockY+2].GetComponent<game_BlockUnit>()).colorCode ) )
            {
                // Vertical shape with the trigger at the bottom: blockY+1 and blockY+2 above it
                // share the colour and pass the status rule. blockY < NUM_BLOCK_VERTICLE-2 keeps
                // blockY+2 in range.
                if( ((game_ChessBoard.chessBoardData[blockX, blockY+1].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_STANDBY
                  || ((game_ChessBoard.chessBoardData[blockX, blockY+1].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_FALLING_DONE
                  || ((game_ChessBoard.chessBoardData[blockX, blockY+1].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR)))
                  && ( (game_ChessBoard.chessBoardData[blockX, blockY+2].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_STANDBY
                  || ((game_ChessBoard.chessBoardData[blockX, blockY+2].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_FALLING_DONE
                  || ((game_ChessBoard.chessBoardData[blockX, blockY+2].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR) )))
                {
                    // From here on, each vertical branch decides the trigger's status by whether a
                    // horizontal line was also taken.
                    bClearV = true;
                    // Cross case. If a horizontal line was already taken, the trigger becomes
                    // CLEAR_THEN_MEDIUM_CAN and plays the CLEAR_L sound. The exception is a
                    // trigger already holding LARGE_CAN: the else branch then calls markAsClear on
                    // it instead. With no horizontal line, the trigger is just marked. Example:
                    // three across and three up from the same block gives MEDIUM_CAN.
                    if(bClearH && (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status != Constants.BLOCK_STATUS_CLEAR_THEN_LARGE_CAN)
                    {
                        (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status = Constants.BLOCK_STATUS_CLEAR_THEN_MEDIUM_CAN;
                        //Play Sound
                        if(soundMaster != null)
                        {
                            if(bSound)
                                soundMaster.playSound(Constants.SOUND_CODE_CLEAR_L);
                        }
                    }
                    else
                        (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).markAsClear();
                    (game_ChessBoard.chessBoardData[blockX, blockY+1].GetComponent<game_BlockUnit>()).markAsClear();
                    (game_ChessBoard.chessBoardData[blockX, blockY+2].GetComponent<game_BlockUnit>()).markAsClear();
                    // count restarts at 0 for the column. If the trigger is now MEDIUM_CAN, a
                    // first extra block does not make it SMALL_CAN, because that needs status
                    // CLEAR. A second extra block still sets LARGE_CAN.
                    count = 0;
                    // Scans downward from blockY-1, the row below the trigger, with the same
                    // colour and status tests as the row scans.
                    for(y=blockY-1; y>=0; y--)
                    {
                        if( colorType ==
                            (game_ChessBoard.chessBoardData[blockX, y].GetComponent<game_BlockUnit>()).colorCode  )
                        {
                            if((game_ChessBoard.chessBoardData[blockX, y].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_STANDBY
                              || ((game_ChessBoard.chessBoardData[blockX, y].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_FALLING_DONE
                              || ((game_ChessBoard.chessBoardData[blockX, y].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR)))
                            {
                                count ++;
                                (game_ChessBoard.chessBoardData[blockX, y].GetComponent<game_BlockUnit>()).markAsClear();
                                if(count == 1 && (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR )
                                {
                                    (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status = Constants.BLOCK_STATUS_CLEAR_THEN_SMALL_CAN;
                                    //Play sound effect 4
                                    if(soundMaster != null)
                                    {
                                        if(bSound)
                                            soundMaster.playSound(Constants.SOUND_CODE_CLEAR_4);
                                    }
                                }
                                else if(count == 2)
                                {
                                    (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status = Constants.BLOCK_STATUS_CLEAR_THEN_LARGE_CAN;
                                    //Play sound effect 5
                                    if(soundMaster != null)
                                    {
                                        if(bSound)
                                            soundMaster.playSound(Constants.SOUND_CODE_CLEAR_5);
                                    }
                                }
                            }
                            else
                            {
                                //Play sound effect 3
                                if(soundMaster != null)
                                {
                                    if(bSound)
                                        soundMaster.playSound(Constants.SOUND_CODE_CLEAR_3);
                                }
                                break;
                            }
                        }
                        else
                        {
                            //Play sound effect 3
                            if(soundMaster != null)
                            {
                                if(bSound)
                                    soundMaster.playSound(Constants.SOUND_CODE_CLEAR_3);
                            }
                            break;
                        }
                    }
                    // Scans upward from blockY+3, the first row above the shape. count carries
                    // over from the downward scan.
                    for(y=blockY+3; y<Constants.NUM_BLOCK_VERTICLE; y++)
                    {
                        if( colorType ==
                            (game_ChessBoard.chessBoardData[blockX, y].GetComponent<game_BlockUnit>()).colorCode  )
                        {
                            if((game_ChessBoard.chessBoardData[blockX, y].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_STANDBY
                              || ((game_ChessBoard.chessBoardData[blockX, y].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_FALLING_DONE
                              || ((game_ChessBoard.chessBoardData[blockX, y].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR)))
                            {
                                count ++;
                                (game_ChessBoard.chessBoardData[blockX, y].GetComponent<game_BlockUnit>()).markAsClear();
                                if(count == 1 && (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR )
                                {
                                    (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status = Constants.BLOCK_STATUS_CLEAR_THEN_SMALL_CAN;
                                    //Play sound effect 4
                                    if(soundMaster != null)
                                    {
                                        if(bSound)
                                            soundMaster.playSound(Constants.SOUND_CODE_CLEAR_4);
                                    }
                                }
                                else if(count == 2)
                                {
                                    (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status = Constants.BLOCK_STATUS_CLEAR_THEN_LARGE_CAN;
                                    //Play sound effect 5
                                    if(soundMaster != null)
                                    {
                                        if(bSound)
                                            soundMaster.playSound(Constants.SOUND_CODE_CLEAR_5);
                                    }
                                }
                            }
                            else
                            {
                                //Play sound effect 3
                                if(soundMaster != null)
                                {
                                    if(bSound)
                                        soundMaster.playSound(Constants.SOUND_CODE_CLEAR_3);
                                }
                                break;
                            }
                        }
                        else
                        {
                            //Play sound effect 3
                            if(soundMaster != null)
                            {
                                if(bSound)
                                    soundMaster.playSound(Constants.SOUND_CODE_CLEAR_3);
                            }
                            break;
                        }
                    }
                }
            }
            //Continue to check | _ x _ | in a line
            if(!bClearV && blockY>0 && blockY<Constants.NUM_BLOCK_VERTICLE-1
            && ( (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).colorCode  ==
                (game_ChessBoard.chessBoardData[blockX, blockY-1].GetComponent<game_BlockUnit>()).colorCode )
                && ( (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).colorCode  ==
                (game_ChessBoard.chessBoardData[blockX, blockY+1].GetComponent<game_BlockUnit>()).colorCode ) )
            {
                // Vertical middle shape: the trigger sits between blockY-1 and blockY+1. It is
                // tried only when the bottom-end shape was not accepted, and both partners must
                // pass the status rule.
                if( ((game_ChessBoard.chessBoardData[blockX, blockY-1].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_STANDBY
                  || ((game_ChessBoard.chessBoardData[blockX, blockY-1].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_FALLING_DONE
                  || ((game_ChessBoard.chessBoardData[blockX, blockY-1].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR)))
                  && ( (game_ChessBoard.chessBoardData[blockX, blockY+1].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_STANDBY
                  || ((game_ChessBoard.chessBoardData[blockX, blockY+1].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_FALLING_DONE
                  || ((game_ChessBoard.chessBoardData[blockX, blockY+1].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR) )))
                {
                    // Accepting this shape blocks the top-end vertical shape below.
                    bClearV = true;
                    // Same cross rule as the first vertical shape. With a horizontal line through
                    // the trigger it becomes MEDIUM_CAN, unless it already holds LARGE_CAN.
                    if(bClearH && (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status != Constants.BLOCK_STATUS_CLEAR_THEN_LARGE_CAN)
                    {
                        (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status = Constants.BLOCK_STATUS_CLEAR_THEN_MEDIUM_CAN;
                        //Play Sound
                        if(soundMaster != null)
                        {
                            if(bSound)
                                soundMaster.playSound(Constants.SOUND_CODE_CLEAR_L);
                        }
                    }
                    else
                        (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).markAsClear();
                    (game_ChessBoard.chessBoardData[blockX, blockY-1].GetComponent<game_BlockUnit>()).markAsClear();
                    (game_ChessBoard.chessBoardData[blockX, blockY+1].GetComponent<game_BlockUnit>()).markAsClear();
                    count = 0;
                    // Scans downward from blockY-2, below the lower partner.
                    for(y=blockY-2; y>=0; y--)
                    {
                        if( colorType ==
                            (game_ChessBoard.chessBoardData[blockX, y].GetComponent<game_BlockUnit>()).colorCode  )
                        {
                            if((game_ChessBoard.chessBoardData[blockX, y].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_STANDBY
                              || ((game_ChessBoard.chessBoardData[blockX, y].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_FALLING_DONE
                              || ((game_ChessBoard.chessBoardData[blockX, y].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR)))
                            {
                                count ++;
                                (game_ChessBoard.chessBoardData[blockX, y].GetComponent<game_BlockUnit>()).markAsClear();
                                if(count == 1 && (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR )
                                {
                                    (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status = Constants.BLOCK_STATUS_CLEAR_THEN_SMALL_CAN;
                                    //Play sound effect 4
                                    if(soundMaster != null)
                                    {
                                        if(bSound)
                                            soundMaster.playSound(Constants.SOUND_CODE_CLEAR_4);
                                    }
                                }
                                else if(count == 2)
                                {
                                    (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status = Constants.BLOCK_STATUS_CLEAR_THEN_LARGE_CAN;
                                    //Play sound effect 5
                                    if(soundMaster != null)
                                    {
                                        if(bSound)
                                            soundMaster.playSound(Constants.SOUND_CODE_CLEAR_5);
                                    }
                                }
                            }
                            else
                            {
                                //Play sound effect 3
                                if(soundMaster != null)
                                {
                                    if(bSound)
                                        soundMaster.playSound(Constants.SOUND_CODE_CLEAR_3);
                                }
                                break;
                            }
                        }
                        else
                        {
                            //Play sound effect 3
                            if(soundMaster != null)
                            {
                                if(bSound)
                                    soundMaster.playSound(Constants.SOUND_CODE_CLEAR_3);
                            }
                            break;
                        }
                    }
                    // Scans upward from blockY+2, above the upper partner, continuing the count
                    // from the downward scan.
                    for(y=blockY+2; y<Constants.NUM_BLOCK_VERTICLE; y++)
                    {
                        if( colorType ==
                            (game_ChessBoard.chessBoardData[blockX, y].GetComponent<game_BlockUnit>()).colorCode  )
                        {
                            if((game_ChessBoard.chessBoardData[blockX, y].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_STANDBY
                              || ((game_ChessBoard.chessBoardData[blockX, y].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_FALLING_DONE
                              || ((game_ChessBoard.chessBoardData[blockX, y].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR)))
                            {
                                count ++;
                                (game_ChessBoard.chessBoardData[blockX, y].GetComponent<game_BlockUnit>()).markAsClear();
                                if(count == 1 && (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR )
                                {
                                    (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status = Constants.BLOCK_STATUS_CLEAR_THEN_SMALL_CAN;
                                    //Play sound effect 4
                                    if(soundMaster != null)
                                    {
                                        if(bSound)
                                            soundMaster.playSound(Constants.SOUND_CODE_CLEAR_4);
                                    }
                                }
                                else if(count == 2)
                                {
                                    (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status = Constants.BLOCK_STATUS_CLEAR_THEN_LARGE_CAN;
                                    //Play sound effect 5
                                    if(soundMaster != null)
                                    {
                                        if(bSound)
                                            soundMaster.playSound(Constants.SOUND_CODE_CLEAR_5);
                                    }
                                }
                            }
                            else
                            {
                                //Play sound effect 3
                                if(soundMaster != null)
                                {
                                    if(bSound)
                                        soundMaster.playSound(Constants.SOUND_CODE_CLEAR_3);
                                }
                                break;
                            }
                        }
                        else
                        {
                            //Play sound effect 3
                            if(soundMaster != null)
                            {
                                if(bSound)
                                    soundMaster.playSound(Constants.SOUND_CODE_CLEAR_3);
                            }
                            break;
                        }
                    }
                }
            }
            //Continue to check | x _ _ | in a line
            if(!bClearV &&  blockY>1
            && ( (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).colorCode  ==
                (game_ChessBoard.chessBoardData[blockX, blockY-1].GetComponent<game_BlockUnit>()).colorCode )
                && ( (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).colorCode  ==
                (game_ChessBoard.chessBoardData[blockX, blockY-2].GetComponent<game_BlockUnit>()).colorCode ) )
            {
                // Vertical shape with the trigger at the top: blockY-1 and blockY-2 are below it.
                // blockY>1 keeps both rows in range. It is reached only if neither other vertical
                // shape matched.
                if( ((game_ChessBoard.chessBoardData[blockX, blockY-1].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_STANDBY
                  || ((game_ChessBoard.chessBoardData[blockX, blockY-1].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_FALLING_DONE
                  || ((game_ChessBoard.chessBoardData[blockX, blockY-1].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR)))
                  && ( (game_ChessBoard.chessBoardData[blockX, blockY-2].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_STANDBY
                  || ((game_ChessBoard.chessBoardData[blockX, blockY-2].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_FALLING_DONE
                  || ((game_ChessBoard.chessBoardData[blockX, blockY-2].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR) )))
                {
                    // This is the last shape tried, so after this branch the result is final.
                    bClearV = true;
                    // Cross rule again: a horizontal line through the trigger makes it MEDIUM_CAN,
                    // unless it is already LARGE_CAN.
                    if(bClearH && (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status != Constants.BLOCK_STATUS_CLEAR_THEN_LARGE_CAN)
                    {
                        (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status = Constants.BLOCK_STATUS_CLEAR_THEN_MEDIUM_CAN;
                        //Play Sound
                        if(soundMaster != null)
                        {
                            if(bSound)
                                soundMaster.playSound(Constants.SOUND_CODE_CLEAR_L);
                        }
                    }
                    else
                        (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).markAsClear();
                    (game_ChessBoard.chessBoardData[blockX, blockY-1].GetComponent<game_BlockUnit>()).markAsClear();
                    (game_ChessBoard.chessBoardData[blockX, blockY-2].GetComponent<game_BlockUnit>()).markAsClear();
                    count = 0;
                    // Scans downward from blockY-3, past the two partners below.
                    for(y=blockY-3; y>=0; y--)
                    {
                        if( colorType ==
                            (game_ChessBoard.chessBoardData[blockX, y].GetComponent<game_BlockUnit>()).colorCode  )
                        {
                            if((game_ChessBoard.chessBoardData[blockX, y].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_STANDBY
                              || ((game_ChessBoard.chessBoardData[blockX, y].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_FALLING_DONE
                              || ((game_ChessBoard.chessBoardData[blockX, y].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR)))
                            {
                                count ++;
                                (game_ChessBoard.chessBoardData[blockX, y].GetComponent<game_BlockUnit>()).markAsClear();
                                if(count == 1 && (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR )
                                {
                                    (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status = Constants.BLOCK_STATUS_CLEAR_THEN_SMALL_CAN;
                                    //Play sound effect 4
                                    if(soundMaster != null)
                                    {
                                        if(bSound)
                                            soundMaster.playSound(Constants.SOUND_CODE_CLEAR_4);
                                    }
                                }
                                else if(count == 2)
                                {
                                    (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status = Constants.BLOCK_STATUS_CLEAR_THEN_LARGE_CAN;
                                    //Play sound effect 5
                                    if(soundMaster != null)
                                    {
                                        if(bSound)
                                            soundMaster.playSound(Constants.SOUND_CODE_CLEAR_5);
                                    }
                                }
                            }
                            else
                            {
                                //Play sound effect 3
                                if(soundMaster != null)
                                {
                                    if(bSound)
                                        soundMaster.playSound(Constants.SOUND_CODE_CLEAR_3);
                                }
                                break;
                            }
                        }
                        else
                        {
                            //Play sound effect 3
                            if(soundMaster != null)
                            {
                                if(bSound)
                                    soundMaster.playSound(Constants.SOUND_CODE_CLEAR_3);
                            }
                            break;
                        }
                    }
                    // Scans upward from blockY+1, directly above the trigger. With blockY in the
                    // top row the loop does not run.
                    for(y=blockY+1; y<Constants.NUM_BLOCK_VERTICLE; y++)
                    {
                        if( colorType ==
                            (game_ChessBoard.chessBoardData[blockX, y].GetComponent<game_BlockUnit>()).colorCode  )
                        {
                            if((game_ChessBoard.chessBoardData[blockX, y].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_STANDBY
                              || ((game_ChessBoard.chessBoardData[blockX, y].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_FALLING_DONE
                              || ((game_ChessBoard.chessBoardData[blockX, y].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR)))
                            {
                                count ++;
                                (game_ChessBoard.chessBoardData[blockX, y].GetComponent<game_BlockUnit>()).markAsClear();
                                if(count == 1 && (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR )
                                {
                                    (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status = Constants.BLOCK_STATUS_CLEAR_THEN_SMALL_CAN;
                                    //Play sound effect 4
                                    if(soundMaster != null)
                                    {
                                        if(bSound)
                                            soundMaster.playSound(Constants.SOUND_CODE_CLEAR_4);
                                    }
                                }
                                else if(count == 2)
                                {
                                    (game_ChessBoard.chessBoardData[blockX, blockY].GetComponent<game_BlockUnit>()).status = Constants.BLOCK_STATUS_CLEAR_THEN_LARGE_CAN;
                                    //Play sound effect 5
                                    if(soundMaster != null)
                                    {
                                        if(bSound)
                                            soundMaster.playSound(Constants.SOUND_CODE_CLEAR_5);
                                    }
                                }
                            }
                            else
                            {
                                //Play sound effect 3
                                if(soundMaster != null)
                                {
                                    if(bSound)
                                        soundMaster.playSound(Constants.SOUND_CODE_CLEAR_3);
                                }
                                break;
                            }
                        }
                        else
                        {
                            //Play sound effect 3
                            if(soundMaster != null)
                            {
                                if(bSound)
                                    soundMaster.playSound(Constants.SOUND_CODE_CLEAR_3);
                            }
                            break;
                        }
                    }
                }
            }
            // True when at least one horizontal or vertical line was accepted. A false result
            // means this call marked no block at all.
            bool bRes = ((bClearH || bClearV)) ? true : false;
            return bRes;
        }
        // Reached only when the trigger's colorCode is negative.
        return false;
    }

    /// <summary>
    /// Resolves every block marked CLEAR or CLEAR_SPECIAL in one pass. Live blocks above drop into
    /// marked cells, and cells that nothing can fill are cleared and respawned. Stuck blocks are
    /// re-checked first and bHasDelayClear is refreshed. If a ROOT-gravity block exists anywhere,
    /// the whole pass goes to doClearBlockWithRoot; otherwise the plain column gravity below runs.
    /// </summary>
    public void doClearBlock()
    {
        // Runs before the root scan and the drop pass, so markAsStuckResume reaches freed stuck
        // blocks before this pass reads any status.
        preCheckStuckBlock();
        int x;
        int y;
        bool bHasRoot = false;
        // Full-board scan for a ROOT-gravity block. Finding even one sends the whole pass down the
        // root-aware path, even if that root's column has no marked cells.
        for(x=0;x<Constants.NUM_BLOCK_HORIZON; x++)
        {
            for(y=0; y<Constants.NUM_BLOCK_VERTICLE; y++)
            {
                if((game_ChessBoard.chessBoardData[x, y].GetComponent<game_BlockUnit>()).typeGravity == Constants.BLOCK_GRAVITY_TYPE_ROOT)
                    bHasRoot = true;
            }
        }
        // Called on every pass before any clear call. This way the bHasDelayClear passed below
        // reflects the special effects on the board now, not those of an earlier pass.
        checkHasSpecialClear();
        if(!bHasRoot)
        {
            bool bFallingDone;
            // Rows are walked from y = 0 upward, so each marked cell is filled from the nearest
            // live block above it. When a block drops, the marked block it displaces takes the
            // higher row. The outer loop then meets that marked block again when it reaches that
            // row.
            for(y=0; y<Constants.NUM_BLOCK_VERTICLE; y++)
            {
                for(x=0; x<Constants.NUM_BLOCK_HORIZON; x++)
                {
                    int iStatus = ((game_ChessBoard.chessBoardData[x, y].GetComponent<game_BlockUnit>()).status);
                    // CLEAR and CLEAR_SPECIAL are handled the same way here; any other status is
                    // left in place.
                    if(iStatus == Constants.BLOCK_STATUS_CLEAR || iStatus == Constants.BLOCK_STATUS_CLEAR_SPECIAL)
                    {
                        bFallingDone = false;
                        // y_alt searches upward in the same column for the first block that can
                        // drop. Blocks that are FALLING_REPLACE, CLEAR or CLEAR_SPECIAL are passed
                        // over, so a run of marked blocks is skipped in one search.
                        int y_alt = y+1;
                        for(; y_alt<Constants.NUM_BLOCK_VERTICLE; y_alt++)
                        {
                            if((game_ChessBoard.chessBoardData[x, y_alt].GetComponent<game_BlockUnit>()).status != Constants.BLOCK_STATUS_FALLING_REPLACE
                            && (game_ChessBoard.chessBoardData[x, y_alt].GetComponent<game_BlockUnit>()).status != Constants.BLOCK_STATUS_CLEAR
                            && (game_ChessBoard.chessBoardData[x, y_alt].GetComponent<game_BlockUnit>()).status != Constants.BLOCK_STATUS_CLEAR_SPECIAL)
                            {
                                (game_ChessBoard.chessBoardData[x, y_alt].GetComponent<game_BlockUnit>()).fallToPosition(x, y);
                                // After fallToPosition the two array entries are swapped so the
                                // grid matches the new layout. The dropping block now sits at (x,
                                // y) and the marked block at (x, y_alt). Without the swap, later
                                // tests in this pass would read the old positions.
                                GameObject gameBlock = game_ChessBoard.chessBoardData[x, y_alt];
                                game_ChessBoard.chessBoardData[x, y_alt] = game_ChessBoard.chessBoardData[x, y];
                                game_ChessBoard.chessBoardData[x, y] = gameBlock;
                                bFallingDone = true;
                                // Only one block drops per visit. The displaced marked block is
                                // handled when the outer loop reaches row y_alt.
                                break;
                            }
                        }
                        // Nothing above can drop, so this cell and every marked cell above it are
                        // cleared with respawn. irank is NUM_BLOCK_VERTICLE - y, the number of
                        // rows from y to the top. Trace with five rows, marked at rows 1 and 2 and
                        // live at 3 and 4: at y = 1 block 3 drops, at y = 2 block 4 drops, and at
                        // y = 3 rows 3 and 4 respawn with irank 2.
                        if(!bFallingDone)
                        {
                            /*----- CLEAR -----*/
                            int irank = Constants.NUM_BLOCK_VERTICLE - y;
                            //Clear the first found don't wait
                            (game_ChessBoard.chessBoardData[x, y].GetComponent<game_BlockUnit>()).clearBlockThenRespawn(x, y, irank, bHasDelayClear);
                            //Clear other above waiting group with first
                            y_alt = y+1;
                            // Each remaining marked block above gets the same irank as the first,
                            // not a rank from its own row.
                            for(; y_alt<Constants.NUM_BLOCK_VERTICLE; y_alt++)
                            {
                                if((game_ChessBoard.chessBoardData[x, y_alt].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR
                                || (game_ChessBoard.chessBoardData[x, y_alt].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR_SPECIAL)
                                    (game_ChessBoard.chessBoardData[x, y_alt].GetComponent<game_BlockUnit>()).clearBlockThenRespawn(x, y_alt, irank, bHasDelayClear);
                            }
                        }
                    }
                }
            }
        }
        else
        {
            doClearBlockWithRoot();
        }
    }

    /// <summary>
    /// Root-aware drop pass, used by doClearBlock whenever a ROOT-gravity block is on the board. If
    /// no root is above a marked cell, that column works as in doClearBlock. If a root is higher
    /// up, blocks can only drop from between the cell and the root, and a cell nothing can fill is
    /// cleared with clearBlock, without respawn. If the root is directly above, a diagonal block
    /// may slide in instead, or the block is marked stuck.
    /// </summary>
    private void doClearBlockWithRoot()
    {
        //Do find down from bottom
        int x;
        int y;
        int z;
        GameObject gameBlock;
        bool bHasRoot = false;
        bool bFallingDone = false;
        bool bDoSpecial;
        // Same bottom-up order as doClearBlock, so marked blocks displaced upward or diagonally
        // are visited again at their new rows.
        for(y=0; y<Constants.NUM_BLOCK_VERTICLE; y++)
        {
            for(x=0; x<Constants.NUM_BLOCK_HORIZON; x++)
            {
                int iStatus = ((game_ChessBoard.chessBoardData[x, y].GetComponent<game_BlockUnit>()).status);
                if(iStatus == Constants.BLOCK_STATUS_CLEAR || iStatus == Constants.BLOCK_STATUS_CLEAR_SPECIAL)
                {
                    //case 1 find root above, stuck until clear it
                    bHasRoot = false;
                    // Scans the whole column above for a ROOT block. bHasRoot can only become true
                    // when at least one row above y exists, which also keeps the (x, y+1) reads
                    // below inside the grid.
                    for(z=y+1; z<Constants.NUM_BLOCK_VERTICLE; z++)
                    {
                        if((game_ChessBoard.chessBoardData[x, z].GetComponent<game_BlockUnit>()).typeGravity == Constants.BLOCK_GRAVITY_TYPE_ROOT)
                        {
                            bHasRoot = true;
                            break;
                        }
                    }
                    if(bHasRoot)
                    {
                        //Check if [x,y+1] = blockRoot, then  [x,y] can't resume any more
                        if((game_ChessBoard.chessBoardData[x, y+1].GetComponent<game_BlockUnit>()).typeGravity == Constants.BLOCK_GRAVITY_TYPE_ROOT)
                        {
                            // bDoSpecial records that both upward paths are blocked. The test
                            // matches the one in preCheckStuckBlock. At the left edge only (x+1,
                            // y+1) is checked, at the right edge only (x-1, y+1), and elsewhere
                            // both diagonals must be roots.
                            bDoSpecial = false;
                            //Check if [x+1,y+1] = blockRoot, then  [x,y] can't swap to left or right
                            if(x == 0)
                            {
                                // Left edge: there is no left diagonal, so a root at (x+1, y+1)
                                // alone blocks this cell.
                                if((game_ChessBoard.chessBoardData[x+1, y+1].GetComponent<game_BlockUnit>()).typeGravity == Constants.BLOCK_GRAVITY_TYPE_ROOT)
                                {
                                    // Fully blocked: markAsStuck, then clearBlock with no respawn.
                                    // preCheckStuckBlock is where blocks of type BLOCK_TYPE_STUCK
                                    // later get markAsStuckResume once their path opens.
                                    bDoSpecial = true;
                                    (game_ChessBoard.chessBoardData[x, y].GetComponent<game_BlockUnit>()).markAsStuck();
                                    (game_ChessBoard.chessBoardData[x, y].GetComponent<game_BlockUnit>()).clearBlock(bHasDelayClear);
                                }
                            }
                            else if(x == Constants.NUM_BLOCK_HORIZON-1)
                            {
                                // Right edge: there is no right diagonal, so a root at (x-1, y+1)
                                // alone blocks this cell.
                                if((game_ChessBoard.chessBoardData[x-1, y+1].GetComponent<game_BlockUnit>()).typeGravity == Constants.BLOCK_GRAVITY_TYPE_ROOT)
                                {
                                    bDoSpecial = true;
                                    (game_ChessBoard.chessBoardData[x, y].GetComponent<game_BlockUnit>()).markAsStuck();
                                    (game_ChessBoard.chessBoardData[x, y].GetComponent<game_BlockUnit>()).clearBlock(bHasDelayClear);
                                }
                            }
                            else
                            {
                                // Interior column: both diagonals above must be roots before the
                                // block is treated as stuck. One open diagonal is enough to try a
                                // slide.
                                if((game_ChessBoard.chessBoardData[x+1, y+1].GetComponent<game_BlockUnit>()).typeGravity == Constants.BLOCK_GRAVITY_TYPE_ROOT
                                && (game_ChessBoard.chessBoardData[x-1, y+1].GetComponent<game_BlockUnit>()).typeGravity == Constants.BLOCK_GRAVITY_TYPE_ROOT)
                                {
                                    bDoSpecial = true;
                                    (game_ChessBoard.chessBoardData[x, y].GetComponent<game_BlockUnit>()).markAsStuck();
                                    (game_ChessBoard.chessBoardData[x, y].GetComponent<game_BlockUnit>()).clearBlock(bHasDelayClear);
                                }
                            }
                            if(!bDoSpecial)
                            {
                                // Random.Range with int arguments excludes the upper bound, so
                                // irand is 0 or 1. Each diagonal is tried first about half the
                                // time, and neither side is always preferred.
                                int irand = UnityEngine.Random.Range(0,2);
                                bFallingDone = false;
                                // A diagonal source must not be a root and must not be CLEAR,
                                // CLEAR_SPECIAL, FALLING_REPLACE or FALLING. The FALLING exclusion
                                // is stricter than for the straight drops, which do not test it.
                                if(irand == 0)
                                {
                                    //Check [x-1,y+1]
                                    if(!bFallingDone && x>0 &&
                                    (game_ChessBoard.chessBoardData[x-1, y+1].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT
                                    && (game_ChessBoard.chessBoardData[x-1, y+1].GetComponent<game_BlockUnit>()).status != Constants.BLOCK_STATUS_CLEAR
                                    && (game_ChessBoard.chessBoardData[x-1, y+1].GetComponent<game_BlockUnit>()).status != Constants.BLOCK_STATUS_CLEAR_SPECIAL
                                    && (game_ChessBoard.chessBoardData[x-1, y+1].GetComponent<game_BlockUnit>()).status != Constants.BLOCK_STATUS_FALLING_REPLACE
                                    && (game_ChessBoard.chessBoardData[x-1, y+1].GetComponent<game_BlockUnit>()).status != Constants.BLOCK_STATUS_FALLING )
                                    {
                                        (game_ChessBoard.chessBoardData[x-1, y+1].GetComponent<game_BlockUnit>()).moveToPosition(x, y);
                                        // A diagonal slide uses moveToPosition rather than
                                        // fallToPosition. The swap then puts the marked block at
                                        // the diagonal cell in row y+1, where the outer loop
                                        // reaches it on the next row.
                                        gameBlock = game_ChessBoard.chessBoardData[x-1, y+1];
                                        game_ChessBoard.chessBoardData[x-1, y+1] = game_ChessBoard.chessBoardData[x, y];
                                        game_ChessBoard.chessBoardData[x, y] = gameBlock;
                                        // bFallingDone stops the other diagonal from also sliding
                                        // into the same cell.
                                        bFallingDone = true;
                                    }
                                    //Check [x+1,y+1]
                                    if(!bFallingDone && x<Constants.NUM_BLOCK_HORIZON-1 &&
                                    (game_ChessBoard.chessBoardData[x+1, y+1].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT
                                    && (game_ChessBoard.chessBoardData[x+1, y+1].GetComponent<game_BlockUnit>()).status != Constants.BLOCK_STATUS_CLEAR
                                    && (game_ChessBoard.chessBoardData[x+1, y+1].GetComponent<game_BlockUnit>()).status != Constants.BLOCK_STATUS_CLEAR_SPECIAL
                                    && (game_ChessBoard.chessBoardData[x+1, y+1].GetComponent<game_BlockUnit>()).status != Constants.BLOCK_STATUS_FALLING_REPLACE
                                    && (game_ChessBoard.chessBoardData[x+1, y+1].GetComponent<game_BlockUnit>()).status != Constants.BLOCK_STATUS_FALLING )
                                    {
                                        (game_ChessBoard.chessBoardData[x+1, y+1].GetComponent<game_BlockUnit>()).moveToPosition(x, y);
                                        gameBlock = game_ChessBoard.chessBoardData[x+1, y+1];
                                        game_ChessBoard.chessBoardData[x+1, y+1] = game_ChessBoard.chessBoardData[x, y];
                                        game_ChessBoard.chessBoardData[x, y] = gameBlock;
                                        bFallingDone = true;
                                    }
                                }
                                else
                                {
                                    //Check [x+1,y+1]
                                    if(!bFallingDone && x<Constants.NUM_BLOCK_HORIZON-1 &&
                                    (game_ChessBoard.chessBoardData[x+1, y+1].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT
                                    && (game_ChessBoard.chessBoardData[x+1, y+1].GetComponent<game_BlockUnit>()).status != Constants.BLOCK_STATUS_CLEAR
                                    && (game_ChessBoard.chessBoardData[x+1, y+1].GetComponent<game_BlockUnit>()).status != Constants.BLOCK_STATUS_CLEAR_SPECIAL
                                    && (game_ChessBoard.chessBoardData[x+1, y+1].GetComponent<game_BlockUnit>()).status != Constants.BLOCK_STATUS_FALLING_REPLACE
                                    && (game_ChessBoard.chessBoardData[x+1, y+1].GetComponent<game_BlockUnit>()).status != Constants.BLOCK_STATUS_FALLING )
                                    {
                                        (game_ChessBoard.chessBoardData[x+1, y+1].GetComponent<game_BlockUnit>()).moveToPosition(x, y);
                                        // Same slide as the branch above, with the right diagonal
                                        // tried first and the left one as fallback.
                                        gameBlock = game_ChessBoard.chessBoardData[x+1, y+1];
                                        game_ChessBoard.chessBoardData[x+1, y+1] = game_ChessBoard.chessBoardData[x, y];
                                        game_ChessBoard.chessBoardData[x, y] = gameBlock;
                                        bFallingDone = true;
                                    }
                                    //Check [x-1,y+1]
                                    if(!bFallingDone && x>0 &&
                                    (game_ChessBoard.chessBoardData[x-1, y+1].GetComponent<game_BlockUnit>()).typeGravity != Constants.BLOCK_GRAVITY_TYPE_ROOT
                                    && (game_ChessBoard.chessBoardData[x-1, y+1].GetComponent<game_BlockUnit>()).status != Constants.BLOCK_STATUS_CLEAR
                                    && (game_ChessBoard.chessBoardData[x-1, y+1].GetComponent<game_BlockUnit>()).status != Constants.BLOCK_STATUS_CLEAR_SPECIAL
                                    && (game_ChessBoard.chessBoardData[x-1, y+1].GetComponent<game_BlockUnit>()).status != Constants.BLOCK_STATUS_FALLING_REPLACE
                                    && (game_ChessBoard.chessBoardData[x-1, y+1].GetComponent<game_BlockUnit>()).status != Constants.BLOCK_STATUS_FALLING )
                                    {
                                        (game_ChessBoard.chessBoardData[x-1, y+1].GetComponent<game_BlockUnit>()).moveToPosition(x, y);
                                        gameBlock = game_ChessBoard.chessBoardData[x-1, y+1];
                                        game_ChessBoard.chessBoardData[x-1, y+1] = game_ChessBoard.chessBoardData[x, y];
                                        game_ChessBoard.chessBoardData[x, y] = gameBlock;
                                        bFallingDone = true;
                                    }
                                }
                                // Neither diagonal could slide in, so the block is cleared with
                                // clearBlock and no respawn. Unlike the fully blocked case, it is
                                // not marked stuck.
                                if(!bFallingDone)
                                {
                                    (game_ChessBoard.chessBoardData[x, y].GetComponent<game_BlockUnit>()).clearBlock(bHasDelayClear);
                                }
                            }
                        }
                        else
                        {
                            //Check all above this block until can't found root again, do fall to down
                            bFallingDone = false;
                            //get the up level blocks to our level
                            for(z=y+1; z<Constants.NUM_BLOCK_VERTICLE; z++)
                            {
                                // The root is higher up: only blocks between y and the root may
                                // drop. The search stops at the root, so no block above the root
                                // is ever pulled through it.
                                if((game_ChessBoard.chessBoardData[x, z].GetComponent<game_BlockUnit>()).typeGravity == Constants.BLOCK_GRAVITY_TYPE_ROOT)
                                {
                                    break;
                                }
                                else
                                {
                                    if((game_ChessBoard.chessBoardData[x, z].GetComponent<game_BlockUnit>()).status != Constants.BLOCK_STATUS_FALLING_REPLACE
                                    && (game_ChessBoard.chessBoardData[x, z].GetComponent<game_BlockUnit>()).status != Constants.BLOCK_STATUS_CLEAR
                                    && (game_ChessBoard.chessBoardData[x, z].GetComponent<game_BlockUnit>()).status != Constants.BLOCK_STATUS_CLEAR_SPECIAL)
                                    {
                                        (game_ChessBoard.chessBoardData[x, z].GetComponent<game_BlockUnit>()).fallToPosition(x, y);
                                        gameBlock = game_ChessBoard.chessBoardData[x, z];
                                        game_ChessBoard.chessBoardData[x, z] = game_ChessBoard.chessBoardData[x, y];
                                        game_ChessBoard.chessBoardData[x, y] = gameBlock;
                                        bFallingDone = true;
                                        break;
                                    }
                                }
                            }
                            // No block below the root could drop, so the cell is cleared with
                            // clearBlock and no respawn, as in the other root cases.
                            if(!bFallingDone)
                            {
                                (game_ChessBoard.chessBoardData[x, y].GetComponent<game_BlockUnit>()).clearBlock(bHasDelayClear);
                            }
                        }
                    }
                    else
                    {
                        //case 2 do the normal
                        bFallingDone = false;
                        //get the up level blocks to our level
                        for(z=y+1; z<Constants.NUM_BLOCK_VERTICLE; z++)
                        {
                            // No root above: same drop logic as doClearBlock, including passing
                            // over FALLING_REPLACE, CLEAR and CLEAR_SPECIAL blocks.
                            if((game_ChessBoard.chessBoardData[x, z].GetComponent<game_BlockUnit>()).status != Constants.BLOCK_STATUS_FALLING_REPLACE
                            && (game_ChessBoard.chessBoardData[x, z].GetComponent<game_BlockUnit>()).status != Constants.BLOCK_STATUS_CLEAR
                            && (game_ChessBoard.chessBoardData[x, z].GetComponent<game_BlockUnit>()).status != Constants.BLOCK_STATUS_CLEAR_SPECIAL)
                            {
                                (game_ChessBoard.chessBoardData[x, z].GetComponent<game_BlockUnit>()).fallToPosition(x, y);
                                gameBlock = game_ChessBoard.chessBoardData[x, z];
                                game_ChessBoard.chessBoardData[x, z] = game_ChessBoard.chessBoardData[x, y];
                                game_ChessBoard.chessBoardData[x, y] = gameBlock;
                                bFallingDone = true;
                                break;
                            }
                        }
                        // irank is NUM_BLOCK_VERTICLE - y as in doClearBlock, so a marked cell in
                        // the top row gets 1.
                        if(!bFallingDone)
                        {
                            /*----- CLEAR -----*/
                            int irank = Constants.NUM_BLOCK_VERTICLE - y;
                            //Clear the first found don't wait
                            (game_ChessBoard.chessBoardData[x, y].GetComponent<game_BlockUnit>()).clearBlockThenRespawn(x, y, irank, bHasDelayClear);
                            //Clear other above waiting group with first
                            for(z=y+1; z<Constants.NUM_BLOCK_VERTICLE; z++)
                            {
                                // The other marked blocks above share this irank and are respawned
                                // with it.
                                if((game_ChessBoard.chessBoardData[x, z].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR
                                || (game_ChessBoard.chessBoardData[x, z].GetComponent<game_BlockUnit>()).status == Constants.BLOCK_STATUS_CLEAR_SPECIAL)
                                    (game_ChessBoard.chessBoardData[x, z].GetComponent<game_BlockUnit>()).clearBlockThenRespawn(x, z, irank, bHasDelayClear);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Releases stuck blocks whose way down has opened. For each block of type BLOCK_TYPE_STUCK it
    /// applies the test doClearBlockWithRoot uses to mark a block stuck: a root directly above,
    /// plus roots on the diagonal above (one side at an edge, both sides elsewhere). If that still
    /// holds, the block is left alone. In every other case markAsStuckResume is called.
    /// </summary>
    private void preCheckStuckBlock()
    {
        for(int x=0; x<Constants.NUM_BLOCK_HORIZON; x++)
        {
            for(int y=0; y<Constants.NUM_BLOCK_VERTICLE; y++)
            {
                if((game_ChessBoard.chessBoardData[x, y].GetComponent<game_BlockUnit>()).type == Constants.BLOCK_TYPE_STUCK)
                {
                    // A root directly above is not enough to keep the block stuck; the diagonals
                    // decide. If (x, y+1) is not a root, the final else resumes the block at once.
                    if((game_ChessBoard.chessBoardData[x, y+1].GetComponent<game_BlockUnit>()).typeGravity == Constants.BLOCK_GRAVITY_TYPE_ROOT)
                    {
                        // Left edge: only the right diagonal can block.
                        if(x==0)
                        {
                            if((game_ChessBoard.chessBoardData[x+1, y+1].GetComponent<game_BlockUnit>()).typeGravity == Constants.BLOCK_GRAVITY_TYPE_ROOT)
                            {
                                // continue only moves on to the next y; this block stays stuck and
                                // the rest of the board is still scanned.
                                continue;
                            }
                            else
                            {
                                (game_ChessBoard.chessBoardData[x, y].GetComponent<game_BlockUnit>()).markAsStuckResume();
                            }
                        }
                        else if(x==Constants.NUM_BLOCK_HORIZON-1)
                        {
                            // Right edge: only the left diagonal can block.
                            if((game_ChessBoard.chessBoardData[x-1, y+1].GetComponent<game_BlockUnit>()).typeGravity == Constants.BLOCK_GRAVITY_TYPE_ROOT)
                            {
                                continue;
                            }
                            else
                            {
                                (game_ChessBoard.chessBoardData[x, y].GetComponent<game_BlockUnit>()).markAsStuckResume();
                            }
                        }
                        else
                        {
                            // Interior column: the block stays stuck only while both diagonals
                            // above are roots. One freed side resumes it.
                            if((game_ChessBoard.chessBoardData[x+1, y+1].GetComponent<game_BlockUnit>()).typeGravity == Constants.BLOCK_GRAVITY_TYPE_ROOT
                            && (game_ChessBoard.chessBoardData[x-1, y+1].GetComponent<game_BlockUnit>()).typeGravity == Constants.BLOCK_GRAVITY_TYPE_ROOT)
                            {
                                continue;
                            }
                            else
                            {
                                (game_ChessBoard.chessBoardData[x, y].GetComponent<game_BlockUnit>()).markAsStuckResume();
                            }
                        }
                    }
                    else
                    {
                         (game_ChessBoard.chessBoardData[x, y].GetComponent<game_BlockUnit>()).markAsStuckResume();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Scans the board and stops at the first block whose clearEffect is one of the five line or
    /// box-bomb kinds. Only clearEffect is read, not status, so a special block counts whether or
    /// not it has been marked for clearing.
    /// </summary>
    private void checkHasSpecialClear()
    {
        for(int x=0; x<Constants.NUM_BLOCK_HORIZON; x++)
        {
            for(int y=0; y<Constants.NUM_BLOCK_VERTICLE; y++)
            {
                // Plain colour effects are not listed here, so they leave the flag false.
                if((game_ChessBoard.chessBoardData[x, y].GetComponent<game_BlockUnit>()).clearEffect == Constants.BLOCK_CLEAR_EFFECT_VERTICLE_LINE
                || (game_ChessBoard.chessBoardData[x, y].GetComponent<game_BlockUnit>()).clearEffect == Constants.BLOCK_CLEAR_EFFECT_HORIZON_LINE
                || (game_ChessBoard.chessBoardData[x, y].GetComponent<game_BlockUnit>()).clearEffect == Constants.BLOCK_CLEAR_EFFECT_BOX_BOMB
                || (game_ChessBoard.chessBoardData[x, y].GetComponent<game_BlockUnit>()).clearEffect == Constants.BLOCK_CLEAR_EFFECT_BOX_BOMB_AND_VERTICLE
                || (game_ChessBoard.chessBoardData[x, y].GetComponent<game_BlockUnit>()).clearEffect == Constants.BLOCK_CLEAR_EFFECT_BOX_BOMB_AND_HORIZON)
                {
                    // The early return leaves the flag true for the whole doClearBlock pass that
                    // called this.
                    bHasDelayClear=true;
                    return;
                }
            }
        }
        // Reached only after every cell was checked. The flag from an earlier pass is cleared here
        // once the last special block is gone.
        bHasDelayClear=false;
    }

}
