/*
 * Drives one OT animated sprite that shows clear, line, bomb, transfer and skill effects for a
 * board cell. setInit must run first: it finds the sprite, places it by column and row index
 * through the posX and posY tables, and leaves it hidden. Each play method picks an animation,
 * sets alpha and frame rate, installs a finish delegate and plays a named sequence. Line, skill
 * and second-stage transfer effects finish in onLineFinishPlay, which calls cbFunc and sets
 * onNormalFinishPlay as the handler for a hidden replay. onNormalFinishPlay hides the sprite and
 * reports effectId through reportFunc.
 */
using UnityEngine;

public class game_BlockEffect : MonoBehaviour
{
    /// <summary>
    /// Map a column index (posX) and a row index (posY) to sprite coordinates. Each table has seven
    /// entries, so indexes run 0 to 6, and index 3 is the middle entry used to centre line and
    /// board-wide effects.
    /// </summary>
    private int[] posX;
    private int[] posY;
    private OTAnimatingSprite effectAni;
    /// <summary>
    /// The cell indexes given to setInit. setPos does not change them, so onLineFinishPlay moves
    /// the sprite back here rather than to the last setPos cell.
    /// </summary>
    private int basePosX;
    private int basePosY;
    private bool bHasTestRun;

    /// <summary>
    /// Passed as the only argument to reportFunc when onNormalFinishPlay runs.
    /// </summary>
    public int effectId;
    public Boo.Lang.ICallable cbFunc;  //call back for chain clear
    public Boo.Lang.ICallable reportFunc;

    /// <summary>
    /// The transfer target saved by playOnce_TransferFirst, because the finish delegate that reads
    /// it takes no arguments.
    /// </summary>
    private int tempTarget;

    public game_BlockEffect()
    {
        posX = new int[] { -193, -128, -64, 0, 64, 128, 193 };
        posY = new int[] { -353, -288, -223, -160, -95, -31, 33 };
    }

    /// <summary>
    /// Must come before any other call, since it assigns effectAni. The sprite starts at depth 15,
    /// not looping or playing on start, at frame 0, fully transparent, on the normal clear
    /// animation.
    /// </summary>
    public virtual void setInit(int _posX, int _posY)
    {
        basePosX = _posX;
        basePosY = _posY;

        effectAni = (OTAnimatingSprite)transform.GetComponent(typeof(OTAnimatingSprite));
        effectAni.position = new Vector2(posX[basePosX], effectAni.position.y);
        effectAni.position = new Vector2(effectAni.position.x, posY[basePosY]);
        effectAni.depth = 15;
        effectAni.playOnStart = false;
        effectAni.looping = false;
        effectAni.frameIndex = 0;
        effectAni.alpha = 0.0f;
        effectAni.animation = OT.AnimationByName("normalBlockClearEffect");  
    }

    /// <summary>
    /// Moves the sprite to another cell without changing the base cell; indexes outside 0 to 6
    /// throw.
    /// </summary>
    public virtual void setPos(int x, int y)
    {
        effectAni.position = new Vector2(posX[x], effectAni.position.y);
        effectAni.position = new Vector2(effectAni.position.x, posY[y]);       
    }
    

    //-----------------------------
    private void onNormalFinishPlay()
    {
        // Hides the sprite and restores the 95 by 92 size, undoing the larger sizes the bomb
        // effects set.
        effectAni.alpha = 0.0f;
        effectAni.size = new Vector2(95, effectAni.size.y);
        effectAni.size = new Vector2(effectAni.size.x, 92);

        if (reportFunc != null)
            reportFunc.Call(new object[] { effectId });
    }


    /// <summary>
    /// Line effects move the sprite to the middle column or row, so it is first put back on its
    /// base cell. It then switches to the normal clear animation and plays Clear_Red at alpha 0
    /// with onNormalFinishPlay as the handler, so the report through reportFunc waits for that
    /// hidden play. cbFunc, which gets no arguments, is called right after that play starts.
    /// </summary>
    private void onLineFinishPlay()
    {
        effectAni.position = new Vector2(posX[basePosX], effectAni.position.y);
        effectAni.position = new Vector2(effectAni.position.x, posY[basePosY]);

        effectAni.alpha = 0.0f;
        effectAni.animation = OT.AnimationByName("normalBlockClearEffect"); 
        effectAni.onAnimationFinish = delegate { onNormalFinishPlay(); };
        effectAni.frameIndex = 0;
        effectAni.Play("Clear_Red");

        if (cbFunc != null)
            cbFunc.Call(new object[0]);
    }

