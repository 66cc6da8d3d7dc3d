/*
 * Applies items and cat skills to the shared grid game_ChessBoard.chessBoardData, working through
 * each cell's game_BlockUnit component. useItem and useSkill are the entry points. Each plays a
 * sound through the SoundMaster found in Start, then hands off to one private routine per code or
 * skill type. Most routines only choose cells and call markAsClearSpecial on them. The refresh
 * item instead swaps GameObjects between random cells, and the transfer skill sets a block status
 * before calling transferToCanBySkill. Start must run before either entry point, because both use
 * soundMaster.
 */
using UnityEngine;

public class gameLogic_Skill : MonoBehaviour 
{
    //----------------------
    private SoundMaster soundMaster;


	public virtual void Start () 
    {
        soundMaster = (SoundMaster) gameObject.GetComponent(typeof(SoundMaster));
	}

    /// <summary>
    /// Each known code plays its own sound first, then runs the matching board action. x is read
    /// only by the single-block item, y by the line and single-block items, and color is never
    /// read. A code that matches none of the three constants does nothing and plays no sound.
    /// </summary>
    public virtual void useItem(int x, int y, int code, int color)
    {
        if (code == Constants.GAME_SKILL_CLEAR_1_HORIZON_LINE)
        {
            soundMaster.playSound(Constants.SOUND_CODE_ITEM_CATEAT);
            useItemClearHorizonLine(x, y);
        }
        else if (code == Constants.GAME_SKILL_CLEAR_ONE_BLOCK)
        {
            soundMaster.playSound(Constants.SOUND_CODE_ITEM_SHOVEL);
            useItemClearOneBlock(x, y);
        }
        else if (code == Constants.GAME_SKILL_REFRESH_BOARD)
        {
            soundMaster.playSound(Constants.SOUND_CODE_ITEM_REFRESH);
            useItemRefreshChessBoard();
        }
    }


    /// <summary>
    /// Branches on the type of the skill data found by id, and every branch plays the same shovel
    /// sound before acting. skillValue1 to skillValue3 mean different things for each type, as the
    /// calls show: for the transfer type they are the count, the target block code and the colour.
    /// A type that matches no branch only writes the log line.
    /// </summary>
    public virtual void useSkill(int skillId)
    {
        CatSkillData skillData = DataStore.getCatSkillDataByID(skillId);
        Debug.Log("SKILL ID = " + skillId + ", SKILL TYPE = " + skillData.type);

        //GAME_SKILL_TYPE_CLEAR_NUMBER_NORMAL_BLOCK
        if (skillData.type == Constants.GAME_SKILL_TYPE_CLEAR_NUMBER_NORMAL_BLOCK)
        {
            soundMaster.playSound(Constants.SOUND_CODE_ITEM_SHOVEL);
            useSkillClearNumberNormalBlock(skillData.activeColor, skillData.skillValue1);
        }

        //GAME_SKILL_TYPE_CLEAR_HORIZON_FROM_BOTTON
        else if (skillData.type == Constants.GAME_SKILL_TYPE_CLEAR_HORIZON_FROM_BOTTON)
        {
            soundMaster.playSound(Constants.SOUND_CODE_ITEM_SHOVEL);
            useSkillClearHorizonFromBotton(skillData.skillValue1);
        }

        //GAME_SKILL_TYPE_CLEAR_VERTICLE_LEFT_RIGHT
        else if (skillData.type == Constants.GAME_SKILL_TYPE_CLEAR_VERTICLE_LEFT_RIGHT)
        {
            soundMaster.playSound(Constants.SOUND_CODE_ITEM_SHOVEL);
            useSkillClearVerticleLeftRight(skillData.skillValue1);
        }

        //GAME_SKILL_TYPE_CLEAR_NUMBER_TARGET_BLOCK
        else if (skillData.type == Constants.GAME_SKILL_TYPE_CLEAR_NUMBER_TARGET_BLOCK)
        {
            soundMaster.playSound(Constants.SOUND_CODE_ITEM_SHOVEL);
            useSkillClearNumberTargetBlock(skillData.skillValue1, skillData.skillValue2);
        }

        //GAME_SKILL_TYPE_CLEAR_ALL_BLOCK
        else if (skillData.type == Constants.GAME_SKILL_TYPE_CLEAR_ALL_BLOCK)
        {
            soundMaster.playSound(Constants.SOUND_CODE_ITEM_SHOVEL);
            useSkillClearAllBlock();
        }

        //GAME_SKILL_TYPE_CLEAR_ALL_TARGET_BLOCK
        else if (skillData.type == Constants.GAME_SKILL_TYPE_CLEAR_ALL_TARGET_BLOCK)
        {
            soundMaster.playSound(Constants.SOUND_CODE_ITEM_SHOVEL);
            useSkillClearAllTargetBlock(skillData.skillValue1);
        }

        //GAME_SKILL_TYPE_CLEAR_ALL_NORMAL_BLOCK
        else if (skillData.type == Constants.GAME_SKILL_TYPE_CLEAR_ALL_NORMAL_BLOCK)
        {
            soundMaster.playSound(Constants.SOUND_CODE_ITEM_SHOVEL);
            useSkillClearAllNormalBlock(skillData.skillValue1);
        }

        //GAME_SKILL_TYPE_TRANSFER_BLOCK
        else if (skillData.type == Constants.GAME_SKILL_TYPE_TRANSFER_BLOCK)
        {
            soundMaster.playSound(Constants.SOUND_CODE_ITEM_SHOVEL);
            useSkillTransferBlock(skillData.skillValue1, skillData.skillValue2, skillData.skillValue3);
        }
    }










