/*
 * Holds one block at a grid position that has up to seven columns and seven rows. It decodes an
 * integer block code into type, color, trigger, gravity and clear rules, shows the matching
 * textures, and animates switches, falls and moves with iTween. A board controller drives it
 * through public calls such as setInit, the mark and process methods, clearBlock or
 * clearBlockThenRespawn, and takeAction; it hears back through the cbFunc, effectFunc and
 * scoreFunc callables passed to setInit. The status field is the shared state machine: the caller
 * sets a status, takeAction starts the tween for it, and moveComplete or the effect callbacks
 * advance it, typically to FALLING_DONE or STANDBY, before notifying cbFunc. setInit must run
 * first, because it binds the sprites that setBlockDefinition and every later display step use.
 */
using UnityEngine;

[System.Serializable]
public class game_BlockUnit : MonoBehaviour
{
    /// <summary>
    /// World-space x for each grid column, indexed by nextPos.x or currentPos.x; a column index
    /// outside 0..6 throws.
    /// </summary>
    private int[] posX = new int[]{-193, -128, -64, 0, 64, 128, 193 };
    /// <summary>
    /// World-space y for each grid row; higher row indices sit higher on screen, so a fall moves
    /// toward a smaller y.
    /// </summary>
    private int[] posY = new int[]{-353, -288, -223, -160, -95, -31, 33 };
	private string BLOCK_RES_DIR = "Block/";
	
	#region 移動時間影響 DEBUG
	/// <summary>
	/// Multiplies every move and fall tween duration, so raising it slows all block motion by the
	/// same factor.
	/// </summary>
	private int DEBUG_TIME_RATE = 1;
	#endregion

    /// <summary>
    /// Grid column and row the block logically occupies. It changes only when a move finishes or a
    /// refresh or init snaps the block into place, so while a tween runs it still holds the old
    /// cell.
    /// </summary>
    public Vector2 currentPos;
    /// <summary>
    /// Target cell for the pending action. Either component may be -1, which tells takeAction and
    /// moveComplete to leave that axis unchanged.
    /// </summary>
    private Vector2 nextPos;
    /// <summary>
    /// Queue of further Vector2 targets that moveToPosition adds while a MOVING action is already
    /// under way; moveComplete takes them off the front one at a time.
    /// </summary>
    private UnityScript.Lang.Array nextMove = new UnityScript.Lang.Array();
    public int status;
    /// <summary>
    /// Points accumulated for this block; reportClear and transferToCan consume the value and reset
    /// it to zero, so it is reported only once.
    /// </summary>
    public int score;
    /// <summary>
    /// Pending visual clear effect, merged by setClearEffect and read by playEffect, which resets
    /// it to NOT_SET after dispatching.
    /// </summary>
    public int clearEffect;
    public int lineWay;

    /// <summary>
    /// Raw code last passed to setBlockDefinition. Its hundreds digit selects the family and its
    /// lower digits hold the variant, for example 320 is family 3, variant 20.
    /// </summary>
    private int _blockCode;
    private int _colorCode;
    private int _type;
    private int _typeGravity;
    private int _typeSelfTrigger;
    private int _typeNearTrigger;
    /// <summary>
    /// Hits still needed before a self or near trigger fires. When it is 1 or less the block
    /// clears; larger values are counted down.
    /// </summary>
    private int _paramTrigger;
    private int _typeTurnTrigger;
    private int _typeAction;
    private int _paramAction;
    private int _typeClear;
    /// <summary>
    /// For transfer clears, the block code the block turns into when transferToType runs. Ice also
    /// uses it to hold its next code.
    /// </summary>
    private int _paramClear;

    /// <summary>
    /// Number of rows the block drops. It scales the fall tween time and, on respawn, how far above
    /// the target the new block starts.
    /// </summary>
    private int fallingRange;

    private bool bIsInitFall;
    /// <summary>
    /// True while a tween or effect owns the block; takeAction returns immediately while it is set,
    /// so overlapping moves are not started.
    /// </summary>
    private bool bIsActing;
    /// <summary>
    /// Set once clearBlockFinish has run, so that a repeated finish neither reports score nor sends
    /// CLEAR_FINISH again; respawnBlock clears it.
    /// </summary>
    private bool bIsClearDone;
    public bool bIsPreChecked;
    /// <summary>
    /// Marks that a process* method has already handled this block in the current pass. Every
    /// process method and both markAsClear variants return early while it is set, so the caller
    /// must reset it between passes.
    /// </summary>
    public bool bIsPreBlow;

    /// <summary>
    /// Counts of adjacent normal and special clears, supplied by the caller; the near-trigger
    /// methods subtract these from _paramTrigger.
    /// </summary>
    public int preNearClearNormal;
    public int preNearClearSpecial;


    /// <summary>
    /// The block's own GameObject, assigned in setInit; its transform is both the position moved by
    /// tweens and the scale reset on each redefinition.
    /// </summary>
    private GameObject triggerIcon;
    private OTSprite blockIcon;
    private OTSprite specialIcon;

    /// <summary>
    /// Follow-up for the current clear: 1 ends in respawnBlock, 2 ends in clearBlockFinish, and 0
    /// means playEffect and onEffectFinish start no shrink afterward.
    /// </summary>
    private int clearMode;
    //0: 無
    //1: 消除重生
    //2: 消除
    //3: 轉化

    //===========各種 callback function=========================

    private Boo.Lang.ICallable cbFunc;
    /// <summary>
    /// Along with cbFunc, these callables are given by setInit. cbFunc receives a BLOCK_RESPONSE
    /// code plus the cell; effectFunc receives the cell, code, color, an effect id and an optional
    /// completion callback.
    /// </summary>
    private Boo.Lang.ICallable effectFunc;
    /// <summary>
    /// Receives the column, row and final score of a cleared block. It is called without a null
    /// check whenever that score is positive.
    /// </summary>
    private Boo.Lang.ICallable scoreFunc;

    /// <summary>
    /// When set, the next NORMAL effect only plays a NONE effect and waits for its callback instead
    /// of shrinking right away; playEffect clears it on use.
    /// </summary>
    private bool bIsDelayNormalClear;
    /// <summary>
    /// Set by respawnBlock once the new block has been placed above its target. It lets takeAction
    /// tween a fall even when the block already sits at the target y.
    /// </summary>
    private bool bHasSetPosition;
    public bool bIsSelfClear;

    /// <summary>
    /// Wraps a parameterless System.Action as a Boo ICallable so effectFunc can call back into this
    /// block. It ignores any arguments and returns null.
    /// </summary>
    private class EffectCallback : Boo.Lang.ICallable
    {
        private System.Action action;

        public EffectCallback(System.Action action)
        {
            this.action = action;
        }

        public object Call(object[] args)
        {
            action();
            return null;
        }
    }