    /// <summary>
    /// Codes 0 to 99 are styled by colorCode. Larger codes are grouped by blockCode / 100, and
    /// within a group the exact code, or for the 400s its tens digit, picks the sequence. Every
    /// branch sets onNormalFinishPlay as the finish handler.
    /// </summary>
    public virtual void playOnce_Clear(int blockCode, int colorCode)
    {
        if (blockCode < 100 && blockCode >= 0)
        {
            effectAni.animation = OT.AnimationByName("normalBlockClearEffect");
            effectAni.onAnimationFinish = delegate { onNormalFinishPlay(); };
            effectAni.alpha = 1.0f;
            effectAni.looping = false;
            effectAni.animation.fps = 12;

            switch (colorCode)
            {
                // Colour -1 still plays a sequence, but at alpha 0, so nothing shows while the
                // finish handler stays set.
                case -1:
                    effectAni.alpha = 0.0f;
                    effectAni.Play("Clear_Red"); break;
                case 0: effectAni.Play("Clear_Red"); break;
                case 1: effectAni.Play("Clear_Green"); break;
                case 2: effectAni.Play("Clear_Orange"); break;
                case 3: effectAni.Play("Clear_Purple"); break;
                case 4: effectAni.Play("Clear_Yellow"); break;
            }

            // Only this branch and the 100s branch reset the size; the other families keep
            // whatever size the sprite had.
            effectAni.size = new Vector2(95, effectAni.size.y);
            effectAni.size = new Vector2(effectAni.size.x, 92);
        }
        else if (blockCode / 100 == 1)
        {
            effectAni.animation = OT.AnimationByName("normalBlockClearEffect"); 
            effectAni.onAnimationFinish = delegate { onNormalFinishPlay(); };
            effectAni.alpha = 1.0f;
            effectAni.looping = false;
            effectAni.animation.fps = 12;

            // Only the listed codes play; any other code in this family, such as 115, reaches no
            // Play call.
            switch (blockCode)
            {
                case 110:
                    effectAni.Play("Clear_Can1"); break;

                case 120:
                    effectAni.Play("Clear_Can2"); break;

                case 130:
                    effectAni.Play("Clear_Can3"); break;

                case 140:
                    effectAni.Play("Clear_Can4"); break;

                case 150:
                    effectAni.Play("Clear_Can5"); break;

                default:
                    break;
            }

            effectAni.size = new Vector2(95, effectAni.size.y);
            effectAni.size = new Vector2(effectAni.size.x, 92);
        }
        else if (blockCode / 100 == 3)
        {
            effectAni.animation = OT.AnimationByName("normalBlockClearEffect");  
            effectAni.onAnimationFinish = delegate { onNormalFinishPlay(); };
            effectAni.alpha = 1.0f;
            effectAni.looping = false;
            effectAni.animation.fps = 12;

            switch (blockCode)
            {
                case 310:
                    effectAni.Play("Clear_Stone1"); break;
                case 320:
                    effectAni.Play("Clear_Stone2"); break;
                case 330:
                    effectAni.Play("Clear_Stone3"); break;

                default:
                    break;
            }

        }
        else if (blockCode / 100 == 4)
        {
            // Uses the tens digit: 420 / 10 is 42, and 42 % 10 is 2, so 420 plays Clear_Ice2.
            int ice = (blockCode / 10) % 10;
            effectAni.animation = OT.AnimationByName("normalBlockClearEffect");  
            effectAni.onAnimationFinish = delegate { onNormalFinishPlay(); };
            effectAni.alpha = 1.0f;
            effectAni.looping = false;
            effectAni.animation.fps = 12;

            switch (ice)
            {
                case 1:
                    effectAni.Play("Clear_Ice1"); break;
                case 2:
                    effectAni.Play("Clear_Ice2"); break;
                case 3:
                    effectAni.Play("Clear_Ice3"); break;
                default:
                    break;
            }

        }
        else if (blockCode / 100 == 5)
        {
            effectAni.animation = OT.AnimationByName("normalBlockClearEffect");  
            effectAni.onAnimationFinish = delegate { onNormalFinishPlay(); };
            effectAni.alpha = 1.0f;
            effectAni.looping = false;
            effectAni.animation.fps = 12;

            switch (blockCode)
            {
                case 510:
                    effectAni.Play("Clear_CatFoot"); break;

                case 530:
                    effectAni.Play("Clear_CatRing"); break;
            }
        }
        else if (blockCode / 100 == 6)
        {
            effectAni.animation = OT.AnimationByName("normalBlockClearEffect");  
            effectAni.onAnimationFinish = delegate { onNormalFinishPlay(); };
            effectAni.alpha = 1.0f;
            effectAni.looping = false;
            effectAni.animation.fps = 12;

            switch (blockCode)
            {
                case 610:
                    effectAni.Play("Clear_RB1"); break;

                case 620:
                    effectAni.Play("Clear_RB2"); break;

                case 630:
                    effectAni.Play("Clear_RB3"); break;
            }
        }


        else        //Default!!!!!!!!!!!!
        {
            // Reached by codes whose hundreds part is 2 or above 6, and by negative codes: -50 /
            // 100 truncates to 0, yet -50 fails the first test. Clear_Red plays at alpha 0, so
            // onNormalFinishPlay stays set without anything showing.
            effectAni.animation = OT.AnimationByName("normalBlockClearEffect");  
            effectAni.onAnimationFinish = delegate { onNormalFinishPlay(); };
            effectAni.alpha = 0.0f;
            effectAni.looping = false;
            effectAni.animation.fps = 12;
            effectAni.Play("Clear_Red");
        }
    }

