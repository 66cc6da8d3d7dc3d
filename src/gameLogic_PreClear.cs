/*
 * Resolves pending block clears on the shared game_ChessBoard.chessBoardData grid in repeated
 * sweeps until no cell is left waiting. preClearCheck resets the per-cell work flags, then calls
 * doPreClearCheck up to ten times and stops as soon as checkHasAllChecked finds every cell's
 * bIsPreChecked set. Each sweep reads a cell's status, asks the block unit which clear type
 * applies, and applies that type's pattern to neighbours, rows, columns, one colour or the whole
 * board. Every cell a pattern touches is re-queued by clearing its bIsPreChecked, and that is what
 * drives further sweeps. setClearScore and the two effect-set helpers run only inside a sweep, and
 * bIsFullBlow is state that the sweep sets and those helpers read.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class gameLogic_PreClear : MonoBehaviour
{
    /// <summary>
    /// Set when a full-board blast is processed and cleared only by initBlockChecked, so it lasts
    /// across all sweeps of one preClearCheck call; while it is set, the row and column effect
    /// helpers skip their work.
    /// </summary>
    private bool bIsFullBlow = false;
    /// <summary>
    /// Looked up once in Start from the same GameObject; it may be null, so every playSound call
    /// below is guarded by a null check.
    /// </summary>
    private SoundMaster soundMaster;

    /// <summary>
    /// Receives one object[] of six entries from each blast: x, y, two zeros, an effect constant
    /// and null; row effects pass 0 as x, column effects pass 0 as y, and the full blast passes (0,
    /// 0). It is called without a null check, so it must be assigned before a board containing
    /// blasts is resolved.
    /// </summary>
    public ICallable effectFunc;

    public void Start()
    {
        // Runs in Unity's Start; if a sweep happens before Start has run, the field is still null
        // and the sounds are skipped rather than failing.
        soundMaster = (SoundMaster)gameObject.GetComponent(typeof(SoundMaster));
    }

    /// <summary>
    /// Returns true when the board settles within ten sweeps, with the flags reset for the next
    /// call. Returns false if cells are still being re-queued after the tenth sweep; in that case
    /// flags, counters and bIsFullBlow are left as the last sweep set them.
    /// </summary>
    public bool preClearCheck()
    {
        // Flags and counters must start clean: the near-clear counters build up across the sweeps
        // of this call, so stale values from an earlier call would fire near triggers that no
        // current clear caused.
        this.initBlockChecked();
        // Ten is a fixed cap; a chain that keeps re-queueing cells past it ends with a false
        // result instead of looping on.
        for (int pass = 0; pass < 10; pass++)
        {
            this.doPreClearCheck();
            // A sweep marks each cell it visits as checked and re-queues cells by clearing the
            // flag, so once a sweep ends with nothing re-queued behind it, the board is settled.
            if (this.checkHasAllChecked())
            {
                // Resets on success so the next call starts clean and bIsFullBlow no longer blocks
                // the effect helpers.
                this.initBlockChecked();
                return true;
            }
        }
        // Reached only when the tenth sweep still left at least one unchecked cell.
        return false;
    }

    private void initBlockChecked()
    {
        // The full-board flag is reset together with the per-cell state; the loop below clears the
        // checked flag, the pending-blow flag and both near-clear counters of every cell.
        bIsFullBlow = false;
        // x runs over NUM_BLOCK_HORIZON and y over NUM_BLOCK_VERTICLE, matching the [x, y] index
        // order used for chessBoardData throughout this class.
        for (int y = 0; y < Constants.NUM_BLOCK_VERTICLE; y++)
        {
            for (int x = 0; x < Constants.NUM_BLOCK_HORIZON; x++)
            {
                ((game_BlockUnit) game_ChessBoard.chessBoardData[x, y].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                ((game_BlockUnit) game_ChessBoard.chessBoardData[x, y].GetComponent(typeof(game_BlockUnit))).bIsPreBlow = false;
                ((game_BlockUnit) game_ChessBoard.chessBoardData[x, y].GetComponent(typeof(game_BlockUnit))).preNearClearNormal = 0;
                ((game_BlockUnit) game_ChessBoard.chessBoardData[x, y].GetComponent(typeof(game_BlockUnit))).preNearClearSpecial = 0;
            }
        }
    }

    /// <summary>
    /// One sweep in row order, y outer and u (the x index) inner. Cells already checked are
    /// skipped; each visited cell is marked checked, its clear type is found, and that type's
    /// pattern may clear the checked flag of other cells. A re-queued cell later in the scan order
    /// is handled in this same sweep, while one earlier in the order, or the current cell itself,
    /// waits for the next sweep.
    /// </summary>
    private void doPreClearCheck()
    {
        // Scratch variables shared by all clear-type branches; direction and bIsFound are assigned
        // before each use inside a branch.
        int clearType;
        int i;
        bool bIsFound;
        int direction;
        int j;
        int u;
        int y;

        for (y = 0; y < Constants.NUM_BLOCK_VERTICLE; y++)
        {
            for (u = 0; u < Constants.NUM_BLOCK_HORIZON; u++)
            {
                // Skips cells already handled and not re-queued since.
                if (((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).bIsPreChecked == true)
                {
                    continue;
                }
                // Reset for each cell so a type found for the previous cell cannot carry over; a
                // cell whose status matches none of the branches below and has no near trigger
                // keeps 0.
                clearType = 0;
                ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = true;

                // The status is read once here for the branch choice; the later checks in the
                // normal and add-time branches read the unit's status again after its processing
                // call.
                int status = ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).status;
                // The can statuses raise scores before converting the block: small uses
                // BLOCK_CLEAR_SCORE_4, medium and large use BLOCK_CLEAR_SCORE_5, each spread along
                // the row and column by setClearScore and written to the cell itself. The super
                // and extra super statuses only call transferToCan, with no score change. None of
                // these branches sets clearType, so unless a near trigger applies the cell ends
                // this visit with clearType 0.
                if (status == Constants.BLOCK_STATUS_CLEAR_THEN_SMALL_CAN)
                {
                    // setClearScore runs before this cell's own score is written; its walks pass
                    // over this cell because its status here is not BLOCK_STATUS_CLEAR, so all
                    // four walks can spread.
                    this.setClearScore(u, y, Constants.BLOCK_CLEAR_SCORE_4);
                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).score = Constants.BLOCK_CLEAR_SCORE_4;
                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).transferToCan();
                }
                else if (status == Constants.BLOCK_STATUS_CLEAR_THEN_MEDIUM_CAN)
                {
                    this.setClearScore(u, y, Constants.BLOCK_CLEAR_SCORE_5);
                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).score = Constants.BLOCK_CLEAR_SCORE_5;
                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).transferToCan();
                }
                else if (status == Constants.BLOCK_STATUS_CLEAR_THEN_LARGE_CAN)
                {
                    this.setClearScore(u, y, Constants.BLOCK_CLEAR_SCORE_5);
                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).score = Constants.BLOCK_CLEAR_SCORE_5;
                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).transferToCan();
                }
                else if (status == Constants.BLOCK_STATUS_CLEAR_THEN_SUPER_CAN
                    || status == Constants.BLOCK_STATUS_CLEAR_THEN_EXTRA_SUPER_CAN)
                {
                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).transferToCan();
                }
                else if (status == Constants.BLOCK_STATUS_CLEAR)
                {
                    // A plain cleared cell asks its unit which clear type it produces; the result
                    // picks one of the effect branches below.
                    clearType = ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).processNormalClear();
                }
                else if (status == Constants.BLOCK_STATUS_CLEAR_SPECIAL)
                {
                    // A cell whose status is already the special-clear status is asked the same
                    // way through processSpecialClear.
                    clearType = ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).processSpecialClear();
                }
                // Near triggers override whatever clearType the status branch produced. A special
                // count takes priority over a normal one: a cell with preNearClearSpecial 1 and
                // preNearClearNormal 3 uses processSpecialClear_Near. With both counts at zero the
                // status result stands.
                if (((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).typeNearTrigger != Constants.BLOCK_NEAR_TRIGGER_TYPE_NONE)
                {
                    if (((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).preNearClearSpecial > 0)
                    {
                        clearType = ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).processSpecialClear_Near();
                    }
                    else if (((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).preNearClearNormal > 0)
                    {
                        clearType = ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).processNormalClear_Near();
                    }
                }

                // Dispatch on clearType; each branch that re-queues other cells clears their
                // bIsPreChecked, which keeps preClearCheck sweeping.
                if (clearType == Constants.BLOCK_CLEAR_TYPE_NONE)       //none
                {
                    //nothing to do
                }
                else if (clearType == Constants.BLOCK_CLEAR_TYPE_NORMAL)       //normal
                {
                    // Neighbour spread for a normal clear needs a cell still in
                    // BLOCK_STATUS_CLEAR, a blockCode below 100 and not -1, and bIsSelfClear
                    // false. When it passes, each orthogonal neighbour inside the board is
                    // re-queued and its preNearClearNormal raised by one, so its near trigger can
                    // fire when it is visited. A corner cell such as (0, 0) reaches only (1, 0)
                    // and (0, 1). The marking and score floor below happen whether or not the test
                    // passes.
                    if (((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).status == Constants.BLOCK_STATUS_CLEAR
                        && ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).blockCode < 100
                        && ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).blockCode != -1
                        && ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).bIsSelfClear == false)
                    {
                        // Left neighbour; every side is bounds-checked so the index stays inside
                        // chessBoardData.
                        if (u > 0)
                        {
                            ((game_BlockUnit) game_ChessBoard.chessBoardData[u - 1, y].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                            ((game_BlockUnit) game_ChessBoard.chessBoardData[u - 1, y].GetComponent(typeof(game_BlockUnit))).preNearClearNormal = ((game_BlockUnit) game_ChessBoard.chessBoardData[u - 1, y].GetComponent(typeof(game_BlockUnit))).preNearClearNormal + 1;
                        }
                        // Right neighbour, present unless u is the last column.
                        if (u < Constants.NUM_BLOCK_HORIZON - 1)
                        {
                            ((game_BlockUnit) game_ChessBoard.chessBoardData[u + 1, y].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                            ((game_BlockUnit) game_ChessBoard.chessBoardData[u + 1, y].GetComponent(typeof(game_BlockUnit))).preNearClearNormal = ((game_BlockUnit) game_ChessBoard.chessBoardData[u + 1, y].GetComponent(typeof(game_BlockUnit))).preNearClearNormal + 1;
                        }
                        // Neighbour at y + 1, present unless y is the last row index.
                        if (y < Constants.NUM_BLOCK_VERTICLE - 1)
                        {
                            ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y + 1].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                            ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y + 1].GetComponent(typeof(game_BlockUnit))).preNearClearNormal = ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y + 1].GetComponent(typeof(game_BlockUnit))).preNearClearNormal + 1;
                        }
                        // Neighbour at y - 1, present unless y is 0.
                        if (y > 0)
                        {
                            ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y - 1].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                            ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y - 1].GetComponent(typeof(game_BlockUnit))).preNearClearNormal = ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y - 1].GetComponent(typeof(game_BlockUnit))).preNearClearNormal + 1;
                        }
                    }
                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).markAsClear();
                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).setClearEffect(Constants.BLOCK_CLEAR_EFFECT_NORMAL, 0);
                    // The score is a floor, not an overwrite: a score below BLOCK_CLEAR_SCORE_3 is
                    // raised to it, while a higher one, for example one set earlier by
                    // setClearScore from a can, is kept.
                    if (((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).score < Constants.BLOCK_CLEAR_SCORE_3)
                    {
                        ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).score = Constants.BLOCK_CLEAR_SCORE_3;
                    }
                }
                else if (clearType == Constants.BLOCK_CLEAR_TYPE_BOX_BOOM)       //box boom
                {
                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).setClearEffect(Constants.BLOCK_CLEAR_EFFECT_NORMAL, 0);
                    // Box blast: the cell itself and each of up to eight surrounding cells inside
                    // the board are marked for special clear with a normal effect. Neighbours are
                    // re-queued but the centre is not, since it was already marked checked on this
                    // visit. At (0, 0) only (1, 0), (0, 1) and (1, 1) exist, so three neighbours
                    // are hit.
                    if (u > 0 && y > 0)
                    {
                        ((game_BlockUnit) game_ChessBoard.chessBoardData[u - 1, y - 1].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                        ((game_BlockUnit) game_ChessBoard.chessBoardData[u - 1, y - 1].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
                        ((game_BlockUnit) game_ChessBoard.chessBoardData[u - 1, y - 1].GetComponent(typeof(game_BlockUnit))).setClearEffect(Constants.BLOCK_CLEAR_EFFECT_NORMAL, 0);
                    }
                    // The eight checks run clockwise from the upper-left diagonal; each combines
                    // the bounds tests of the two axes it steps along.
                    if (u > 0)
                    {
                        ((game_BlockUnit) game_ChessBoard.chessBoardData[u - 1, y].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                        ((game_BlockUnit) game_ChessBoard.chessBoardData[u - 1, y].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
                        ((game_BlockUnit) game_ChessBoard.chessBoardData[u - 1, y].GetComponent(typeof(game_BlockUnit))).setClearEffect(Constants.BLOCK_CLEAR_EFFECT_NORMAL, 0);
                    }
                    if (u > 0 && y < Constants.NUM_BLOCK_VERTICLE - 1)
                    {
                        ((game_BlockUnit) game_ChessBoard.chessBoardData[u - 1, y + 1].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                        ((game_BlockUnit) game_ChessBoard.chessBoardData[u - 1, y + 1].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
                        ((game_BlockUnit) game_ChessBoard.chessBoardData[u - 1, y + 1].GetComponent(typeof(game_BlockUnit))).setClearEffect(Constants.BLOCK_CLEAR_EFFECT_NORMAL, 0);
                    }
                    if (y < Constants.NUM_BLOCK_VERTICLE - 1)
                    {
                        ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y + 1].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                        ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y + 1].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
                        ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y + 1].GetComponent(typeof(game_BlockUnit))).setClearEffect(Constants.BLOCK_CLEAR_EFFECT_NORMAL, 0);
                    }
                    // A diagonal needs both of its bounds tests, so a cell on the last column gets
                    // none of the three right-hand neighbours.
                    if (u < Constants.NUM_BLOCK_HORIZON - 1 && y < Constants.NUM_BLOCK_VERTICLE - 1)
                    {
                        ((game_BlockUnit) game_ChessBoard.chessBoardData[u + 1, y + 1].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                        ((game_BlockUnit) game_ChessBoard.chessBoardData[u + 1, y + 1].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
                        ((game_BlockUnit) game_ChessBoard.chessBoardData[u + 1, y + 1].GetComponent(typeof(game_BlockUnit))).setClearEffect(Constants.BLOCK_CLEAR_EFFECT_NORMAL, 0);
                    }
                    if (u < Constants.NUM_BLOCK_HORIZON - 1)
                    {
                        ((game_BlockUnit) game_ChessBoard.chessBoardData[u + 1, y].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                        ((game_BlockUnit) game_ChessBoard.chessBoardData[u + 1, y].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
                        ((game_BlockUnit) game_ChessBoard.chessBoardData[u + 1, y].GetComponent(typeof(game_BlockUnit))).setClearEffect(Constants.BLOCK_CLEAR_EFFECT_NORMAL, 0);
                    }
                    if (u < Constants.NUM_BLOCK_HORIZON - 1 && y > 0)
                    {
                        ((game_BlockUnit) game_ChessBoard.chessBoardData[u + 1, y - 1].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                        ((game_BlockUnit) game_ChessBoard.chessBoardData[u + 1, y - 1].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
                        ((game_BlockUnit) game_ChessBoard.chessBoardData[u + 1, y - 1].GetComponent(typeof(game_BlockUnit))).setClearEffect(Constants.BLOCK_CLEAR_EFFECT_NORMAL, 0);
                    }
                    if (y > 0)
                    {
                        ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y - 1].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                        ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y - 1].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
                        ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y - 1].GetComponent(typeof(game_BlockUnit))).setClearEffect(Constants.BLOCK_CLEAR_EFFECT_NORMAL, 0);
                    }
                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).score = Constants.BLOCK_CLEAR_SCORE_3;
                    // The score was set outright to BLOCK_CLEAR_SCORE_3 just above, unlike the
                    // floor used for normal clears, so a higher score on the centre cell is
                    // replaced.
                    if (soundMaster != null)
                        soundMaster.playSound(Constants.SOUND_CODE_CAN_1);
                    // The callback gets the centre cell's coordinates, with the two zeros and the
                    // trailing null passed as in every other blast call here.
                    effectFunc.Call(new object[] { u, y, 0, 0, Constants.BLOCK_CLEAR_EFFECT_BOX_BOMB, null });
                }
                else if (clearType == Constants.BLOCK_CLEAR_TYPE_LINE_BOOM)       //line boom
                {
                    // Line blast: lineWay 0 means no preset direction, so one is drawn at random.
                    if (((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).lineWay == 0)
                    {
                        // Random.Range with int bounds excludes the upper bound, so this yields 1
                        // or 2.
                        direction = UnityEngine.Random.Range(1, 3);
                    }
                    else
                    {
                        direction = ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).lineWay;
                    }
                    // Direction 1 means the row; any other value, including a lineWay other than 1
                    // or 2, takes the column branch below. The row is preferred, but if every cell
                    // in row y already has BLOCK_STATUS_CLEAR_SPECIAL the column u is cleared
                    // instead: a row with one non-special cell is still cleared, a fully special
                    // row sends the blast down the column.
                    if (direction == 1)			//horizon
                    {
                        bIsFound = false;
                        // Stops at the first cell not yet special; one is enough to choose the
                        // row.
                        for (i = 0; i < Constants.NUM_BLOCK_HORIZON; i++)
                        {
                            if (((game_BlockUnit) game_ChessBoard.chessBoardData[i, y].GetComponent(typeof(game_BlockUnit))).status != Constants.BLOCK_STATUS_CLEAR_SPECIAL)
                            {
                                bIsFound = true;
                                break;
                            }
                        }
                        if (bIsFound)
                        {
                            // The loop covers (u, y) too, so the triggering cell is re-queued and,
                            // being at or before the current scan position, is visited again next
                            // sweep.
                            for (i = 0; i < Constants.NUM_BLOCK_HORIZON; i++)
                            {
                                ((game_BlockUnit) game_ChessBoard.chessBoardData[i, y].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                                ((game_BlockUnit) game_ChessBoard.chessBoardData[i, y].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
                            }
                            // Effects go through the helper so they are left alone once a
                            // full-board blast has run in this call.
                            this.processHorizonEffectSet(y);
                            effectFunc.Call(new object[] { 0, y, 0, 0, Constants.BLOCK_CLEAR_EFFECT_HORIZON_LINE, null });
                        }
                        else
                        {
                            // Column fallback, taken only when the whole row was already special.
                            for (i = 0; i < Constants.NUM_BLOCK_VERTICLE; i++)
                            {
                                ((game_BlockUnit) game_ChessBoard.chessBoardData[u, i].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                                ((game_BlockUnit) game_ChessBoard.chessBoardData[u, i].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
                            }
                            this.processVerticleEffectSet(u);
                            effectFunc.Call(new object[] { u, 0, 0, 0, Constants.BLOCK_CLEAR_EFFECT_VERTICLE_LINE, null });
                        }
                    }
                    else       //verticle
                    {
                        // Mirror of the row case: column u is preferred and row y is the fallback
                        // when the whole column is already special.
                        bIsFound = false;
                        for (i = 0; i < Constants.NUM_BLOCK_VERTICLE; i++)
                        {
                            if (((game_BlockUnit) game_ChessBoard.chessBoardData[u, i].GetComponent(typeof(game_BlockUnit))).status != Constants.BLOCK_STATUS_CLEAR_SPECIAL)
                            {
                                bIsFound = true;
                                break;
                            }
                        }
                        if (bIsFound)
                        {
                            for (i = 0; i < Constants.NUM_BLOCK_VERTICLE; i++)
                            {
                                ((game_BlockUnit) game_ChessBoard.chessBoardData[u, i].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                                ((game_BlockUnit) game_ChessBoard.chessBoardData[u, i].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
                            }
                            this.processVerticleEffectSet(u);
                            effectFunc.Call(new object[] { u, 0, 0, 0, Constants.BLOCK_CLEAR_EFFECT_VERTICLE_LINE, null });
                        }
                        else
                        {
                            for (i = 0; i < Constants.NUM_BLOCK_HORIZON; i++)
                            {
                                ((game_BlockUnit) game_ChessBoard.chessBoardData[i, y].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                                ((game_BlockUnit) game_ChessBoard.chessBoardData[i, y].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
                            }
                            this.processHorizonEffectSet(y);
                            effectFunc.Call(new object[] { 0, y, 0, 0, Constants.BLOCK_CLEAR_EFFECT_HORIZON_LINE, null });
                        }
                    }
                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).lineWay = 0;
                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).score = Constants.BLOCK_CLEAR_SCORE_3;
                    // lineWay was reset to 0 just above, so if this cell yields a line blast again
                    // on a later visit its direction is drawn at random.
                    if (soundMaster != null)
                        soundMaster.playSound(Constants.SOUND_CODE_CAN_2);
                }
                else if (clearType == Constants.BLOCK_CLEAR_TYPE_CROSS_BOOM)       //cross boom
                {
                    // Cross blast clears the whole row y and the whole column u with no
                    // already-special test; cell (u, y) lies on both lines and is marked twice.
                    // One effect callback fires per line.
                    for (i = 0; i < Constants.NUM_BLOCK_HORIZON; i++)
                    {
                        ((game_BlockUnit) game_ChessBoard.chessBoardData[i, y].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                        ((game_BlockUnit) game_ChessBoard.chessBoardData[i, y].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
                    }
                    this.processHorizonEffectSet(y);
                    effectFunc.Call(new object[] { 0, y, 0, 0, Constants.BLOCK_CLEAR_EFFECT_HORIZON_LINE, null });
                    // The column pass re-queues (u, y) again; it was already re-queued by the row
                    // pass.
                    for (i = 0; i < Constants.NUM_BLOCK_VERTICLE; i++)
                    {
                        ((game_BlockUnit) game_ChessBoard.chessBoardData[u, i].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                        ((game_BlockUnit) game_ChessBoard.chessBoardData[u, i].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
                    }
                    this.processVerticleEffectSet(u);
                    effectFunc.Call(new object[] { u, 0, 0, 0, Constants.BLOCK_CLEAR_EFFECT_VERTICLE_LINE, null });
                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).score = Constants.BLOCK_CLEAR_SCORE_3;
                    if (soundMaster != null)
                        soundMaster.playSound(Constants.SOUND_CODE_CAN_3);
                }
                else if (clearType == Constants.BLOCK_CLEAR_TYPE_TRIPLE_LINE_BOOM)       //triple line boom
                {
                    // Triple line blast: like the single line blast, but the chosen line is
                    // widened by one line on each side where that line exists. Only the centre row
                    // or column is tested for non-special cells, not the two beside it. At y = 0
                    // only rows 0 and 1 are cleared.
                    if (((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).lineWay == 0)
                    {
                        direction = UnityEngine.Random.Range(1, 3);
                    }
                    else
                    {
                        direction = ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).lineWay;
                    }
                    if (direction == 1)			//horizon
                    {
                        // Same choice as the single line blast, made on row y alone.
                        bIsFound = false;
                        for (i = 0; i < Constants.NUM_BLOCK_HORIZON; i++)
                        {
                            if (((game_BlockUnit) game_ChessBoard.chessBoardData[i, y].GetComponent(typeof(game_BlockUnit))).status != Constants.BLOCK_STATUS_CLEAR_SPECIAL)
                            {
                                bIsFound = true;
                                break;
                            }
                        }
                        if (bIsFound)
                        {
                            for (i = 0; i < Constants.NUM_BLOCK_HORIZON; i++)
                            {
                                ((game_BlockUnit) game_ChessBoard.chessBoardData[i, y].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                                ((game_BlockUnit) game_ChessBoard.chessBoardData[i, y].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
                                // Row below the centre, skipped on the last row index.
                                if (y < Constants.NUM_BLOCK_VERTICLE - 1)
                                {
                                    ((game_BlockUnit) game_ChessBoard.chessBoardData[i, y + 1].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                                    ((game_BlockUnit) game_ChessBoard.chessBoardData[i, y + 1].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
                                }
                                // Row above the centre, skipped when y is 0.
                                if (y > 0)
                                {
                                    ((game_BlockUnit) game_ChessBoard.chessBoardData[i, y - 1].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                                    ((game_BlockUnit) game_ChessBoard.chessBoardData[i, y - 1].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
                                }
                            }
                            // Each cleared row gets its effect set, guarded by the same bounds as
                            // the marking loop; the callback below receives only the centre row.
                            this.processHorizonEffectSet(y);
                            if (y < Constants.NUM_BLOCK_VERTICLE - 1)
                                this.processHorizonEffectSet(y + 1);
                            if (y > 0)
                                this.processHorizonEffectSet(y - 1);
                            effectFunc.Call(new object[] { 0, y, 0, 0, Constants.BLOCK_CLEAR_EFFECT_HORIZON_LINE_TRIPLE, null });
                        }
                        else
                        {
                            // Column fallback, widened to u - 1 and u + 1 where they exist.
                            for (i = 0; i < Constants.NUM_BLOCK_VERTICLE; i++)
                            {
                                ((game_BlockUnit) game_ChessBoard.chessBoardData[u, i].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                                ((game_BlockUnit) game_ChessBoard.chessBoardData[u, i].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
                                if (u < Constants.NUM_BLOCK_HORIZON - 1)
                                {
                                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u + 1, i].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u + 1, i].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
                                }
                                if (u > 0)
                                {
                                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u - 1, i].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u - 1, i].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
                                }
                            }
                            this.processVerticleEffectSet(u);
                            // Same bounds as the marking loop, so an edge column sets effects on
                            // two columns only.
                            if (u < Constants.NUM_BLOCK_HORIZON - 1)
                                this.processVerticleEffectSet(u + 1);
                            if (u > 0)
                                this.processVerticleEffectSet(u - 1);
                            effectFunc.Call(new object[] { u, 0, 0, 0, Constants.BLOCK_CLEAR_EFFECT_VERTICLE_LINE_TRIPLE, null });
                        }
                    }
                    else       //verticle
                    {
                        // Mirror of the row case: column u is tested alone, the three columns are
                        // cleared when it still has a non-special cell, and otherwise the three
                        // rows around y are cleared.
                        bIsFound = false;
                        for (i = 0; i < Constants.NUM_BLOCK_VERTICLE; i++)
                        {
                            if (((game_BlockUnit) game_ChessBoard.chessBoardData[u, i].GetComponent(typeof(game_BlockUnit))).status != Constants.BLOCK_STATUS_CLEAR_SPECIAL)
                            {
                                bIsFound = true;
                                break;
                            }
                        }
                        if (bIsFound)
                        {
                            for (i = 0; i < Constants.NUM_BLOCK_VERTICLE; i++)
                            {
                                ((game_BlockUnit) game_ChessBoard.chessBoardData[u, i].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                                ((game_BlockUnit) game_ChessBoard.chessBoardData[u, i].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
                                if (u < Constants.NUM_BLOCK_HORIZON - 1)
                                {
                                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u + 1, i].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u + 1, i].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
                                }
                                if (u > 0)
                                {
                                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u - 1, i].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u - 1, i].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
                                }
                            }
                            // Effects for the centre column and whichever side columns exist.
                            this.processVerticleEffectSet(u);
                            if (u < Constants.NUM_BLOCK_HORIZON - 1)
                                this.processVerticleEffectSet(u + 1);
                            if (u > 0)
                                this.processVerticleEffectSet(u - 1);
                            effectFunc.Call(new object[] { u, 0, 0, 0, Constants.BLOCK_CLEAR_EFFECT_VERTICLE_LINE_TRIPLE, null });
                        }
                        else
                        {
                            for (i = 0; i < Constants.NUM_BLOCK_HORIZON; i++)
                            {
                                ((game_BlockUnit) game_ChessBoard.chessBoardData[i, y].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                                ((game_BlockUnit) game_ChessBoard.chessBoardData[i, y].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
                                if (y < Constants.NUM_BLOCK_VERTICLE - 1)
                                {
                                    ((game_BlockUnit) game_ChessBoard.chessBoardData[i, y + 1].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                                    ((game_BlockUnit) game_ChessBoard.chessBoardData[i, y + 1].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
                                }
                                if (y > 0)
                                {
                                    ((game_BlockUnit) game_ChessBoard.chessBoardData[i, y - 1].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                                    ((game_BlockUnit) game_ChessBoard.chessBoardData[i, y - 1].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
                                }
                            }
                            // Row fallback of the column case, again limited to rows that exist.
                            this.processHorizonEffectSet(y);
                            if (y < Constants.NUM_BLOCK_VERTICLE - 1)
                                this.processHorizonEffectSet(y + 1);
                            if (y > 0)
                                this.processHorizonEffectSet(y - 1);
                            effectFunc.Call(new object[] { 0, y, 0, 0, Constants.BLOCK_CLEAR_EFFECT_HORIZON_LINE_TRIPLE, null });
                        }
                    }
                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).lineWay = 0;
                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).score = Constants.BLOCK_CLEAR_SCORE_3;
                    // Both line blasts reset lineWay and set the score outright before the sound.
                    if (soundMaster != null)
                        soundMaster.playSound(Constants.SOUND_CODE_CAN_4);
                }
                else if (clearType == Constants.BLOCK_CLEAR_TYPE_FULL_BOOM)       //full boom
                {
                    // Full blast: every cell on the board is re-queued and marked for special
                    // clear with effect argument 1, the only place that value is passed in this
                    // class. bIsFullBlow then stops the row and column helpers from resetting
                    // effects to 0 for the rest of this preClearCheck call. The triggering cell is
                    // re-queued as well, so the next sweep visits every cell again.
                    for (i = 0; i < Constants.NUM_BLOCK_HORIZON; i++)
                    {
                        for (j = 0; j < Constants.NUM_BLOCK_VERTICLE; j++)
                        {
                            ((game_BlockUnit) game_ChessBoard.chessBoardData[i, j].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                            ((game_BlockUnit) game_ChessBoard.chessBoardData[i, j].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
                            ((game_BlockUnit) game_ChessBoard.chessBoardData[i, j].GetComponent(typeof(game_BlockUnit))).setClearEffect(Constants.BLOCK_CLEAR_EFFECT_NORMAL, 1);
                            // Set inside the loop, so it becomes true once any cell is processed;
                            // on a board with no cells it stays false.
                            bIsFullBlow = true;
                        }
                    }
                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).score = Constants.BLOCK_CLEAR_SCORE_3;
                    if (soundMaster != null)
                        soundMaster.playSound(Constants.SOUND_CODE_CAN_5);
                    // A single callback at (0, 0) stands for the whole board.
                    effectFunc.Call(new object[] { 0, 0, 0, 0, Constants.BLOCK_CLEAR_EFFECT_FULL_BOMB, null });
                }
                else if (clearType == Constants.BLOCK_CLEAR_TYPE_COLOR_BOOM)       //color boom
                {
                    // Colour blast: selects every cell of the colour that the triggering block's
                    // paramClear names as a block code (colour + 1). Those cells are re-queued and
                    // given a score of BLOCK_CLEAR_SCORE_3. The block that triggered the blast is
                    // marked after the loop.
                    for (i = 0; i < Constants.NUM_BLOCK_HORIZON; i++)
                    {
                        // Example: with paramClear 3, every cell whose colorCode is 2 matches. If
                        // the triggering cell matches its own test it is re-queued and scored here
                        // like any other match; if not, it is only marked after the loop, stays
                        // checked and gets no score from this branch.
                        for (j = 0; j < Constants.NUM_BLOCK_VERTICLE; j++)
                        {
                            if (((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).paramClear == ((game_BlockUnit) game_ChessBoard.chessBoardData[i, j].GetComponent(typeof(game_BlockUnit))).colorCode + 1)
                            {
                                ((game_BlockUnit) game_ChessBoard.chessBoardData[i, j].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                                ((game_BlockUnit) game_ChessBoard.chessBoardData[i, j].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
                                ((game_BlockUnit) game_ChessBoard.chessBoardData[i, j].GetComponent(typeof(game_BlockUnit))).setClearEffect(Constants.BLOCK_CLEAR_EFFECT_NORMAL, 0);
                                ((game_BlockUnit) game_ChessBoard.chessBoardData[i, j].GetComponent(typeof(game_BlockUnit))).score = Constants.BLOCK_CLEAR_SCORE_3;
                            }
                        }
                    }
                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).markAsClearSpecial();
                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).setClearEffect(Constants.BLOCK_CLEAR_EFFECT_NORMAL, 0);
                    // Each blast kind has its own sound code, box through full using CAN_1 to
                    // CAN_5, while the colour blast reuses the cross blast's CAN_3.
                    if (soundMaster != null)
                        soundMaster.playSound(Constants.SOUND_CODE_CAN_3);
                }
                else if (clearType == Constants.BLOCK_CLEAR_TYPE_TRANSFER_TYPE)       //transfer to another type
                {
                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).markAsTransfer();
                }
                else if (clearType == Constants.BLOCK_CLEAR_TYPE_ADD_TIME)       //add time
                {
                    // Add-time clear: spreads to orthogonal neighbours like a normal clear, but
                    // the only condition is BLOCK_STATUS_CLEAR, with no blockCode or bIsSelfClear
                    // test. The cell is then marked cleared, its score floored at
                    // BLOCK_CLEAR_SCORE_3, and the shared game_Main.gameTimer raised.
                    if (((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).status == Constants.BLOCK_STATUS_CLEAR)
                    {
                        // Each in-bounds neighbour is re-queued and its preNearClearNormal raised
                        // by one, the same as in the normal branch.
                        if (u > 0)
                        {
                            ((game_BlockUnit) game_ChessBoard.chessBoardData[u - 1, y].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                            ((game_BlockUnit) game_ChessBoard.chessBoardData[u - 1, y].GetComponent(typeof(game_BlockUnit))).preNearClearNormal = ((game_BlockUnit) game_ChessBoard.chessBoardData[u - 1, y].GetComponent(typeof(game_BlockUnit))).preNearClearNormal + 1;
                        }
                        if (u < Constants.NUM_BLOCK_HORIZON - 1)
                        {
                            ((game_BlockUnit) game_ChessBoard.chessBoardData[u + 1, y].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                            ((game_BlockUnit) game_ChessBoard.chessBoardData[u + 1, y].GetComponent(typeof(game_BlockUnit))).preNearClearNormal = ((game_BlockUnit) game_ChessBoard.chessBoardData[u + 1, y].GetComponent(typeof(game_BlockUnit))).preNearClearNormal + 1;
                        }
                        if (y < Constants.NUM_BLOCK_VERTICLE - 1)
                        {
                            ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y + 1].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                            ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y + 1].GetComponent(typeof(game_BlockUnit))).preNearClearNormal = ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y + 1].GetComponent(typeof(game_BlockUnit))).preNearClearNormal + 1;
                        }
                        if (y > 0)
                        {
                            ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y - 1].GetComponent(typeof(game_BlockUnit))).bIsPreChecked = false;
                            ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y - 1].GetComponent(typeof(game_BlockUnit))).preNearClearNormal = ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y - 1].GetComponent(typeof(game_BlockUnit))).preNearClearNormal + 1;
                        }
                    }
                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).markAsClear();
                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).setClearEffect(Constants.BLOCK_CLEAR_EFFECT_NORMAL, 0);
                    // Same floor as the normal branch: only a score below BLOCK_CLEAR_SCORE_3 is
                    // raised.
                    if (((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).score < Constants.BLOCK_CLEAR_SCORE_3)
                    {
                        ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).score = Constants.BLOCK_CLEAR_SCORE_3;
                    }
                    // Added each time a cell is processed with this type, not once per call; two
                    // such cells in one sweep add 10.
                    game_Main.gameTimer += 5;
                }
                else if (clearType == Constants.BLOCK_ACTION_TYPE_COLOR_CHANGE)       //color_change
                {
                }
                else if (clearType == Constants.BLOCK_ACTION_TYPE_CROSS_1)
                {
                }
            }
        }
        // Second pass after the scan: every cell left in BLOCK_STATUS_TRANSFER by markAsTransfer
        // is converted with transferToType. Running it after the whole grid is scanned means no
        // converted block is met again by the rest of this sweep.
        for (y = 0; y < Constants.NUM_BLOCK_VERTICLE; y++)
        {
            for (u = 0; u < Constants.NUM_BLOCK_HORIZON; u++)
            {
                // Converted cells are not re-queued here; they keep whatever checked flag the scan
                // left.
                if (((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).status == Constants.BLOCK_STATUS_TRANSFER)
                    ((game_BlockUnit) game_ChessBoard.chessBoardData[u, y].GetComponent(typeof(game_BlockUnit))).transferToType();
            }
        }
    }

    /// <summary>
    /// Returns false at the first cell whose bIsPreChecked is false and true only when every cell
    /// is checked; a board with zero columns or rows returns true.
    /// </summary>
    private bool checkHasAllChecked()
    {
        int i;
        int h;
        // Scans column by column, a different order from the sweep, which does not matter since
        // only the existence of an unchecked cell is tested.
        for (i = 0; i < Constants.NUM_BLOCK_HORIZON; i++)
        {
            for (h = 0; h < Constants.NUM_BLOCK_VERTICLE; h++)
            {
                if (((game_BlockUnit) game_ChessBoard.chessBoardData[i, h].GetComponent(typeof(game_BlockUnit))).bIsPreChecked == false)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Spreads a score outward from (clearX, clearY) in four straight walks: right, left, toward
    /// higher y and toward y = 0. Cells not in BLOCK_STATUS_CLEAR are passed over without stopping;
    /// a CLEAR cell with a lower score is raised, and the first CLEAR cell already at or above the
    /// score ends that walk.
    /// </summary>
    private void setClearScore(int clearX, int clearY, int score)
    {
        int i;
        int j;
        // Example with score s: if x + 1 is not CLEAR, x + 2 is CLEAR with a lower score and x + 3
        // is CLEAR at s, then x + 1 is skipped, x + 2 is raised to s, and the walk stops at x + 3,
        // leaving cells beyond it untouched.
        for (i = clearX; i < Constants.NUM_BLOCK_HORIZON; i++)
        {
            if (((game_BlockUnit) game_ChessBoard.chessBoardData[i, clearY].GetComponent(typeof(game_BlockUnit))).status == Constants.BLOCK_STATUS_CLEAR)
            {
                if (((game_BlockUnit) game_ChessBoard.chessBoardData[i, clearY].GetComponent(typeof(game_BlockUnit))).score < score)
                {
                    ((game_BlockUnit) game_ChessBoard.chessBoardData[i, clearY].GetComponent(typeof(game_BlockUnit))).score = score;
                }
                else
                {
                    // Stopping here keeps a higher score further along the line from being
                    // reached, even if lower CLEAR cells lie past it.
                    break;
                }
            }
        }
        // Each walk restarts at clearX. If the start cell is CLEAR, the first walk leaves it at or
        // above score, so this walk and both vertical walks stop on it at once; only a start cell
        // that is not CLEAR, as in the can branches, lets all four walks spread.
        for (i = clearX; i >= 0; i--)
        {
            if (((game_BlockUnit) game_ChessBoard.chessBoardData[i, clearY].GetComponent(typeof(game_BlockUnit))).status == Constants.BLOCK_STATUS_CLEAR)
            {
                if (((game_BlockUnit) game_ChessBoard.chessBoardData[i, clearY].GetComponent(typeof(game_BlockUnit))).score < score)
                {
                    ((game_BlockUnit) game_ChessBoard.chessBoardData[i, clearY].GetComponent(typeof(game_BlockUnit))).score = score;
                }
                else
                {
                    break;
                }
            }
        }
        // Vertical walk toward higher y along column clearX, with the same skip and stop rules.
        for (j = clearY; j < Constants.NUM_BLOCK_VERTICLE; j++)
        {
            if (((game_BlockUnit) game_ChessBoard.chessBoardData[clearX, j].GetComponent(typeof(game_BlockUnit))).status == Constants.BLOCK_STATUS_CLEAR)
            {
                if (((game_BlockUnit) game_ChessBoard.chessBoardData[clearX, j].GetComponent(typeof(game_BlockUnit))).score < score)
                {
                    ((game_BlockUnit) game_ChessBoard.chessBoardData[clearX, j].GetComponent(typeof(game_BlockUnit))).score = score;
                }
                else
                {
                    break;
                }
            }
        }
        // Vertical walk toward y = 0; it also covers row 0 because the loop runs while j is at
        // least 0.
        for (j = clearY; j >= 0; j--)
        {
            if (((game_BlockUnit) game_ChessBoard.chessBoardData[clearX, j].GetComponent(typeof(game_BlockUnit))).status == Constants.BLOCK_STATUS_CLEAR)
            {
                if (((game_BlockUnit) game_ChessBoard.chessBoardData[clearX, j].GetComponent(typeof(game_BlockUnit))).score < score)
                {
                    ((game_BlockUnit) game_ChessBoard.chessBoardData[clearX, j].GetComponent(typeof(game_BlockUnit))).score = score;
                }
                else
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Sets the normal clear effect, argument 0, on every cell of row y; it does nothing once
    /// bIsFullBlow is set, so the full blast's argument-1 effect is kept. Callers must pass a y
    /// inside the board; the triple line blast checks y + 1 and y - 1 before calling.
    /// </summary>
    private void processHorizonEffectSet(int y)
    {
        int i;
        // The guard applies only to these helpers; the box, colour, normal and add-time branches
        // call setClearEffect directly and are not affected by bIsFullBlow.
        if (bIsFullBlow == true) return;
        for (i = 0; i < Constants.NUM_BLOCK_HORIZON; i++)
        {
            ((game_BlockUnit) game_ChessBoard.chessBoardData[i, y].GetComponent(typeof(game_BlockUnit))).setClearEffect(Constants.BLOCK_CLEAR_EFFECT_NORMAL, 0);
        }
    }

    /// <summary>
    /// Column counterpart of processHorizonEffectSet for column x, under the same bIsFullBlow guard
    /// and the same requirement that x lies inside the board.
    /// </summary>
    private void processVerticleEffectSet(int x)
    {
        int i;
        if (bIsFullBlow == true) return;
        for (i = 0; i < Constants.NUM_BLOCK_VERTICLE; i++)
        {
            ((game_BlockUnit) game_ChessBoard.chessBoardData[x, i].GetComponent(typeof(game_BlockUnit))).setClearEffect(Constants.BLOCK_CLEAR_EFFECT_NORMAL, 0);
        }
    }

}