    //===========設定與初始化==================
    //setBlock: 設定方塊的定義  setInit: 設定方塊的初始位置與邏輯參考
    public virtual void setBlockDefinition(int code)
    {
        // Resets the block to a blank state first: the object's scale goes back to BLOCK_WIDTH on
        // both axes, which undoes earlier shrink tweens, and both icons are hidden. Any branch
        // below that never sets an icon, such as 999, leaves the block invisible. Fields a branch
        // does not assign keep their previous values. triggerIcon and blockIcon must already be
        // bound by setInit.
        Vector3 triggerScale = triggerIcon.transform.localScale;
        triggerScale.y = Constants.BLOCK_WIDTH;
        triggerIcon.transform.localScale = triggerScale;
        triggerScale = triggerIcon.transform.localScale;
        triggerScale.x = Constants.BLOCK_WIDTH;
        triggerIcon.transform.localScale = triggerScale;
        blockIcon.alpha = 0;

        if (specialIcon != null)
        {
            Vector2 specialSize = specialIcon.size;
            specialSize.y = 1;
            specialIcon.size = specialSize;
            specialSize = specialIcon.size;
            specialSize.x = 1;
            specialIcon.size = specialSize;
            specialIcon.alpha = 0;
        }
        // _blockCode is stored before setColor runs, so setColor's ice check sees the new code and
        // not the old one.
        _blockCode = code;
        // -1 builds a plain block of random color, the same result as code 0.
        if (code == -1)
        {
            _type = Constants.BLOCK_TYPE_NORMAL;
            setColor(Constants.BLOCK_COLOR_RANDOM);

            _blockCode = -1;
            _typeGravity = Constants.BLOCK_GRAVITY_TYPE_NORMAL;
            _typeSelfTrigger = Constants.BLOCK_SELF_TRIGGER_TYPE_NORMAL;
            _typeNearTrigger = Constants.BLOCK_NEAR_TRIGGER_TYPE_NONE;
            _typeTurnTrigger = Constants.BLOCK_TURN_TRIGGER_TYPE_NONE;
            _typeAction = Constants.BLOCK_ACTION_TYPE_NONE;
            _typeClear = Constants.BLOCK_CLEAR_TYPE_NORMAL;

            _paramTrigger = 1;
            _paramAction = 0;
            _paramClear = 0;
        }
        else if ((code / 100) == 0)
        {	//一般方塊
            _type = Constants.BLOCK_TYPE_NORMAL;
            // Codes 1 to 99 fix the color as code minus one, for example code 3 gives color 2; 0
            // picks a random color.
            if (code == 0)
                setColor(Constants.BLOCK_COLOR_RANDOM);
            else
                setColor(code - 1);

            _typeGravity = Constants.BLOCK_GRAVITY_TYPE_NORMAL;
            _typeSelfTrigger = Constants.BLOCK_SELF_TRIGGER_TYPE_NORMAL;
            _typeNearTrigger = Constants.BLOCK_NEAR_TRIGGER_TYPE_NONE;
            _typeTurnTrigger = Constants.BLOCK_TURN_TRIGGER_TYPE_NONE;
            _typeAction = Constants.BLOCK_ACTION_TYPE_NONE;
            _typeClear = Constants.BLOCK_CLEAR_TYPE_NORMAL;

            _paramTrigger = 1;
            _paramAction = 0;
            _paramClear = 0;
        }
        else if (code == 999)
        {	//屏障方塊
            // Root gravity and no self trigger keep code 999 fixed and unaffected by its own
            // clears; no icon is set, so it stays hidden after the reset above.
            _type = Constants.BLOCK_TYPE_STUCK;
            _colorCode = -1;
            _typeGravity = Constants.BLOCK_GRAVITY_TYPE_ROOT;
            _typeSelfTrigger = Constants.BLOCK_SELF_TRIGGER_TYPE_NONE;
            _typeNearTrigger = Constants.BLOCK_NEAR_TRIGGER_TYPE_NONE;
            _typeTurnTrigger = Constants.BLOCK_TURN_TRIGGER_TYPE_NONE;
            _typeAction = Constants.BLOCK_ACTION_TYPE_NONE;
            _typeClear = Constants.BLOCK_CLEAR_TYPE_NONE;

            _paramTrigger = 0;
            _paramAction = 0;
            _paramClear = 0;
        }
        else switch ((code / 100))
        {						//非一般方塊
            case 1:       //貓咪
                // This branch sets neither _typeAction nor _paramTrigger, so both keep the values
                // from the block's previous definition.
                _type = Constants.BLOCK_TYPE_CAN;
                _colorCode = -1;
                _typeGravity = Constants.BLOCK_GRAVITY_TYPE_NORMAL;
                _typeSelfTrigger = Constants.BLOCK_SELF_TRIGGER_TYPE_NORMAL;
                _typeNearTrigger = Constants.BLOCK_NEAR_TRIGGER_TYPE_NONE;
                _typeTurnTrigger = Constants.BLOCK_TURN_TRIGGER_TYPE_NONE;

                // The variant digits pick the blast pattern, from 10 for a line up to 50 for a
                // full blast; any other variant leaves _typeClear unchanged.
                switch (code % 100)
                {
                    case 10: _typeClear = Constants.BLOCK_CLEAR_TYPE_LINE_BOOM; break;
                    case 20: _typeClear = Constants.BLOCK_CLEAR_TYPE_BOX_BOOM; break;
                    case 30: _typeClear = Constants.BLOCK_CLEAR_TYPE_CROSS_BOOM; break;
                    case 40: _typeClear = Constants.BLOCK_CLEAR_TYPE_TRIPLE_LINE_BOOM; break;
                    case 50: _typeClear = Constants.BLOCK_CLEAR_TYPE_FULL_BOOM; break;
                    default: break;
                }
                setBlockIcon(DataStore.getBlockIconByCode(code));
                break;
            case 2:       //鐵塊
                _type = Constants.BLOCK_TYPE_IRON;
                _colorCode = -1;
                _typeGravity = Constants.BLOCK_GRAVITY_TYPE_ROOT;
                _typeSelfTrigger = Constants.BLOCK_SELF_TRIGGER_TYPE_NONE;
                _typeNearTrigger = Constants.BLOCK_NEAR_TRIGGER_TYPE_NONE;
                _typeTurnTrigger = Constants.BLOCK_TURN_TRIGGER_TYPE_NONE;
                _typeAction = Constants.BLOCK_ACTION_TYPE_NONE;
                _typeClear = Constants.BLOCK_CLEAR_TYPE_NONE;

                _paramTrigger = 0;
                _paramAction = 0;
                _paramClear = 0;
                setBlockIcon(DataStore.getBlockIconByCode(code));
                break;
            case 3:     //石頭
                _type = Constants.BLOCK_TYPE_STONE;
                _colorCode = -1;
                _typeGravity = Constants.BLOCK_GRAVITY_TYPE_ROOT;
                _typeSelfTrigger = Constants.BLOCK_SELF_TRIGGER_TYPE_NORMAL;
                _typeNearTrigger = Constants.BLOCK_NEAR_TRIGGER_TYPE_NORMAL_ONLY;
                _typeTurnTrigger = Constants.BLOCK_TURN_TRIGGER_TYPE_NONE;
                _typeAction = Constants.BLOCK_ACTION_TYPE_NONE;

                // Variants form a chain through transferToType: 330 becomes 320, 320 becomes 310,
                // and 310 clears normally.
                switch (code % 100)
                {
                    case 10:
                        _typeClear = Constants.BLOCK_CLEAR_TYPE_NORMAL;
                        _paramClear = 0;
                        break;
                    case 20:
                        _typeClear = Constants.BLOCK_CLEAR_TYPE_TRANSFER_TYPE;
                        _paramClear = 310;
                        break;
                    case 30:
                        _typeClear = Constants.BLOCK_CLEAR_TYPE_TRANSFER_TYPE;
                        _paramClear = 320;
                        break;
                    default: break;
                }
                _paramTrigger = 1;
                _paramAction = 0;
                setBlockIcon(DataStore.getBlockIconByCode(code));
                break;
            case 4:     //寒冰
                _type = Constants.BLOCK_TYPE_ICE;
                _typeGravity = Constants.BLOCK_GRAVITY_TYPE_ROOT;
                _typeSelfTrigger = Constants.BLOCK_SELF_TRIGGER_TYPE_NORMAL;
                _typeNearTrigger = Constants.BLOCK_NEAR_TRIGGER_TYPE_NONE;
                _typeTurnTrigger = Constants.BLOCK_TURN_TRIGGER_TYPE_NONE;
                _typeAction = Constants.BLOCK_ACTION_TYPE_NONE;
                _typeClear = Constants.BLOCK_CLEAR_TYPE_TRANSFER_TYPE;

                // Both digits come from the last two digits of the code. For 423 the rank is 2 and
                // the color digit is 3, which gives setColor(2).
                int rank = ((code % 100) / 10);
                int colorCode = ((code % 100) % 10);
                if (colorCode == 0)
                    setColor(Constants.BLOCK_COLOR_RANDOM);
                else
                    setColor(colorCode - 1);

                // Converts back to a 1-based color to build the next code. For 423 this gives 3,
                // so _paramClear becomes 413; rank 1 yields 1..5, which is a plain colored block
                // code.
                colorCode = _colorCode + 1;
                switch (rank)
                {
                    case 1:
                        _paramClear = colorCode;
                        setSpecialIcon(DataStore.getBlockIconByCode(410));
                        break;
                    case 2:
                        _paramClear = 410 + colorCode;
                        setSpecialIcon(DataStore.getBlockIconByCode(420));
                        break;
                    case 3:
                        _paramClear = 420 + colorCode;
                        setSpecialIcon(DataStore.getBlockIconByCode(430));
                        break;
                    default: break;
                }
                _paramTrigger = 1;
                _paramAction = 0;
                break;
            case 5:	//貓咪陷阱
                _type = Constants.BLOCK_TYPE_CATITEM;
                _colorCode = -1;
                _typeGravity = Constants.BLOCK_GRAVITY_TYPE_NORMAL;
                _typeSelfTrigger = Constants.BLOCK_SELF_TRIGGER_TYPE_NORMAL;
                _typeNearTrigger = Constants.BLOCK_NEAR_TRIGGER_TYPE_NORMAL_ONLY;
                _typeTurnTrigger = Constants.BLOCK_TURN_TRIGGER_TYPE_NONE;
                _typeAction = Constants.BLOCK_ACTION_TYPE_NONE;

                switch (code % 100)
                {
                    case 10:
                        _typeClear = Constants.BLOCK_CLEAR_TYPE_CROSS_BOOM;
                        _paramClear = 0;
                        break;
                    case 20:
                        _typeClear = Constants.BLOCK_CLEAR_TYPE_FULL_BOOM;
                        _paramClear = 0;
                        break;
                    case 30:
                        _typeClear = Constants.BLOCK_CLEAR_TYPE_COLOR_BOOM;
                        // Takes the hundreds digit of the collected cat id, for example 1234 gives
                        // 2, as the color this blast targets.
                        _paramClear = (DataStore.userCollectCatData.setCatId / 100) % 10;
                        break;
                    default: break;
                }
                _paramTrigger = 1;
                _paramAction = 0;
                setBlockIcon(DataStore.getBlockIconByCode(code));
                break;
            case 6:	//路障
                _type = Constants.BLOCK_TYPE_ROADBLOCK;
                _colorCode = -1;
                _typeGravity = Constants.BLOCK_GRAVITY_TYPE_ROOT;
                _typeSelfTrigger = Constants.BLOCK_SELF_TRIGGER_TYPE_SPECIAL_ONLY;
                _typeNearTrigger = Constants.BLOCK_NEAR_TRIGGER_TYPE_NONE;
                _typeTurnTrigger = Constants.BLOCK_TURN_TRIGGER_TYPE_NONE;
                _typeAction = Constants.BLOCK_ACTION_TYPE_NONE;
                // Same chain as the stone family: 630 becomes 620, 620 becomes 610, and 610 clears
                // normally. The block self-triggers only on special clears.
                switch (code % 100)
                {
                    case 10:
                        _typeClear = Constants.BLOCK_CLEAR_TYPE_NORMAL;
                        _paramClear = 0;
                        break;
                    case 20:
                        _typeClear = Constants.BLOCK_CLEAR_TYPE_TRANSFER_TYPE;
                        _paramClear = 610;
                        break;
                    case 30:
                        _typeClear = Constants.BLOCK_CLEAR_TYPE_TRANSFER_TYPE;
                        _paramClear = 620;
                        break;
                    default: break;
                }
                _paramTrigger = 1;
                _paramAction = 0;
                setBlockIcon(DataStore.getBlockIconByCode(code));
                break;
            case 7:     //時間
                _type = Constants.BLOCK_TYPE_CLOCK;
                // Stores the last digit as the color code directly, without calling setColor, so
                // the icon comes only from the code lookup.
                _colorCode = (code % 100) % 10;
                _typeGravity = Constants.BLOCK_GRAVITY_TYPE_NORMAL;
                _typeSelfTrigger = Constants.BLOCK_SELF_TRIGGER_TYPE_NORMAL;
                _typeNearTrigger = Constants.BLOCK_NEAR_TRIGGER_TYPE_NONE;
                _typeTurnTrigger = Constants.BLOCK_TURN_TRIGGER_TYPE_NONE;
                _typeAction = Constants.BLOCK_ACTION_TYPE_NONE;
                _typeClear = Constants.BLOCK_CLEAR_TYPE_ADD_TIME;
                _paramTrigger = 1;
                _paramAction = 0;
                _paramClear = 5;
                setBlockIcon(DataStore.getBlockIconByCode(code));
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// A random color is an integer from 0 to 4, because Random.Range's upper bound is exclusive
    /// for ints. The value indexes game_Main.blockIconList, so the list must cover every color code
    /// passed in.
    /// </summary>
    public virtual void setColor(int color)
    {
        if (color == Constants.BLOCK_COLOR_RANDOM)
            _colorCode = Random.Range(0, 5);
        else
            _colorCode = color;
        setBlockIcon((string)game_Main.blockIconList[_colorCode]);

        // Recomputes the ice target code from the final color, so an ice block recolored later
        // still turns into an ice or plain block of its own color.
        if ((_blockCode / 100) == 4)
        {
            int rank = ((_blockCode % 100) / 10);
            switch (rank)
            {
                case 1: _paramClear = _colorCode + 1; break;
                case 2: _paramClear = 410 + _colorCode + 1;  break;
                case 3: _paramClear = 420 + _colorCode + 1; break;
                default: break;
            }
        }
    }

    /// <summary>
    /// Loads the overlay texture from the Block/ resources folder and resets its size to 1 by 1; it
    /// does nothing when the cell has no special sprite.
    /// </summary>
    void setSpecialIcon(string icon)
    {
        if (specialIcon != null)
        {
            specialIcon.alpha = 1;
            specialIcon.image = (Texture)Resources.Load(BLOCK_RES_DIR + icon);
            Vector2 iconSize = specialIcon.size;
            iconSize.y = 1;
            specialIcon.size = iconSize;
            iconSize = specialIcon.size;
            iconSize.x = 1;
            specialIcon.size = iconSize;
        }
    }
    /// <summary>
    /// Shows the main sprite with a texture loaded from the Block/ resources folder and resets its
    /// size to 1 by 1. Unlike the special sprite, there is no null check, so blockIcon must exist.
    /// </summary>
    void setBlockIcon(string icon)
    {
        blockIcon.alpha = 1;
        blockIcon.image = (Texture)Resources.Load(BLOCK_RES_DIR + icon);
        Vector2 iconSize = blockIcon.size;
        iconSize.y = 1;
        blockIcon.size = iconSize;
        iconSize = blockIcon.size;
        iconSize.x = 1;
        blockIcon.size = iconSize;
    }




    //通用 Init function 
    public virtual void setInit(int _posX, int _posY, int code, Boo.Lang.ICallable cb, Boo.Lang.ICallable effect, Boo.Lang.ICallable score)
    {
        // Runs moveComplete with whatever status is current, which clears bIsActing before the new
        // targets are stored.
        moveComplete();
        nextPos.x = _posX;
        nextPos.y = _posY;
        cbFunc = cb;
        effectFunc = effect;
        scoreFunc = score;

        triggerIcon = gameObject;

        // Child sprites are named by a cell index equal to x times NUM_BLOCK_HORIZON plus y. The
        // special overlay is optional, but the block sprite must exist, otherwise GetComponent is
        // called on null.
        if (gameObject.transform.Find("special" + ((_posX * Constants.NUM_BLOCK_HORIZON) + _posY)) != null)
        {
            specialIcon = (OTSprite)gameObject.transform.Find("special" + ((_posX * Constants.NUM_BLOCK_HORIZON) + _posY)).GetComponent(typeof(OTSprite));
            specialIcon.registerInput = true;
            // Depth 18 for the overlay and 19 for the block sets the order in which the two
            // sprites are drawn.
            specialIcon.depth = 18;
        }
        blockIcon = (OTSprite)gameObject.transform.Find("block" + ((_posX * Constants.NUM_BLOCK_HORIZON) + _posY)).GetComponent(typeof(OTSprite));
        blockIcon.registerInput = true;
        blockIcon.depth = 19;

        // Decodes the code only after the sprites are bound, because setBlockDefinition writes to
        // them. The block is then snapped to its cell with no tween, and currentPos is set to that
        // cell.
        setBlockDefinition(code);
        Vector3 position = triggerIcon.transform.position;
        position.x = posX[(int)nextPos.x];
        triggerIcon.transform.position = position;
        position = triggerIcon.transform.position;
        position.y = posY[(int)nextPos.y];
        triggerIcon.transform.position = position;
        currentPos.x = nextPos.x;
        currentPos.y = nextPos.y;
    }


    //設定方塊啟動動作 与 方塊動作完成後處理
    public virtual void takeAction()
    {
        // Starts the motion for the current status. Each branch that tweens sets bIsActing, and
        // the tween's completion calls moveComplete on this GameObject, which clears the flag and
        // advances status.
        if (bIsActing)
            return;

        int currentStatus = status;
        if (currentStatus == Constants.BLOCK_STATUS_SWITCHING)
        {
            bIsActing = true;
            // Each axis gets its own 0.1 second tween, and each tween calls moveComplete when it
            // ends; an axis of -1 is left where it is.
            if (nextPos.x != -1)
                iTween.MoveTo(gameObject, iTween.Hash("x", posX[(int)nextPos.x], "time", 0.1f * DEBUG_TIME_RATE, "easetype", "linear", "oncomplete", "moveComplete", "oncompletetarget", gameObject));
            if (nextPos.y != -1)
                iTween.MoveTo(gameObject, iTween.Hash("y", posY[(int)nextPos.y], "time", 0.1f * DEBUG_TIME_RATE, "easetype", "linear", "oncomplete", "moveComplete", "oncompletetarget", gameObject));
        }
        else if (currentStatus == Constants.BLOCK_STATUS_FALLING || currentStatus == Constants.BLOCK_STATUS_FALLING_REPLACE)
        {
            // An unmoved block already resting on its target row does nothing. A freshly respawned
            // block, with bHasSetPosition set, still gets a tween so that moveComplete reports its
            // arrival.
            if (triggerIcon.transform.position.y == posY[(int)nextPos.y] && !bHasSetPosition)
                return;
            // Only blocks at or above the target fall. The time grows with fallingRange, for
            // example 3 rows take 3 × 0.08 = 0.24 seconds, and easeInQuad accelerates the drop.
            if (triggerIcon.transform.position.y >= posY[(int)nextPos.y])
            {
                bIsActing = true;
                iTween.MoveTo(gameObject, iTween.Hash("y", posY[(int)nextPos.y], "time", fallingRange * 0.08f * DEBUG_TIME_RATE, "easetype", "easeInQuad", "oncomplete", "moveComplete", "oncompletetarget", gameObject));
            }
            return;
        }
        else if (currentStatus == Constants.BLOCK_STATUS_MOVING)
        {
            bIsActing = true;
            // Moves both axes in one 0.2 second tween. moveComplete then either loads the next
            // queued target, which starts on the next takeAction call, or finishes.
            iTween.MoveTo(gameObject, iTween.Hash("x", posX[(int)nextPos.x], "y", posY[(int)nextPos.y], "time", 0.2f * DEBUG_TIME_RATE, "easetype", "linear", "oncomplete", "moveComplete", "oncompletetarget", gameObject));
        }
        else if (currentStatus == Constants.BLOCK_STATUS_REFRESH_MOVE_START)
        {
            // A refresh teleports the block with no tween or bIsActing, then reports
            // REFRESH_FINISH at once. refreshToPosition has already replaced any -1 axis with the
            // current one.
            if (nextPos.x != -1)
            {
                int newPosX = posX[(int)nextPos.x];
                Vector3 position = gameObject.transform.position;
                position.x = newPosX;
                gameObject.transform.position = position;
                currentPos.x = nextPos.x;
            }
            if (nextPos.y != -1)
            {
                int newPosY = posY[(int)nextPos.y];
                Vector3 position = gameObject.transform.position;
                position.y = newPosY;
                gameObject.transform.position = position;
                currentPos.y = nextPos.y;
            }
            status = Constants.BLOCK_STATUS_FALLING_DONE;
            if (cbFunc != null)
                cbFunc.Call(new object[] { Constants.BLOCK_RESPONSE_REFRESH_FINISH, currentPos.x, currentPos.y });
        }
    }

    /// <summary>
    /// Tween completion handler. It commits nextPos into currentPos for the finished status, moves
    /// status on, and notifies cbFunc; setInit also calls it directly to reset bIsActing.
    /// </summary>
    void moveComplete()
    {
        bIsActing = false;
        int currentStatus = status;
        if (currentStatus == Constants.BLOCK_STATUS_SWITCHING)
        {
            if (nextPos.x != -1)
                currentPos.x = nextPos.x;
            if (nextPos.y != -1)
                currentPos.y = nextPos.y;
            status = Constants.BLOCK_STATUS_STANDBY;
            if (cbFunc != null)
                cbFunc.Call(new object[] { Constants.BLOCK_RESPONSE_MOVE_FINISH, currentPos.x, currentPos.y });
        }
        else if (currentStatus == Constants.BLOCK_STATUS_FALLING)
        {
            if (nextPos.x != -1)
                currentPos.x = nextPos.x;
            if (nextPos.y != -1)
                currentPos.y = nextPos.y;
            status = Constants.BLOCK_STATUS_FALLING_DONE;
            if (cbFunc != null)
                cbFunc.Call(new object[] { Constants.BLOCK_RESPONSE_MOVE_FINISH, currentPos.x, currentPos.y });
        }
        else if (currentStatus == Constants.BLOCK_STATUS_FALLING_REPLACE)
        {
            if (nextPos.x != -1)
                currentPos.x = nextPos.x;
            if (nextPos.y != -1)
                currentPos.y = nextPos.y;
            status = Constants.BLOCK_STATUS_FALLING_DONE;
            if (cbFunc != null)
                cbFunc.Call(new object[] { Constants.BLOCK_RESPONSE_MOVE_FINISH, currentPos.x, currentPos.y });
        }
        else if (currentStatus == Constants.BLOCK_STATUS_MOVING)
        {
            if (nextPos.x != -1)
                currentPos.x = nextPos.x;
            if (nextPos.y != -1)
                currentPos.y = nextPos.y;
            // Follows queued moves in order. Status stays MOVING while the queue has entries, and
            // MOVE_FINISH is sent only after the last one.
            if (nextMove.length > 0)
            {
                Vector2 getNewPos = (Vector2)nextMove[0];
                nextPos.x = getNewPos.x;
                nextPos.y = getNewPos.y;
                nextMove.shift();
            }
            else
            {
                status = Constants.BLOCK_STATUS_FALLING_DONE;
                if (cbFunc != null)
                    cbFunc.Call(new object[] { Constants.BLOCK_RESPONSE_MOVE_FINISH, currentPos.x, currentPos.y });
            }
        }
        else if (currentStatus == Constants.BLOCK_STATUS_REFRESH_MOVE_START)
        {
            status = Constants.BLOCK_STATUS_REFRESH_MOVE_END;
            takeAction();
        }
        else if (currentStatus == Constants.BLOCK_STATUS_REFRESH_MOVE_END)
        {
            if (nextPos.x != -1)
                currentPos.x = nextPos.x;
            if (nextPos.y != -1)
                currentPos.y = nextPos.y;
            status = Constants.BLOCK_STATUS_FALLING_DONE;
            if (cbFunc != null)
                cbFunc.Call(new object[] { Constants.BLOCK_RESPONSE_REFRESH_FINISH, currentPos.x, currentPos.y });
        }
    }


    /********************************************************
	檢查一般消除的觸發狀態，回傳至少需要作進一步判斷的消除type
	*******************************************************/

    public virtual int processNormalClear()
    {
        // Handles a hit from a normal clear on this block and returns the clear or action type the
        // caller must resolve next, or NONE. If the trigger count is used up, it fires; otherwise
        // it counts down. With _paramTrigger 3 the first hit leaves 2, the second leaves 1, and
        // the third fires.
        if (bIsPreBlow)
            return Constants.BLOCK_CLEAR_TYPE_NONE;


        if (_typeSelfTrigger == Constants.BLOCK_SELF_TRIGGER_TYPE_NONE)
        {
            status = Constants.BLOCK_STATUS_STANDBY;
            return Constants.BLOCK_CLEAR_TYPE_NONE;
        }
        else if ((_typeSelfTrigger == Constants.BLOCK_SELF_TRIGGER_TYPE_NORMAL && _paramTrigger <= 1) ||
                 (_typeSelfTrigger == Constants.BLOCK_SELF_TRIGGER_TYPE_NORMAL_ONLY && _paramTrigger <= 1))
        {
            // Flags the block so later processing in the same pass skips it. A block with no clear
            // type is put back to STANDBY, since nothing will remove it.
            bIsPreBlow = true;
            if (_typeClear == Constants.BLOCK_CLEAR_TYPE_NONE)
                status = Constants.BLOCK_STATUS_STANDBY;

            // The type is read before being reset, so a can or cat item blasts this time and acts
            // as a plain clear if it is triggered again.
            int retType = _typeClear;
            if (_type == Constants.BLOCK_TYPE_CAN || _type == Constants.BLOCK_TYPE_CATITEM)
            {
                _typeClear = Constants.BLOCK_CLEAR_TYPE_NORMAL;
            }

            return retType;
        }
        else if ((_typeSelfTrigger == Constants.BLOCK_SELF_TRIGGER_TYPE_NORMAL && _paramTrigger > 1) ||
                 (_typeSelfTrigger == Constants.BLOCK_SELF_TRIGGER_TYPE_NORMAL_ONLY && _paramTrigger > 1))
        {
            bIsPreBlow = true;
            status = Constants.BLOCK_STATUS_STANDBY;
            // A block that still needs more hits stays on the board and returns its action type
            // only when it has an action and no turn trigger.
            _paramTrigger--;
            if (_typeTurnTrigger == Constants.BLOCK_TURN_TRIGGER_TYPE_NONE &&
                _typeAction != Constants.BLOCK_ACTION_TYPE_NONE)
            {
                return _typeAction;
            }
        }
        return Constants.BLOCK_CLEAR_TYPE_NONE;
    }//end func

    /// <summary>
    /// Same as processNormalClear for special clears, except that SPECIAL_ONLY blocks fire here and
    /// NORMAL_ONLY blocks do not.
    /// </summary>
    public virtual int processSpecialClear()
    {
        if (bIsPreBlow)
            return Constants.BLOCK_CLEAR_TYPE_NONE;


        if (_typeSelfTrigger == Constants.BLOCK_SELF_TRIGGER_TYPE_NONE)
        {
            status = Constants.BLOCK_STATUS_STANDBY;
            return Constants.BLOCK_CLEAR_TYPE_NONE;
        }
        else if ((_typeSelfTrigger == Constants.BLOCK_SELF_TRIGGER_TYPE_NORMAL && _paramTrigger <= 1) ||
                 (_typeSelfTrigger == Constants.BLOCK_SELF_TRIGGER_TYPE_SPECIAL_ONLY && _paramTrigger <= 1))
        {
            bIsPreBlow = true;
            if (_typeClear == Constants.BLOCK_CLEAR_TYPE_NONE)
                status = Constants.BLOCK_STATUS_STANDBY;
            int retType = _typeClear;
            if (_type == Constants.BLOCK_TYPE_CAN || _type == Constants.BLOCK_TYPE_CATITEM)
            {
                _typeClear = Constants.BLOCK_CLEAR_TYPE_NORMAL;
            }
            return retType;
        }
        else if ((_typeSelfTrigger == Constants.BLOCK_SELF_TRIGGER_TYPE_NORMAL && _paramTrigger > 1) ||
                 (_typeSelfTrigger == Constants.BLOCK_SELF_TRIGGER_TYPE_SPECIAL_ONLY && _paramTrigger > 1))
        {
            bIsPreBlow = true;
            status = Constants.BLOCK_STATUS_STANDBY;
            _paramTrigger--;
            if (_typeTurnTrigger == Constants.BLOCK_TURN_TRIGGER_TYPE_NONE &&
                _typeAction != Constants.BLOCK_ACTION_TYPE_NONE)
            {
                return _typeAction;
            }
        }
        return Constants.BLOCK_CLEAR_TYPE_NONE;
    }//end func	



    /// <summary>
    /// Handles clears next to this block. The adjacent count preNearClearNormal is used up in one
    /// step, for example _paramTrigger 3 with 1 neighbor leaves 2, while 2 with 1 neighbor fires. A
    /// firing block is set to CLEAR status, unlike the self-trigger path.
    /// </summary>
    public virtual int processNormalClear_Near()
    {
        if (bIsPreBlow)
            return Constants.BLOCK_CLEAR_TYPE_NONE;


        if (_typeNearTrigger == Constants.BLOCK_NEAR_TRIGGER_TYPE_NONE)
        {
            status = Constants.BLOCK_STATUS_STANDBY;
            return Constants.BLOCK_CLEAR_TYPE_NONE;
        }
        else if ((_typeNearTrigger == Constants.BLOCK_NEAR_TRIGGER_TYPE_NORMAL && _paramTrigger - preNearClearNormal <= 1) ||
                 (_typeNearTrigger == Constants.BLOCK_NEAR_TRIGGER_TYPE_NORMAL_ONLY && _paramTrigger - preNearClearNormal <= 1))
        {
            bIsPreBlow = true;
            status = Constants.BLOCK_STATUS_CLEAR;
            if (_typeClear == Constants.BLOCK_CLEAR_TYPE_NONE)
                status = Constants.BLOCK_STATUS_STANDBY;
            int retType = _typeClear;
            if (_type == Constants.BLOCK_TYPE_CAN || _type == Constants.BLOCK_TYPE_CATITEM)
            {
                _typeClear = Constants.BLOCK_CLEAR_TYPE_NORMAL;
            }
            return retType;
        }
        else if ((_typeNearTrigger == Constants.BLOCK_NEAR_TRIGGER_TYPE_NORMAL && _paramTrigger - preNearClearNormal > 1) ||
                 (_typeNearTrigger == Constants.BLOCK_NEAR_TRIGGER_TYPE_NORMAL_ONLY && _paramTrigger - preNearClearNormal > 1))
        {
            bIsPreBlow = true;
            status = Constants.BLOCK_STATUS_STANDBY;
            _paramTrigger -= preNearClearNormal;
            if (_typeTurnTrigger == Constants.BLOCK_TURN_TRIGGER_TYPE_NONE &&
                _typeAction != Constants.BLOCK_ACTION_TYPE_NONE)
            {
                return _typeAction;
            }
        }
        return Constants.BLOCK_CLEAR_TYPE_NONE;
    }//end func

    /// <summary>
    /// Special-clear counterpart of processNormalClear_Near, using preNearClearSpecial and setting
    /// CLEAR_SPECIAL when the block fires.
    /// </summary>
    public virtual int processSpecialClear_Near()
    {
        if (bIsPreBlow)
            return Constants.BLOCK_CLEAR_TYPE_NONE;


        if (_typeNearTrigger == Constants.BLOCK_NEAR_TRIGGER_TYPE_NONE)
        {
            status = Constants.BLOCK_STATUS_STANDBY;
            return Constants.BLOCK_CLEAR_TYPE_NONE;
        }
        else if ((_typeNearTrigger == Constants.BLOCK_NEAR_TRIGGER_TYPE_NORMAL && _paramTrigger - preNearClearSpecial <= 1) ||
                 (_typeNearTrigger == Constants.BLOCK_NEAR_TRIGGER_TYPE_SPECIAL_ONLY && _paramTrigger - preNearClearSpecial <= 1))
        {
            bIsPreBlow = true;
            status = Constants.BLOCK_STATUS_CLEAR_SPECIAL;
            if (_typeClear == Constants.BLOCK_CLEAR_TYPE_NONE)
                status = Constants.BLOCK_STATUS_STANDBY;

            int retType = _typeClear;
            if (_type == Constants.BLOCK_TYPE_CAN || _type == Constants.BLOCK_TYPE_CATITEM)
            {
                _typeClear = Constants.BLOCK_CLEAR_TYPE_NORMAL;
            }
            return retType;
        }
        else if ((_typeNearTrigger == Constants.BLOCK_NEAR_TRIGGER_TYPE_NORMAL && _paramTrigger - preNearClearSpecial > 1) ||
                 (_typeNearTrigger == Constants.BLOCK_NEAR_TRIGGER_TYPE_SPECIAL_ONLY && _paramTrigger - preNearClearSpecial > 1))
        {
            bIsPreBlow = true;
            status = Constants.BLOCK_STATUS_STANDBY;
            _paramTrigger -= preNearClearSpecial;
            if (_typeTurnTrigger == Constants.BLOCK_TURN_TRIGGER_TYPE_NONE &&
                _typeAction != Constants.BLOCK_ACTION_TYPE_NONE)
            {
                return _typeAction;
            }
        }
        return Constants.BLOCK_CLEAR_TYPE_NONE;
    }//end func	

    //設定方塊清除与處理
    public virtual void clearBlockThenRespawn(int posX, int posY, int startBase, bool delayClear)
    {
        // The parameters posX and posY hide the coordinate arrays inside this method, so here they
        // are plain grid indices. startBase becomes fallingRange, which sets how high the new
        // block appears and how long it falls.
        bHasSetPosition = false;
        bIsDelayNormalClear = delayClear;
        nextPos.x = posX;
        nextPos.y = posY;
        fallingRange = startBase;
        // FALLING is set now so that, once respawnBlock has placed the new block above its cell,
        // the next takeAction drops it into place.
        status = Constants.BLOCK_STATUS_FALLING;
        clearMode = 1;
        playEffect();
    }

    /// <summary>
    /// Runs after the shrink tween ends. It reports the old block's score, rolls a new code, places
    /// the block fallingRange rows above its target, and sends CLEAR_FINISH with the unchanged
    /// currentPos.
    /// </summary>
    void respawnBlock()
    {
        if (!bIsClearDone)
            reportClear();
        bIsSelfClear = false;

        int newType = 0;
        // The roll is 1 to 100. The loop runs from the last entry down to index 1, skipping index
        // 0, and each entry whose percent exceeds the roll overwrites newType, so the lowest such
        // index wins. With percents 30 at index 1 and 10 at index 2, a roll of 5 picks index 1, 20
        // picks index 1, and 50 keeps code 0, a random plain block.
        int randomRate = Random.Range(1, 101);
        if (game_Main.blockDropList.length > 1)
        {
            for (var i = (game_Main.blockDropList.length - 1); i > 0; i--)
            {
                BlockDictData blockData = game_Main.blockDropList[i] as BlockDictData;
                if (randomRate < blockData.percent)
                    newType = blockData.code;
            }
        }
        setBlockDefinition(newType);
        bIsClearDone = false;
        bIsActing = false;

        if (nextPos.x != -1)
        {
            float newPosX = posX[(int)nextPos.x];
            Vector3 position = triggerIcon.transform.position;
            position.x = newPosX;
            triggerIcon.transform.position = position;
        }
        if (nextPos.y != -1)
        {
            // Each row of height is BLOCK_WIDTH + 1 units, so a fallingRange of 2 starts the block
            // 2 × (BLOCK_WIDTH + 1) above its target row.
            float newPosY = (Constants.BLOCK_WIDTH + 1) * fallingRange + posY[(int)nextPos.y];
            Vector3 position = triggerIcon.transform.position;
            position.y = newPosY;
            triggerIcon.transform.position = position;
        }

        if (cbFunc != null)
            cbFunc.Call(new object[] { Constants.BLOCK_RESPONSE_CLEAR_FINISH, currentPos.x, currentPos.y });
        bHasSetPosition = true;
    }

    /// <summary>
    /// Removes the block without a replacement. clearMode 2 routes the effect chain to
    /// clearBlockFinish, and bIsSelfClear records that the block cleared itself.
    /// </summary>
    public virtual void clearBlock(bool delayClear)
    {
        bIsDelayNormalClear = delayClear;
        bIsSelfClear = true;
        clearMode = 2;
        playEffect();
    }
    /// <summary>
    /// Reaches its end through the shrink tween or directly when the block is already at zero
    /// scale. The color becomes -1 and both sprites are hidden, but the GameObject stays for reuse.
    /// </summary>
    void clearBlockFinish()
    {
        if (!bIsClearDone)
            reportClear();
        bIsActing = false;
        _colorCode = -1;

        if (specialIcon != null)
            specialIcon.alpha = 0;
        blockIcon.alpha = 0;
        if (cbFunc != null)
        {
            if (!bIsClearDone)
                cbFunc.Call(new object[] { Constants.BLOCK_RESPONSE_CLEAR_FINISH, currentPos.x, currentPos.y });
            // A stuck block also reports MOVE_FINISH on each call.
            if (_type == Constants.BLOCK_TYPE_STUCK)
                cbFunc.Call(new object[] { Constants.BLOCK_RESPONSE_MOVE_FINISH, currentPos.x, currentPos.y });
        }
        bIsClearDone = true;
    }

    /// <summary>
    /// Applies the combo bonus as score × (1 + combo × rate), truncated to int; for example score
    /// 100, combo 2 and rate 0.5 give 200. game_Main.clearBlock is told the block's code and color
    /// even when the score is zero.
    /// </summary>
    void reportClear()
    {
        int reportScore = (int)(score + (score) * (game_Main.currentCombo * game_Main.comboRate));
        if (reportScore > 0)
            scoreFunc.Call(new object[] { currentPos.x, currentPos.y, reportScore });
        score = 0;
        game_Main.clearBlock(_blockCode, _colorCode, reportScore);
    }

    /// <summary>
    /// Turns a block marked for a can upgrade into the can code matching its status, from 110 to
    /// 150, then reports its score with the same combo formula as reportClear. A status outside
    /// those five leaves the definition unchanged.
    /// </summary>
    public virtual void transferToCan()
    {
        int currentStatus = status;
        if (currentStatus == Constants.BLOCK_STATUS_CLEAR_THEN_SMALL_CAN) setBlockDefinition(110);
        else if (currentStatus == Constants.BLOCK_STATUS_CLEAR_THEN_MEDIUM_CAN) setBlockDefinition(120);
        else if (currentStatus == Constants.BLOCK_STATUS_CLEAR_THEN_LARGE_CAN) setBlockDefinition(130);
        else if (currentStatus == Constants.BLOCK_STATUS_CLEAR_THEN_SUPER_CAN) setBlockDefinition(140);
        else if (currentStatus == Constants.BLOCK_STATUS_CLEAR_THEN_EXTRA_SUPER_CAN) setBlockDefinition(150);
        int reportScore = (int)(score + (score) * (game_Main.currentCombo * game_Main.comboRate));
        if (reportScore > 0)
            scoreFunc.Call(new object[] { currentPos.x, currentPos.y, reportScore });
        score = 0;
        status = Constants.BLOCK_STATUS_FALLING_DONE;
    }

    /// <summary>
    /// Replaces the block with the code in _paramClear, for example ice 423 becomes 413 and then
    /// plain block 3. clearMode 0 means playEffect below plays only the blast visuals and never
    /// shrinks or respawns the block.
    /// </summary>
    public virtual void transferToType()
    {
        setBlockDefinition(_paramClear);
        status = Constants.BLOCK_STATUS_STANDBY;

        clearMode = 0;
        if (clearEffect == Constants.BLOCK_CLEAR_EFFECT_VERTICLE_LINE ||
            clearEffect == Constants.BLOCK_CLEAR_EFFECT_HORIZON_LINE ||
             clearEffect == Constants.BLOCK_CLEAR_EFFECT_BOX_BOMB ||
             clearEffect == Constants.BLOCK_CLEAR_EFFECT_BOX_BOMB_AND_VERTICLE ||
             clearEffect == Constants.BLOCK_CLEAR_EFFECT_BOX_BOMB_AND_HORIZON)
        {   //以出現清除消除時間轉化效果
            playEffect();
        }
        else
        {   //直接轉化
            // The effect is sent after redefinition, so it carries the new code and color and has
            // no completion callback.
            effectFunc.Call(new object[] { currentPos.x, currentPos.y, _blockCode, _colorCode, Constants.BLOCK_CLEAR_EFFECT_NORMAL, null });
        }
    }

    /// <summary>
    /// Used for skill upgrades: hides the block by zero scale and lets the transfer effect call
    /// onTransferToCanEffectFinish to swap in the can. Statuses other than small or medium can do
    /// nothing.
    /// </summary>
    public virtual void transferToCanBySkill()
    {
        int currentStatus = status;
        if (currentStatus == Constants.BLOCK_STATUS_CLEAR_THEN_SMALL_CAN)
        {
            Vector3 scale = gameObject.transform.localScale;
            scale.y = 0;
            gameObject.transform.localScale = scale;
            scale = gameObject.transform.localScale;
            scale.x = 0;
            gameObject.transform.localScale = scale;
            effectFunc.Call(new object[] { currentPos.x, currentPos.y, _blockCode, _colorCode, Constants.BLOCK_CLEAR_EFFECT_TRANSFER_TO_CAN_01, new EffectCallback(onTransferToCanEffectFinish) });
        }
        else if (currentStatus == Constants.BLOCK_STATUS_CLEAR_THEN_MEDIUM_CAN)
        {
            Vector3 scale = gameObject.transform.localScale;
            scale.y = 0;
            gameObject.transform.localScale = scale;
            scale = gameObject.transform.localScale;
            scale.x = 0;
            gameObject.transform.localScale = scale;
            effectFunc.Call(new object[] { currentPos.x, currentPos.y, _blockCode, _colorCode, Constants.BLOCK_CLEAR_EFFECT_TRANSFER_TO_CAN_02, new EffectCallback(onTransferToCanEffectFinish) });
        }
    }

    /// <summary>
    /// setBlockDefinition resets the scale to BLOCK_WIDTH, then both axes are set to 65 before the
    /// block is reported as settled with CLEAR_FINISH.
    /// </summary>
    void onTransferToCanEffectFinish()
    {
        int currentStatus = status;
        if (currentStatus == Constants.BLOCK_STATUS_CLEAR_THEN_SMALL_CAN)
        {
            setBlockDefinition(110);
            Vector3 scale = gameObject.transform.localScale;
            scale.y = 65;
            gameObject.transform.localScale = scale;
            scale = gameObject.transform.localScale;
            scale.x = 65;
            gameObject.transform.localScale = scale;
        }
        else if (currentStatus == Constants.BLOCK_STATUS_CLEAR_THEN_MEDIUM_CAN)
        {
            setBlockDefinition(120);
            Vector3 scale = gameObject.transform.localScale;
            scale.y = 65;
            gameObject.transform.localScale = scale;
            scale = gameObject.transform.localScale;
            scale.x = 65;
            gameObject.transform.localScale = scale;
        }
        status = Constants.BLOCK_STATUS_FALLING_DONE;
        cbFunc.Call(new object[] { Constants.BLOCK_RESPONSE_CLEAR_FINISH, currentPos.x, currentPos.y });
    }

    /// <summary>
    /// Dispatches the pending clearEffect and sets bIsActing until the block's shrink or effect
    /// callback ends. The clearEffect reset at the bottom means onEffectFinish sees NORMAL only if
    /// setClearEffect ran again in between.
    /// </summary>
    void playEffect()
    {
        bIsActing = true;
        int effect = clearEffect;
        if (effect == Constants.BLOCK_CLEAR_EFFECT_NONE)
        {
            effectFunc.Call(new object[] { currentPos.x, currentPos.y, _blockCode, _colorCode, clearEffect, new EffectCallback(onEffectFinish) });
        }
        else if (effect == Constants.BLOCK_CLEAR_EFFECT_NORMAL)
        {
            if (!bIsDelayNormalClear)
            {
                if (clearMode == 1)     //重生方塊
                {
                    clearMode = 0;
                    // A block already shrunk to zero skips the tween and finishes at once, because
                    // a zero-length scale tween is not needed to reach the follow-up.
                    if (gameObject.transform.localScale.x <= 0)
                        respawnBlock();
                    else
                    {
                        iTween.ScaleTo(gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "oncomplete", "respawnBlock", "oncompletetarget", gameObject));
                        effectFunc.Call(new object[] { currentPos.x, currentPos.y, _blockCode, _colorCode, clearEffect, null });
                    }
                }
                else if (clearMode == 2) //方塊消除
                {
                    clearMode = 0;
                    if (gameObject.transform.localScale.x <= 0)
                        clearBlockFinish();
                    else
                    {
                        iTween.ScaleTo(gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "oncomplete", "clearBlockFinish", "oncompletetarget", gameObject));
                        effectFunc.Call(new object[] { currentPos.x, currentPos.y, _blockCode, _colorCode, clearEffect, null });
                    }
                }
            }
            else
            {   //觸發在消除前一個步驟，會在稍後被清除
                // The delay is used once: only a NONE effect plays now, and the shrink waits for
                // onEffectFinish.
                bIsDelayNormalClear = false;
                
                effectFunc.Call(new object[] { currentPos.x, currentPos.y, _blockCode, _colorCode, Constants.BLOCK_CLEAR_EFFECT_NONE, new EffectCallback(onEffectFinish) });
            }
        }
        else if (effect == Constants.BLOCK_CLEAR_EFFECT_VERTICLE_LINE)
        {
            effectFunc.Call(new object[] { currentPos.x, currentPos.y, _blockCode, _colorCode, clearEffect, new EffectCallback(onEffectFinish) });
        }
        else if (effect == Constants.BLOCK_CLEAR_EFFECT_HORIZON_LINE)
        {
            effectFunc.Call(new object[] { currentPos.x, currentPos.y, _blockCode, _colorCode, clearEffect, new EffectCallback(onEffectFinish) });
        }
        else if (effect == Constants.BLOCK_CLEAR_EFFECT_BOX_BOMB)
        {
            // Box and combined effects start several effects, each with its own callback. The
            // first onEffectFinish resets clearMode, so later callbacks start no second shrink.
            effectFunc.Call(new object[] { currentPos.x, currentPos.y, _blockCode, _colorCode, Constants.BLOCK_CLEAR_EFFECT_BOX_BOMB, new EffectCallback(onEffectFinish) });
            effectFunc.Call(new object[] { currentPos.x, currentPos.y, _blockCode, _colorCode, Constants.BLOCK_CLEAR_EFFECT_NONE, new EffectCallback(onEffectFinish) });
        }
        else if (effect == Constants.BLOCK_CLEAR_EFFECT_BOX_BOMB_AND_VERTICLE)
        {
            effectFunc.Call(new object[] { currentPos.x, currentPos.y, _blockCode, _colorCode, Constants.BLOCK_CLEAR_EFFECT_VERTICLE_LINE, new EffectCallback(onEffectFinish) });
            effectFunc.Call(new object[] { currentPos.x, currentPos.y, _blockCode, _colorCode, Constants.BLOCK_CLEAR_EFFECT_BOX_BOMB, new EffectCallback(onEffectFinish) });
            effectFunc.Call(new object[] { currentPos.x, currentPos.y, _blockCode, _colorCode, Constants.BLOCK_CLEAR_EFFECT_NONE, new EffectCallback(onEffectFinish) });
        }
        else if (effect == Constants.BLOCK_CLEAR_EFFECT_BOX_BOMB_AND_HORIZON)
        {
            effectFunc.Call(new object[] { currentPos.x, currentPos.y, _blockCode, _colorCode, Constants.BLOCK_CLEAR_EFFECT_HORIZON_LINE, new EffectCallback(onEffectFinish) });
            effectFunc.Call(new object[] { currentPos.x, currentPos.y, _blockCode, _colorCode, Constants.BLOCK_CLEAR_EFFECT_BOX_BOMB, new EffectCallback(onEffectFinish) });
            effectFunc.Call(new object[] { currentPos.x, currentPos.y, _blockCode, _colorCode, Constants.BLOCK_CLEAR_EFFECT_NONE, new EffectCallback(onEffectFinish) });
        }
        clearEffect = Constants.BLOCK_CLEAR_EFFECT_NOT_SET;
    }