    //-----------------------------
    public virtual void playOnce_VerticleLine(int alpha)
    {      
        // Keeps the sprite's column and moves it to the middle row, so one sprite spans the
        // column; onLineFinishPlay later returns it to its base cell. The line effects run at 24
        // fps, twice the rate of the clear effects.
        effectAni.animation = OT.AnimationByName("blockClearEffect");
        effectAni.position = new Vector2(effectAni.position.x, posY[3]);
        effectAni.onAnimationFinish = delegate { onLineFinishPlay(); };
        effectAni.alpha = alpha;
        effectAni.looping = false;
        effectAni.animation.fps = 24;
        effectAni.Play("VerticleClear");

    }

    /// <summary>
    /// Same placement and finish chain as the single vertical line, with the triple sequence.
    /// </summary>
    public virtual void playOnce_VerticleLineTriple(int alpha)
    {
        effectAni.animation = OT.AnimationByName("blockClearEffect");
        effectAni.position = new Vector2(effectAni.position.x, posY[3]);
        effectAni.onAnimationFinish = delegate { onLineFinishPlay(); };
        effectAni.alpha = alpha;
        effectAni.looping = false;
        effectAni.animation.fps = 24;
        effectAni.Play("VerticleClearTriple");
    }

    /// <summary>
    /// Keeps the row and moves the sprite to the middle column, then finishes through
    /// onLineFinishPlay like the vertical line.
    /// </summary>
    public virtual void playOnce_HorizonLine(int alpha)
    {
        effectAni.animation = OT.AnimationByName("blockClearEffect");
        effectAni.position = new Vector2(posX[3], effectAni.position.y);
        effectAni.onAnimationFinish = delegate { onLineFinishPlay(); };
        effectAni.alpha = alpha;
        effectAni.looping = false;
        effectAni.animation.fps = 24;
        effectAni.Play("HorizonClear");

    }

    public virtual void playOnce_HorizonLineTriple(int alpha)
    {
        effectAni.animation = OT.AnimationByName("blockClearEffect");
        effectAni.position = new Vector2(posX[3], effectAni.position.y);
        effectAni.onAnimationFinish = delegate { onLineFinishPlay(); };
        effectAni.alpha = alpha;
        effectAni.looping = false;
        effectAni.animation.fps = 24;
        effectAni.Play("HorizonClearTriple");
    }

    /// <summary>
    /// Plays in place at 36 fps at 120 by 120. It finishes in onNormalFinishPlay, which restores 95
    /// by 92 and never calls cbFunc.
    /// </summary>
    public virtual void playOnce_BoxBomb(int alpha)
    {
        effectAni.animation = OT.AnimationByName("blockClearEffect");
        effectAni.onAnimationFinish = delegate { onNormalFinishPlay(); };
        effectAni.alpha = alpha;
        effectAni.looping = false;
        effectAni.animation.fps = 36;
        effectAni.Play("BoxClear");
        effectAni.size = new Vector2(120, effectAni.size.y);
        effectAni.size = new Vector2(effectAni.size.x, 120);
    }

