/*
 * Pairs a block with one adjacent block of type BLOCK_TYPE_CAN on the shared game_ChessBoard grid
 * and marks both for an upgrade. checkCanBlockCombine reads the game_BlockUnit component of each
 * cell in game_ChessBoard.chessBoardData. It compares the typeClear values of the two blocks and
 * calls markAsUpgrade on both. Main has no body, so the grid scan is where this class does its
 * work.
 */
using UnityEngine;

/// <summary>
/// Marked serializable so Unity can store an instance of this logic as field data.
/// </summary>
[System.Serializable]
public class gameLogic_Can : gameLogic
{
    /// <summary>
    /// Looks at neighbours in a fixed order: blockX - 1, blockX + 1, blockY + 1, then blockY - 1.
    /// It pairs with the first one that is a CAN and is not in BLOCK_STATUS_CLEAR, so at most one
    /// pair is marked per call. The block at (blockX, blockY) is not checked for its own type or
    /// status.
    /// </summary>
    public override bool checkCanBlockCombine(int blockX, int blockY)
    {
        // The bounds test comes first, and && short-circuits, so at blockX = 0 the cell at index
        // -1 is never read. The same guard pattern protects each of the later branches.
        if(blockX > 0
        && ((game_BlockUnit)game_ChessBoard.chessBoardData[blockX - 1, blockY].GetComponent(typeof(game_BlockUnit))).type == Constants.BLOCK_TYPE_CAN 
        && ((game_BlockUnit)game_ChessBoard.chessBoardData[blockX - 1, blockY].GetComponent(typeof(game_BlockUnit))).status != Constants.BLOCK_STATUS_CLEAR){
            // The block with the larger typeClear gets the other's typeClear - 1, and the other
            // gets 0. For example, with neighbour 3 and current 2, the neighbour gets 1 and the
            // current block gets 0. On a tie (2 and 2) the else branch runs, so the current block
            // gets 1 and the neighbour gets 0. Both values are read before either markAsUpgrade
            // call, and the second call always passes 0.
            if(((game_BlockUnit)game_ChessBoard.chessBoardData[blockX - 1, blockY].GetComponent(typeof(game_BlockUnit))).typeClear 
            > ((game_BlockUnit)game_ChessBoard.chessBoardData[blockX, blockY].GetComponent(typeof(game_BlockUnit))).typeClear){
                ((game_BlockUnit)game_ChessBoard.chessBoardData[blockX - 1, blockY].GetComponent(typeof(game_BlockUnit))).markAsUpgrade(((game_BlockUnit)game_ChessBoard.chessBoardData[blockX, blockY].GetComponent(typeof(game_BlockUnit))).typeClear-1);
                ((game_BlockUnit)game_ChessBoard.chessBoardData[blockX, blockY].GetComponent(typeof(game_BlockUnit))).markAsUpgrade(0);
            }
            else{
                ((game_BlockUnit)game_ChessBoard.chessBoardData[blockX, blockY].GetComponent(typeof(game_BlockUnit))).markAsUpgrade(((game_BlockUnit)game_ChessBoard.chessBoardData[blockX - 1, blockY].GetComponent(typeof(game_BlockUnit))).typeClear-1);
                ((game_BlockUnit)game_ChessBoard.chessBoardData[blockX - 1, blockY].GetComponent(typeof(game_BlockUnit))).markAsUpgrade(0);
            }
            // Returning here stops the scan, so a right-hand or vertical CAN neighbour is left
            // alone even when it also qualifies.
            return true;
        }
        else if (blockX < Constants.NUM_BLOCK_HORIZON - 1
        && ((game_BlockUnit)game_ChessBoard.chessBoardData[blockX + 1, blockY].GetComponent(typeof(game_BlockUnit))).type == Constants.BLOCK_TYPE_CAN 
        && ((game_BlockUnit)game_ChessBoard.chessBoardData[blockX + 1, blockY].GetComponent(typeof(game_BlockUnit))).status != Constants.BLOCK_STATUS_CLEAR){
            if(((game_BlockUnit)game_ChessBoard.chessBoardData[blockX + 1, blockY].GetComponent(typeof(game_BlockUnit))).typeClear 
            > ((game_BlockUnit)game_ChessBoard.chessBoardData[blockX, blockY].GetComponent(typeof(game_BlockUnit))).typeClear){
                ((game_BlockUnit)game_ChessBoard.chessBoardData[blockX + 1, blockY].GetComponent(typeof(game_BlockUnit))).markAsUpgrade(((game_BlockUnit)game_ChessBoard.chessBoardData[blockX, blockY].GetComponent(typeof(game_BlockUnit))).typeClear-1);
                ((game_BlockUnit)game_ChessBoard.chessBoardData[blockX, blockY].GetComponent(typeof(game_BlockUnit))).markAsUpgrade(0);
            }
            else{
                ((game_BlockUnit)game_ChessBoard.chessBoardData[blockX, blockY].GetComponent(typeof(game_BlockUnit))).markAsUpgrade(((game_BlockUnit)game_ChessBoard.chessBoardData[blockX + 1, blockY].GetComponent(typeof(game_BlockUnit))).typeClear-1);
                ((game_BlockUnit)game_ChessBoard.chessBoardData[blockX + 1, blockY].GetComponent(typeof(game_BlockUnit))).markAsUpgrade(0);
            }
            return true;
        }
        else if (blockY < Constants.NUM_BLOCK_VERTICLE - 1
        && ((game_BlockUnit)game_ChessBoard.chessBoardData[blockX, blockY + 1].GetComponent(typeof(game_BlockUnit))).type == Constants.BLOCK_TYPE_CAN 
        && ((game_BlockUnit)game_ChessBoard.chessBoardData[blockX, blockY + 1].GetComponent(typeof(game_BlockUnit))).status != Constants.BLOCK_STATUS_CLEAR){
            if(((game_BlockUnit)game_ChessBoard.chessBoardData[blockX, blockY + 1].GetComponent(typeof(game_BlockUnit))).typeClear 
            > ((game_BlockUnit)game_ChessBoard.chessBoardData[blockX, blockY].GetComponent(typeof(game_BlockUnit))).typeClear){
                ((game_BlockUnit)game_ChessBoard.chessBoardData[blockX, blockY + 1].GetComponent(typeof(game_BlockUnit))).markAsUpgrade(((game_BlockUnit)game_ChessBoard.chessBoardData[blockX, blockY].GetComponent(typeof(game_BlockUnit))).typeClear-1);
                ((game_BlockUnit)game_ChessBoard.chessBoardData[blockX, blockY].GetComponent(typeof(game_BlockUnit))).markAsUpgrade(0);
            }
            else{
                ((game_BlockUnit)game_ChessBoard.chessBoardData[blockX, blockY].GetComponent(typeof(game_BlockUnit))).markAsUpgrade(((game_BlockUnit)game_ChessBoard.chessBoardData[blockX, blockY + 1].GetComponent(typeof(game_BlockUnit))).typeClear-1);
                ((game_BlockUnit)game_ChessBoard.chessBoardData[blockX, blockY + 1].GetComponent(typeof(game_BlockUnit))).markAsUpgrade(0);
            }
            return true;
        }
        else if (blockY > 0
        && ((game_BlockUnit)game_ChessBoard.chessBoardData[blockX, blockY - 1].GetComponent(typeof(game_BlockUnit))).type == Constants.BLOCK_TYPE_CAN
        && ((game_BlockUnit)game_ChessBoard.chessBoardData[blockX, blockY - 1].GetComponent(typeof(game_BlockUnit))).status != Constants.BLOCK_STATUS_CLEAR){
            if(((game_BlockUnit)game_ChessBoard.chessBoardData[blockX, blockY - 1].GetComponent(typeof(game_BlockUnit))).typeClear 
            > ((game_BlockUnit)game_ChessBoard.chessBoardData[blockX, blockY].GetComponent(typeof(game_BlockUnit))).typeClear){
                ((game_BlockUnit)game_ChessBoard.chessBoardData[blockX, blockY - 1].GetComponent(typeof(game_BlockUnit))).markAsUpgrade(((game_BlockUnit)game_ChessBoard.chessBoardData[blockX, blockY].GetComponent(typeof(game_BlockUnit))).typeClear-1);
                ((game_BlockUnit)game_ChessBoard.chessBoardData[blockX, blockY].GetComponent(typeof(game_BlockUnit))).markAsUpgrade(0);
            }
            else{
                ((game_BlockUnit)game_ChessBoard.chessBoardData[blockX, blockY].GetComponent(typeof(game_BlockUnit))).markAsUpgrade(((game_BlockUnit)game_ChessBoard.chessBoardData[blockX, blockY - 1].GetComponent(typeof(game_BlockUnit))).typeClear-1);
                ((game_BlockUnit)game_ChessBoard.chessBoardData[blockX, blockY - 1].GetComponent(typeof(game_BlockUnit))).markAsUpgrade(0);
            }
            return true;
        }
        // Reached when no in-range neighbour is an uncleared CAN, for example when all four are
        // other types or already cleared. In that case no block is marked.
        return false;
    }

    /// <summary>
    /// Has no body, so calling Main on this logic does nothing.
    /// </summary>
    public override void Main()
    {
    }
}