    /// <summary>
    /// Called back by effectFunc. It frees the block, replays a NORMAL effect if one was requested
    /// after playEffect, and for clearMode 1 or 2 starts the 0.3 second shrink that ends in
    /// respawnBlock or clearBlockFinish.
    /// </summary>
    void onEffectFinish()
    {
        bIsActing = false;
        if (clearEffect == Constants.BLOCK_CLEAR_EFFECT_NORMAL)
        {	//清除在前一個動畫中要求特別觸發時
            effectFunc.Call(new object[] { currentPos.x, currentPos.y, _blockCode, _colorCode, clearEffect, null });
        }
        switch (clearMode)//方塊消除
        {
            case 1:     //重生方塊
                clearMode = 0;
                iTween.ScaleTo(gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "oncomplete", "respawnBlock", "oncompletetarget", gameObject));
                break;
            case 2:
                clearMode = 0;
                iTween.ScaleTo(gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "oncomplete", "clearBlockFinish", "oncompletetarget", gameObject));
                break;
            default:
                break;
        }
    }





    /// <summary>
    /// Polls each frame for a click on the block sprite, so the sprite alone is the touch area. A
    /// click is forwarded as MOUSEDOWN only while the game is in standby.
    /// </summary>
    public virtual void Update()
    {

        if (OT.Clicked(blockIcon))
        {	//用1個區塊取代單一方塊所有的touch區域，而不是一個大觸控面積
            if (game_Main.status != Constants.GAME_STATUS_STANDBY)
                return;
            if (cbFunc != null)
                cbFunc.Call(new object[] { Constants.BLOCK_RESPONSE_MOUSEDOWN, currentPos.x, currentPos.y });
        }
    }


    //===========動作與狀態設定==================
    public virtual void switchToPosition(int x, int y)
    {
        // Unlike the other position setters, a switch starts moving immediately.
        nextPos.x = x;
        nextPos.y = y;
        status = Constants.BLOCK_STATUS_SWITCHING;
        takeAction();
    }



    /// <summary>
    /// Stores the fall but does not start it; takeAction must be called. fallingRange is the row
    /// difference, for example from row 5 to row 2 gives 3.
    /// </summary>
    public virtual void fallToPosition(int x, int y)
    {
        nextPos.x = x;
        nextPos.y = y;
        fallingRange = (int)(currentPos.y - nextPos.y);
        status = Constants.BLOCK_STATUS_FALLING_REPLACE;
    }

    /// <summary>
    /// While already MOVING, the new target joins the queue that moveComplete works through;
    /// otherwise it becomes the first leg, started later by takeAction.
    /// </summary>
    public virtual void moveToPosition(int x, int y)
    {
        if (status == Constants.BLOCK_STATUS_MOVING)
        {
            Vector2 temp = new Vector2();
            temp.x = x;
            temp.y = y;
            nextMove.push(temp);
        }
        else
        {
            nextPos.x = x;
            nextPos.y = y;
            fallingRange = 1;
            status = Constants.BLOCK_STATUS_MOVING;
        }
    }

    /// <summary>
    /// -1 keeps the current axis, so takeAction always has a valid index for both axes.
    /// </summary>
    public virtual void refreshToPosition(int x, int y)
    {
        if (x == -1)
            nextPos.x = currentPos.x;
        else
            nextPos.x = x;
        if (y == -1)
            nextPos.y = currentPos.y;
        else
            nextPos.y = y;
        status = Constants.BLOCK_STATUS_REFRESH_MOVE_START;
    }

    //===========連鎖影響模式==================
    public virtual void markAsClear()
    {
        // Queues an ordinary clear unless the block was already handled this pass.
        if (bIsPreBlow)
            return;
        status = Constants.BLOCK_STATUS_CLEAR;
    }

    /// <summary>
    /// Stuck blocks ignore special clears.
    /// </summary>
    public virtual void markAsClearSpecial()
    {
        if (bIsPreBlow)
            return;
        if (_type != Constants.BLOCK_TYPE_STUCK)
            status = Constants.BLOCK_STATUS_CLEAR_SPECIAL;
    }

    /// <summary>
    /// Rate 0 falls back to a plain clear. Otherwise the rate raises _typeClear, capped at
    /// FULL_BOOM, and the resulting blast type chooses which can status transferToCan will use; any
    /// other result leaves status unchanged.
    /// </summary>
    public virtual void markAsUpgrade(int rate)
    {
        if (rate == 0)
        {
            _typeClear = Constants.BLOCK_CLEAR_TYPE_NORMAL;
            markAsClear();
        }
        else
        {
            if ((_typeClear + rate) >= Constants.BLOCK_CLEAR_TYPE_FULL_BOOM)
                _typeClear = Constants.BLOCK_CLEAR_TYPE_FULL_BOOM;
            else
                _typeClear += rate;
            if (_typeClear == Constants.BLOCK_CLEAR_TYPE_BOX_BOOM) status = Constants.BLOCK_STATUS_CLEAR_THEN_MEDIUM_CAN;
            else if (_typeClear == Constants.BLOCK_CLEAR_TYPE_LINE_BOOM) status = Constants.BLOCK_STATUS_CLEAR_THEN_SMALL_CAN;
            else if (_typeClear == Constants.BLOCK_CLEAR_TYPE_CROSS_BOOM) status = Constants.BLOCK_STATUS_CLEAR_THEN_LARGE_CAN;
            else if (_typeClear == Constants.BLOCK_CLEAR_TYPE_TRIPLE_LINE_BOOM) status = Constants.BLOCK_STATUS_CLEAR_THEN_SUPER_CAN;
            else if (_typeClear == Constants.BLOCK_CLEAR_TYPE_FULL_BOOM) status = Constants.BLOCK_STATUS_CLEAR_THEN_EXTRA_SUPER_CAN;
        }
    }

    /// <summary>
    /// Turns the block into code 999, which is fixed, immune to its own clears and hidden; status
    /// is left unchanged.
    /// </summary>
    public virtual void markAsStuck()
    {
        setBlockDefinition(999);
    }

    /// <summary>
    /// Brings a stuck block back as a random plain block already marked for a normal clear, with
    /// its sprite kept hidden.
    /// </summary>
    public virtual void markAsStuckResume()
    {
        Debug.Log("[" + currentPos.x + "," + currentPos.y + "] resume stuck");
        status = Constants.BLOCK_STATUS_CLEAR;
        clearEffect = Constants.BLOCK_CLEAR_EFFECT_NORMAL;
        setBlockDefinition(-1);
        blockIcon.alpha = 0;
    }

    /// <summary>
    /// Sets TRANSFER status.
    /// </summary>
    public virtual void markAsTransfer()
    {
        status = Constants.BLOCK_STATUS_TRANSFER;
    }

    /// <summary>
    /// Merges a new effect into clearEffect by priority. NORMAL applies only when nothing is set,
    /// line effects replace anything, and a box combines with an existing line, so VERTICLE then
    /// BOX gives BOX_BOMB_AND_VERTICLE. force 1 overrides all of these rules.
    /// </summary>
    public virtual void setClearEffect(int effect, int force)
    {
        if (effect == Constants.BLOCK_CLEAR_EFFECT_NORMAL)
        {
            if (clearEffect == Constants.BLOCK_CLEAR_EFFECT_NOT_SET)
                clearEffect = effect;
        }
        else if (effect == Constants.BLOCK_CLEAR_EFFECT_NONE)
        {
            // NONE does not override a line, box or combined effect that is already set, so a
            // pending blast is not lost.
            if (clearEffect != Constants.BLOCK_CLEAR_EFFECT_VERTICLE_LINE
                && clearEffect != Constants.BLOCK_CLEAR_EFFECT_HORIZON_LINE
                && clearEffect != Constants.BLOCK_CLEAR_EFFECT_BOX_BOMB
                && clearEffect != Constants.BLOCK_CLEAR_EFFECT_BOX_BOMB_AND_VERTICLE
                && clearEffect != Constants.BLOCK_CLEAR_EFFECT_BOX_BOMB_AND_HORIZON)
                clearEffect = effect;
        }
        else if (effect == Constants.BLOCK_CLEAR_EFFECT_VERTICLE_LINE ||
                 effect == Constants.BLOCK_CLEAR_EFFECT_HORIZON_LINE)
        {
            clearEffect = effect;
        }
        else if (effect == Constants.BLOCK_CLEAR_EFFECT_BOX_BOMB)
        {
            if (clearEffect == Constants.BLOCK_CLEAR_EFFECT_VERTICLE_LINE)
                clearEffect = Constants.BLOCK_CLEAR_EFFECT_BOX_BOMB_AND_VERTICLE;
            else if (clearEffect == Constants.BLOCK_CLEAR_EFFECT_HORIZON_LINE)
                clearEffect = Constants.BLOCK_CLEAR_EFFECT_BOX_BOMB_AND_HORIZON;
            else
                clearEffect = Constants.BLOCK_CLEAR_EFFECT_BOX_BOMB;
        }
        if (force == 1)
            clearEffect = effect;
    }


    //properties -------------------
    public virtual int blockCode
    {
        // Read-only views of the decoded definition; they change only through setBlockDefinition,
        // setColor and the clear methods.
        get { return _blockCode; }
    }

    public virtual int colorCode
    {
        get { return _colorCode; }
    }

    public virtual int type
    {
        get { return _type; }
    }

    public virtual int typeGravity
    {
        get { return _typeGravity; }
    }

    public virtual int typeSelfTrigger
    {
        get { return _typeSelfTrigger; }
    }

    public virtual int typeNearTrigger
    {
        get { return _typeNearTrigger; }
    }

    public virtual int typeTurnTrigger
    {
        get { return _typeTurnTrigger; }
    }

    public virtual int typeAction
    {
        get { return _typeAction; }
    }

    public virtual int typeClear
    {
        get { return _typeClear; }
    }

    public virtual int paramClear
    {
        get { return _paramClear; }
    }

    /// <summary>
    /// Empty; nothing in this class calls it.
    /// </summary>
    public virtual void Main()
    {
    }
}