    /// <summary>
    /// Centres the sprite on the middle column and row at 250 by 250. It finishes in
    /// onNormalFinishPlay, not onLineFinishPlay, so the sprite stays centred instead of returning
    /// to its base cell.
    /// </summary>
    public virtual void playOnce_FullBomb(int alpha)
    {
        effectAni.animation = OT.AnimationByName("blockClearEffect");
        effectAni.position = new Vector2(posX[3], effectAni.position.y);
        effectAni.position = new Vector2(effectAni.position.x, posY[3]);
        effectAni.onAnimationFinish = delegate { onNormalFinishPlay(); };
        effectAni.alpha = alpha;
        effectAni.looping = false;
        effectAni.animation.fps = 36;
        effectAni.Play("BoxClear");
        effectAni.size = new Vector2(250, effectAni.size.y);
        effectAni.size = new Vector2(effectAni.size.x, 250);
    }



    /// <summary>
    /// First stage of a two-stage flip. For a code below 100, the colour's FlipOff sequence plays
    /// and its finish starts playOnce_TransferFinish. Any other code plays NormalClear and ends in
    /// onNormalFinishPlay, so no second stage follows.
    /// </summary>
    public virtual void playOnce_TransferFirst(int blockCode, int colorCode, int target)
    {
        tempTarget = target;

        if (blockCode < 100)
        {
            effectAni.animation = OT.AnimationByName("normalBlockClearEffect");
            effectAni.onAnimationFinish = delegate { playOnce_TransferFinish(); };
            effectAni.alpha = 1.0f;
            effectAni.looping = false;
            effectAni.animation.fps = 12;

            // A colorCode outside 0 to 4 reaches no Play call.
            switch (colorCode)
            {
                case 0: effectAni.Play("FlipOff_Red"); break;
                case 1: effectAni.Play("FlipOff_Green"); break;
                case 2: effectAni.Play("FlipOff_Orange"); break;
                case 3: effectAni.Play("FlipOff_Purple"); break;
                case 4: effectAni.Play("FlipOff_Yellow"); break;
            }
        }
        else
        {
            effectAni.animation = OT.AnimationByName("blockClearEffect");
            effectAni.onAnimationFinish = delegate { onNormalFinishPlay(); };
            effectAni.alpha = 1.0f;
            effectAni.looping = false;
            effectAni.Play("NormalClear");
        }
    }

    /// <summary>
    /// Plays the FlipOn sequence for the saved target, then ends in onLineFinishPlay, which calls
    /// cbFunc and resets the sprite. A target equal to neither constant reaches no Play call.
    /// </summary>
    private void playOnce_TransferFinish()
    {
        effectAni.animation = OT.AnimationByName("normalBlockClearEffect");
        effectAni.onAnimationFinish = delegate { onLineFinishPlay(); };
        effectAni.alpha = 1.0f;
        effectAni.looping = false;
        effectAni.animation.fps = 12;

        if (tempTarget == Constants.BLOCK_CLEAR_EFFECT_TRANSFER_TO_CAN_01)
            effectAni.Play("FlipOn_Can1");
        else if (tempTarget == Constants.BLOCK_CLEAR_EFFECT_TRANSFER_TO_CAN_02)
            effectAni.Play("FlipOn_Can2");
    }


    //---------------------
    //Skill
    public virtual void skill_HorizonLineClear()
    {
        // Centred on the middle column like the horizontal line, but at 12 fps and full alpha.
        effectAni.animation = OT.AnimationByName("blockClearEffect");
        effectAni.position = new Vector2(posX[3], effectAni.position.y);
        effectAni.onAnimationFinish = delegate { onLineFinishPlay(); };
        effectAni.alpha = 1.0f;
        effectAni.looping = false;
        effectAni.animation.fps = 12;
        effectAni.Play("ItemCatEat");
    }

    public virtual void skill_TargetBlockClear()
    {
        // Plays at the sprite's current cell and finishes through onLineFinishPlay.
        effectAni.animation = OT.AnimationByName("blockClearEffect");
        effectAni.onAnimationFinish = delegate { onLineFinishPlay(); };
        effectAni.alpha = 1.0f;
        effectAni.looping = false;
        effectAni.animation.fps = 12;
        effectAni.Play("ItemShovel");
    }

    public virtual void skill_RefreshChessBoard()
    {
        effectAni.animation = OT.AnimationByName("blockClearEffect");
        effectAni.position = new Vector2(posX[3], effectAni.position.y);
        // Sits halfway between rows 3 and 4: (-160 + -95) / 2 is -255 / 2, which integer division
        // truncates to -127.
        effectAni.position = new Vector2(effectAni.position.x, (posY[3] + posY[4]) / 2);
        effectAni.onAnimationFinish = delegate { onLineFinishPlay(); };
        effectAni.alpha = 1.0f;
        effectAni.looping = false;
        effectAni.animation.fps = 12;
        effectAni.Play("ItemRefresh");
    }



    public virtual void Main() { }
}