    //--------------------------------------------------------------------------------
    //ITEM
    private void useItemClearHorizonLine(int skillX, int skillY)
    {
        // Walks every column of row skillY and ignores skillX, so the whole row is marked wherever
        // the item landed.
        for (int i = 0; i < Constants.NUM_BLOCK_HORIZON; i++)
            ((game_BlockUnit)game_ChessBoard.chessBoardData[i, skillY].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
        
    }

    /// <summary>
    /// Marks only this cell; both coordinates must lie inside the grid or the array access throws.
    /// </summary>
    private void useItemClearOneBlock(int skillX, int skillY)
    {
        ((game_BlockUnit)game_ChessBoard.chessBoardData[skillX, skillY].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
        
    }

    /// <summary>
    /// Shuffles the board in two passes. The first pass swaps each eligible cell's GameObject with
    /// a random eligible partner. The second pass calls refreshToPosition(-1, -1) on blocks outside
    /// the refresh-move status. Blocks with the root gravity type are never on either side of a
    /// swap.
    /// </summary>
    private void useItemRefreshChessBoard()
    {
        GameObject temp = null;
        int j;

        for (int i = 0; i < Constants.NUM_BLOCK_HORIZON; i++)
            for (int k = 0; k < Constants.NUM_BLOCK_VERTICLE; k++)
            {
                if (((game_BlockUnit)game_ChessBoard.chessBoardData[i, k].GetComponent(typeof(game_BlockUnit))).typeGravity
                                     != Constants.BLOCK_GRAVITY_TYPE_ROOT
                        && ((game_BlockUnit)game_ChessBoard.chessBoardData[i, k].GetComponent(typeof(game_BlockUnit))).status
                                    != Constants.BLOCK_STATUS_REFRESH_MOVE_START)
                {
                    // Makes up to 10 random draws for a partner; if all of them fail, the cell
                    // keeps its block. A draw can land on (i, k) itself, which swaps the block
                    // with itself.
                    for (j = 0; j < 10; j++)
                    {
                        int x = Random.Range(0, Constants.NUM_BLOCK_HORIZON);
                        int y = Random.Range(0, Constants.NUM_BLOCK_VERTICLE);


                        if (((game_BlockUnit)game_ChessBoard.chessBoardData[x, y].GetComponent(typeof(game_BlockUnit))).status
        != Constants.BLOCK_STATUS_REFRESH_MOVE_START
                        && ((game_BlockUnit)game_ChessBoard.chessBoardData[x, y].GetComponent(typeof(game_BlockUnit))).typeGravity
                                    != Constants.BLOCK_GRAVITY_TYPE_ROOT)
                        {
                            ((game_BlockUnit)game_ChessBoard.chessBoardData[i, k].GetComponent(typeof(game_BlockUnit))).
                                refreshToPosition(
                                    (int)((game_BlockUnit)game_ChessBoard.chessBoardData[x, y].GetComponent(typeof(game_BlockUnit))).currentPos.x,
                                    (int)((game_BlockUnit)game_ChessBoard.chessBoardData[x, y].GetComponent(typeof(game_BlockUnit))).currentPos.y);

                            ((game_BlockUnit)game_ChessBoard.chessBoardData[x, y].GetComponent(typeof(game_BlockUnit))).
                                refreshToPosition(
                                    (int)((game_BlockUnit)game_ChessBoard.chessBoardData[i, k].GetComponent(typeof(game_BlockUnit))).currentPos.x,
                                    (int)((game_BlockUnit)game_ChessBoard.chessBoardData[i, k].GetComponent(typeof(game_BlockUnit))).currentPos.y);

                            // The array swap comes after both refreshToPosition calls, so each
                            // call reaches its intended block through the indexes as they were
                            // before the swap. The swap then makes chessBoardData match the new
                            // layout.
                            temp = game_ChessBoard.chessBoardData[i, k];
                            game_ChessBoard.chessBoardData[i, k] = game_ChessBoard.chessBoardData[x, y];
                            game_ChessBoard.chessBoardData[x, y] = temp;
                            break;
                        }
                    }
                }
            }

        // Runs only after every swap is done. It covers every cell whose status is not the
        // refresh-move status, including root blocks and cells whose partner search failed.
        for (int i = 0; i < Constants.NUM_BLOCK_HORIZON; i++)
            for (int k = 0; k < Constants.NUM_BLOCK_VERTICLE; k++)
            {
                if (((game_BlockUnit)game_ChessBoard.chessBoardData[i, k].GetComponent(typeof(game_BlockUnit))).status
                            != Constants.BLOCK_STATUS_REFRESH_MOVE_START)
                    ((game_BlockUnit)game_ChessBoard.chessBoardData[i, k].GetComponent(typeof(game_BlockUnit))).refreshToPosition(-1, -1);

            }
    }

    //SKILL
    private void useSkillClearNumberNormalBlock(int color, int number)
    {
        // Marks at most number blocks of the colour, in scan order: column 0 from row 0 upward,
        // then column 1, and so on. Example: with number 3 and matches at (0,2), (1,0), (1,4) and
        // (2,1), the first three are marked and the method returns. The limit is checked after
        // counting, so a number of 0 or less still marks the first match.
        int count = 0;
        for (int i = 0; i < Constants.NUM_BLOCK_HORIZON; i++)
            for (int j = 0; j < Constants.NUM_BLOCK_VERTICLE; j++)
            {
                if (((game_BlockUnit)game_ChessBoard.chessBoardData[i, j].GetComponent(typeof(game_BlockUnit))).colorCode == color)
                {
                    ((game_BlockUnit)game_ChessBoard.chessBoardData[i, j].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
                    count++;

                    if (count >= number) return;                
                }
            }
    }

    private void useSkillClearHorizonFromBotton(int line)
    {
        for (int j = 0; j < line; j++)
        {
            for (int i = 0; i < Constants.NUM_BLOCK_HORIZON; i++)
            {
               ((game_BlockUnit)game_ChessBoard.chessBoardData[i, j].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();  
            }
        }
    }

    private void useSkillClearVerticleLeftRight(int line)
    {
        //LEFT
        for (int i = 0; i < line; i++)
        {
            for (int j = 0; j < Constants.NUM_BLOCK_VERTICLE; j++)
            {
                    ((game_BlockUnit)game_ChessBoard.chessBoardData[i, j].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
            }
        }

        //RIGHT
        for (int i = Constants.NUM_BLOCK_HORIZON - 1; i > Constants.NUM_BLOCK_HORIZON - 1 - line; i--)
        {
            for (int j = 0; j < Constants.NUM_BLOCK_VERTICLE; j++)
            {
                    ((game_BlockUnit)game_ChessBoard.chessBoardData[i, j].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
            }
        }
        
    }

    /// <summary>
    /// Has no body, so this skill type only plays its sound.
    /// </summary>
    private void useSkillClearNumberTargetBlock(int targetType, int number)
    {
    }

    /// <summary>
    /// Marks every cell with no filter, root-gravity blocks included.
    /// </summary>
    private void useSkillClearAllBlock()
    {
        for (int i = 0; i < Constants.NUM_BLOCK_HORIZON; i++)
            for (int j = 0; j < Constants.NUM_BLOCK_VERTICLE; j++)
            {
                    ((game_BlockUnit)game_ChessBoard.chessBoardData[i, j].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
            }
    }



    /// <summary>
    /// Matches on the hundreds part of blockCode, so one targetType covers a whole family.
    /// targetType 3 marks blocks coded 310, 320 and 330, since 320 / 100 is 3. Codes below 100 give
    /// 0.
    /// </summary>
    private void useSkillClearAllTargetBlock(int targetType)
    {
        for (int i = 0; i < Constants.NUM_BLOCK_HORIZON; i++)
            for (int j = 0; j < Constants.NUM_BLOCK_VERTICLE; j++)
            {
                    if(((game_BlockUnit)game_ChessBoard.chessBoardData[i, j].GetComponent(typeof(game_BlockUnit))).blockCode / 100 == targetType)
                        ((game_BlockUnit)game_ChessBoard.chessBoardData[i, j].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
            }
    }


    /// <summary>
    /// Unlike the counted colour skill, this marks every block of the colour with no limit.
    /// </summary>
    private void useSkillClearAllNormalBlock(int color)
    {
        for (int i = 0; i < Constants.NUM_BLOCK_HORIZON; i++)
            for (int j = 0; j < Constants.NUM_BLOCK_VERTICLE; j++)
            {
                    if (((game_BlockUnit)game_ChessBoard.chessBoardData[i, j].GetComponent(typeof(game_BlockUnit))).colorCode == color)
                        ((game_BlockUnit)game_ChessBoard.chessBoardData[i, j].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
            }
    }

    /// <summary>
    /// Uses the same column-by-column scan and count limit as the counted colour skill. For
    /// targetType 110 or 120, it sets the matching status before calling transferToCanBySkill.
    /// </summary>
    private void useSkillTransferBlock(int number, int targetType, int color)
    {
        int count = 0;
        for (int i = 0; i < Constants.NUM_BLOCK_HORIZON; i++)
            for (int j = 0; j < Constants.NUM_BLOCK_VERTICLE; j++)
            {
                if (((game_BlockUnit)game_ChessBoard.chessBoardData[i, j].GetComponent(typeof(game_BlockUnit))).colorCode == color)
                {
                    //1-10cat SMALL CAN
                    if (targetType == 110)
                    {
                        ((game_BlockUnit)game_ChessBoard.chessBoardData[i, j].GetComponent(typeof(game_BlockUnit))).status = Constants.BLOCK_STATUS_CLEAR_THEN_SMALL_CAN;
                        ((game_BlockUnit)game_ChessBoard.chessBoardData[i, j].GetComponent(typeof(game_BlockUnit))).transferToCanBySkill();
                    }

                    //1-20cat MEDIUM CAN
                    else if (targetType == 120)
                    {
                               ((game_BlockUnit)game_ChessBoard.chessBoardData[i, j].GetComponent(typeof(game_BlockUnit))).status
                                    = Constants.BLOCK_STATUS_CLEAR_THEN_MEDIUM_CAN;
                        ((game_BlockUnit)game_ChessBoard.chessBoardData[i, j].GetComponent(typeof(game_BlockUnit))).transferToCanBySkill();
                    }

                    // Any other targetType leaves the block untouched but still counts toward
                    // number.
                    count++;
                    if (count >= number) return;                   
                }
            }
    }

	public virtual void Main () {}
}
