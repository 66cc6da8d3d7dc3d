/*
 * Animates one cat sprite frame by frame: callers start an action that sets state, and Update
 * moves that state on by one step each frame. Each frame Update runs the alpha fade, then the
 * sideways shake, then the motion chosen by status (swing, swing with small hops, or high jumps),
 * and last the horizontal slide. Actions chain through ICallable fields: afterFading runs once
 * when a fade reaches its target, and afterAction runs when a slide arrives or at the landing
 * after bStopJumping is set. cbFunc is the caller's hook. All speeds are per frame, so timing
 * follows the frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class uiItem_CatMove : MonoBehaviour
{
    /// <summary>
    /// Wraps a plain Action as a Boo ICallable so C# methods can be stored in afterAction,
    /// afterFading and cbFunc; Call ignores its arguments and returns null.
    /// </summary>
    private class CallableAction : Boo.Lang.ICallable
    {
        private readonly Action action;

        public CallableAction(Action action)
        {
            this.action = action;
        }

        public object Call(object[] args)
        {
            action();
            return null;
        }
    }

    /// <summary>
    /// Textures load from Resources as CAT_DIR + "cat" + cat id + face number.
    /// </summary>
    private string CAT_DIR = "CAT/";

    /// <summary>
    /// Set by the caller: slideToPosThenStop fires it on arrival, and jumping fires it once at the
    /// stopping landing and then clears it.
    /// </summary>
    public Boo.Lang.ICallable cbFunc;

    private OTSprite iconCat;
    private int currentCatId;
    /// <summary>
    /// Holds a Constants.CAT_MOVE_TYPE value; Update only animates SWING, SWING_JUMP and JUMP, so
    /// HOLD adds no rotation or hop.
    /// </summary>
    private int status;

    /// <summary>
    /// Rest position: hops land on basePosY and the shake moves around basePosX.
    /// </summary>
    private float basePosX;
    private float basePosY;

    private float horizonSpeed;
    private float horizonTarget;

    private float verticleSpeed;
    private float verticleAddSpeed;
    private float verticleTarget;
    private int jumpCount;

    private float rotateSpeed;
    private float rotateAddSpeed;
    private float rotateTarget;

    private float alphaTarget;
    private float alphaSpeed;

    /// <summary>
    /// Set on arrival; the next landing in jumping clears it and runs afterAction instead of
    /// starting another hop.
    /// </summary>
    private bool bStopJumping;
    /// <summary>
    /// Lets moving fire afterAction only once per slide.
    /// </summary>
    private bool bReachTarget;

    private bool bIsFading;
    private bool bIsShaking;
    private int shakeCount;

    private Boo.Lang.ICallable afterAction;
    private Boo.Lang.ICallable afterFading;

    private float oriSizeX;
    private float oriSizeY;

    public virtual void init(int catId, float posX, float posY)
    {
        iconCat = (OTSprite)transform.GetComponent(typeof(OTSprite));
        // Starts transparent, so nothing shows until setShow or a fade raises alpha.
        iconCat.alpha = 0;

        currentCatId = catId;
        // Face 0 is appended, which is the texture setCatFace(0) would load.
        iconCat.image = (Texture)Resources.Load(CAT_DIR + "cat" + currentCatId.ToString() + "0");

        // x and y are written through a copy because position returns a Vector2 struct; basePos is
        // then read back from the sprite.
        Vector2 vector = iconCat.position;
        vector.x = posX;
        iconCat.position = vector;
        vector.y = posY;
        iconCat.position = vector;
        basePosX = iconCat.position.x;
        basePosY = iconCat.position.y;
    }

    public virtual void setHide()
    {
        iconCat.alpha = 0;
    }

    public virtual void setShow()
    {
        iconCat.alpha = 1;
    }

    public virtual void setSize(float x, float y)
    {
        Vector2 vector = iconCat.size;
        vector.x = x;
        iconCat.size = vector;
        vector.y = y;
        iconCat.size = vector;
    }

    /// <summary>
    /// Alpha jumps to startAlpha and then moves by speedAlpha per frame toward targetAlpha. The
    /// sign of the speed must match the direction, or Update ends the fade at once. afterFading is
    /// not set here, so one left by an earlier call runs when this fade completes.
    /// </summary>
    public virtual void actionCatFadeIn(float startAlpha, float targetAlpha, float speedAlpha, int face)
    {
        iconCat.alpha = startAlpha;
        alphaTarget = targetAlpha;
        alphaSpeed = speedAlpha;
        bIsFading = true;
        setCatFace(face);
    }

    /// <summary>
    /// Queues actionStop as afterFading, so when the fade ends the face returns to normal and the
    /// cat holds.
    /// </summary>
    public virtual void actionCatFadeInThenNormal(float startAlpha, float targetAlpha, float speedAlpha)
    {
        iconCat.alpha = startAlpha;
        alphaTarget = targetAlpha;
        alphaSpeed = speedAlpha;
        bIsFading = true;
        setCatFace(Constants.CAT_FACE_HAPPY);
        afterFading = new CallableAction(actionStop);
    }

    /// <summary>
    /// Update shakes the cat for 40 frames; calling again restarts the count.
    /// </summary>
    public virtual void actionCatShake()
    {
        bIsShaking = true;
        shakeCount = 0;
    }

    public virtual void setCatFace(int face)
    {
        iconCat.image = (Texture)Resources.Load(CAT_DIR + "cat" + currentCatId.ToString() + face.ToString());
    }

    /// <summary>
    /// Only face, status and rotation are reset; a running fade, shake or slide carries on.
    /// </summary>
    public virtual void actionStop()
    {
        setCatFace(Constants.CAT_FACE_NORMAL);
        status = Constants.CAT_MOVE_TYPE_HOLD;
        iconCat.rotation = 0;
    }

    /// <summary>
    /// Rotation is not reset, so the swing starts from the current angle; from 0 it reaches the
    /// turn point at 2 after about 20 frames.
    /// </summary>
    public virtual void actionSwing()
    {
        setCatFace(Constants.CAT_FACE_NORMAL);
        Vector2 vector = iconCat.position;
        vector.y = basePosY;
        iconCat.position = vector;
        rotateSpeed = 0.1f;
        rotateAddSpeed = 0.01f;
        rotateTarget = 2;
        status = Constants.CAT_MOVE_TYPE_SWING;
    }

    /// <summary>
    /// Each small hop starts at 3 and slows by 0.5 per frame, peaks 10.5 above basePosY and lands
    /// after 13 frames.
    /// </summary>
    public virtual void actionSwingJump()
    {
        setCatFace(Constants.CAT_FACE_NORMAL);
        Vector2 vector = iconCat.position;
        vector.y = basePosY;
        iconCat.position = vector;
        rotateSpeed = 0.1f;
        rotateAddSpeed = 0.01f;
        rotateTarget = 2;
        verticleSpeed = 3;
        verticleAddSpeed = (float)-0.5;
        status = Constants.CAT_MOVE_TYPE_SWING_JUMP;
    }

    /// <summary>
    /// Each high hop starts at 5 and slows by 0.5 per frame, peaks 27.5 up and lands after 21
    /// frames; jumpingHigh switches to actionSwing after the third landing.
    /// </summary>
    public virtual void actionHappyJump()
    {
        setCatFace(Constants.CAT_FACE_HAPPY);
        Vector2 vector = iconCat.position;
        vector.y = basePosY;
        iconCat.position = vector;
        verticleSpeed = 5;
        verticleAddSpeed = (float)-0.5;
        jumpCount = 0;
        status = Constants.CAT_MOVE_TYPE_JUMP;
    }

    /// <summary>
    /// Snaps to startX, makes it the new basePosX and slides 3 per frame; afterAction becomes
    /// cbFunc, so the caller's hook fires on arrival.
    /// </summary>
    public virtual void slideToPosThenStop(float startX, float targetX)
    {
        actionStop();
        Vector2 vector = iconCat.position;
        vector.x = startX;
        iconCat.position = vector;
        basePosX = iconCat.position.x;
        horizonSpeed = 3;
        horizonTarget = targetX;
        // The target is held between basePosX and -basePosX: with startX -200, a targetX of 300
        // becomes 200 and -250 becomes -200, so there is no slide and the arrival fires on the
        // next frame.
        if (!(horizonTarget >= basePosX))
        {
            horizonTarget = basePosX;
        }
        else if (!(horizonTarget <= basePosX * -1))
        {
            horizonTarget = basePosX * -1;
        }

        bReachTarget = true;
        afterAction = cbFunc;
    }

    /// <summary>
    /// Hops toward the target at 1 per frame; on arrival stopJumpingThenSwing asks for a stop, and
    /// at the following landing actionSwing runs and cbFunc fires.
    /// </summary>
    public virtual void moveToPosThenSwing(float startX, float targetX)
    {
        actionSwingJump();
        Vector2 vector = iconCat.position;
        vector.x = startX;
        iconCat.position = vector;
        basePosX = iconCat.position.x;
        horizonSpeed = 1;
        horizonTarget = targetX;
        if (!(horizonTarget >= basePosX))
        {
            horizonTarget = basePosX;
        }
        else if (!(horizonTarget <= basePosX * -1))
        {
            horizonTarget = basePosX * -1;
        }

        bReachTarget = true;
        afterAction = new CallableAction(stopJumpingThenSwing);
    }

    /// <summary>
    /// Runs from moving on arrival and swaps afterAction, so the next landing calls actionSwing
    /// rather than this method again.
    /// </summary>
    private void stopJumpingThenSwing()
    {
        bStopJumping = true;
        afterAction = new CallableAction(actionSwing);
    }

    /// <summary>
    /// Hops toward the target like moveToPosThenSwing; on arrival it asks the hopping to stop, and
    /// the cat jumps happily after its next landing.
    /// </summary>
    public virtual void moveToPosThenHappyJump(float startX, float targetX)
    {
        actionSwingJump();
        Vector2 vector = iconCat.position;
        vector.x = startX;
        iconCat.position = vector;
        basePosX = iconCat.position.x;
        horizonSpeed = 1;
        horizonTarget = targetX;
        if (!(horizonTarget >= basePosX))
        {
            horizonTarget = basePosX;
        }
        else if (!(horizonTarget <= basePosX * -1))
        {
            horizonTarget = basePosX * -1;
        }

        bReachTarget = true;
        afterAction = new CallableAction(stopJumpingThenHappyJump);
    }

    /// <summary>
    /// Swaps afterAction so the landing runs actionHappyJump rather than this method again.
    /// </summary>
    private void stopJumpingThenHappyJump()
    {
        bStopJumping = true;
        afterAction = new CallableAction(actionHappyJump);
    }

    /// <summary>
    /// The slide runs last, so flags set by an arrival callback are first read by the next frame's
    /// hop.
    /// </summary>
    public virtual void Update()
    {
        if (bIsFading)
        {
            // A rising fade needs alpha below the target and a positive speed; alpha is clamped on
            // the frame it reaches the target, and afterFading runs once and is cleared.
            if (!(iconCat.alpha >= alphaTarget) && !(alphaSpeed <= 0))
            {
                iconCat.alpha = iconCat.alpha + alphaSpeed;
                if (!(iconCat.alpha < alphaTarget))
                {
                    iconCat.alpha = alphaTarget;
                    bIsFading = false;
                    if (afterFading != null)
                    {
                        afterFading.Call(new object[0]);
                        afterFading = null;
                    }
                }
            }
            else if (!(iconCat.alpha <= alphaTarget) && !(alphaSpeed >= 0))
            {
                iconCat.alpha = iconCat.alpha + alphaSpeed;
                if (!(iconCat.alpha > alphaTarget))
                {
                    iconCat.alpha = alphaTarget;
                    bIsFading = false;
                    if (afterFading != null)
                    {
                        afterFading.Call(new object[0]);
                        afterFading = null;
                    }
                }
            }
            else
            {
                // Alpha is already at the target or the speed points the other way or is zero; the
                // fade ends without calling afterFading, which stays pending.
                bIsFading = false;
            }
        }

        if (bIsShaking)
        {
            shakeCount++;
            // Every fifth frame x flips between basePosX+5 and basePosX-5; the first flip goes to
            // +5 because x starts at basePosX, giving eight flips in 40 frames.
            if (shakeCount % 5 == 0)
            {
                if (iconCat.position.x == basePosX + 5)
                {
                    Vector2 vector = iconCat.position;
                    vector.x = basePosX - 5;
                    iconCat.position = vector;
                }
                else
                {
                    Vector2 vector3 = iconCat.position;
                    vector3.x = basePosX + 5;
                    iconCat.position = vector3;
                }
            }

            if (shakeCount >= 40)
            {
                // Puts x back at basePosX so the shake leaves no offset.
                Vector2 vector5 = iconCat.position;
                vector5.x = basePosX;
                iconCat.position = vector5;
                bIsShaking = false;
            }
        }

        if (status == Constants.CAT_MOVE_TYPE_SWING)
        {
            swing();
        }
        else if (status == Constants.CAT_MOVE_TYPE_SWING_JUMP)
        {
            swing();
            jumping();
        }
        else if (status == Constants.CAT_MOVE_TYPE_JUMP)
        {
            jumpingHigh();
        }

        moving();
    }

    /// <summary>
    /// Turns by rotateSpeed each frame and reverses past the target; the &lt; 100 and &gt; 300
    /// checks tell angles just above 0 from angles just below 360, so targets 2 and 358 rock the
    /// sprite around 0.
    /// </summary>
    private void swing()
    {
        iconCat.rotation = iconCat.rotation + rotateSpeed;
        if (!(iconCat.rotation >= 100) && !(iconCat.rotation < rotateTarget) && !(rotateSpeed <= 0))
        {
            rotateTarget = 358;
            rotateSpeed = (float)-0.1;
        }
        else if (!(iconCat.rotation <= 300) && !(iconCat.rotation > rotateTarget) && !(rotateSpeed >= 0))
        {
            rotateTarget = 2;
            rotateSpeed = 0.1f;
        }
    }

    /// <summary>
    /// On landing (y at or below basePosY) it either starts another hop from base or, if a stop was
    /// asked for, runs afterAction and then cbFunc. The stop branch leaves y and the falling speed
    /// as they are, so the hop only ends if afterAction changes status, as actionSwing and
    /// actionHappyJump do.
    /// </summary>
    private void jumping()
    {
        Vector2 vector = iconCat.position;
        vector.y += verticleSpeed;
        iconCat.position = vector;
        verticleSpeed += verticleAddSpeed;
        if (!(iconCat.position.y > basePosY))
        {
            if (bStopJumping)
            {
                bStopJumping = false;
                if (afterAction != null)
                {
                    afterAction.Call(new object[0]);
                }

                if (cbFunc != null)
                {
                    cbFunc.Call(new object[0]);
                    cbFunc = null;
                }
            }
            else
            {
                Vector2 vector3 = iconCat.position;
                vector3.y = basePosY;
                iconCat.position = vector3;
                verticleSpeed = 3;
                verticleAddSpeed = (float)-0.5;
            }
        }
    }

    private void jumpingHigh()
    {
        Vector2 vector = iconCat.position;
        vector.y += verticleSpeed;
        iconCat.position = vector;
        verticleSpeed += verticleAddSpeed;
        if (!(iconCat.position.y > basePosY))
        {
            Vector2 vector3 = iconCat.position;
            vector3.y = basePosY;
            iconCat.position = vector3;
            verticleSpeed = 5;
            verticleAddSpeed = (float)-0.5;
            // Counts landings; the third one hands over to actionSwing.
            jumpCount++;
            if (jumpCount > 2)
            {
                actionSwing();
            }
        }
    }

    /// <summary>
    /// Does nothing once horizonSpeed is 0, which arrival sets.
    /// </summary>
    private void moving()
    {
        if (horizonSpeed == 0)
        {
            return;
        }

        if (!(iconCat.position.x >= horizonTarget))
        {
            Vector2 vector = iconCat.position;
            vector.x += horizonSpeed;
            iconCat.position = vector;
            // Example: from x -200 toward -197 at speed 1, x goes to -199, then to -198, where
            // -198 + 1 reaches -197, so x snaps to -197 and afterAction fires.
            if (!(iconCat.position.x + horizonSpeed < horizonTarget))
            {
                Vector2 vector3 = iconCat.position;
                vector3.x = horizonTarget;
                iconCat.position = vector3;
                horizonSpeed = 0;
                if (bReachTarget)
                {
                    bReachTarget = false;
                    if (afterAction != null)
                    {
                        afterAction.Call(new object[0]);
                    }
                }
            }
        }
        else
        {
            // When x equals the target, as after a clamp to the start, x steps back once and the
            // check below snaps it to the target and fires the arrival on that frame.
            Vector2 vector5 = iconCat.position;
            vector5.x -= horizonSpeed;
            iconCat.position = vector5;
            if (!(iconCat.position.x + horizonSpeed > horizonTarget))
            {
                Vector2 vector7 = iconCat.position;
                vector7.x = horizonTarget;
                iconCat.position = vector7;
                horizonSpeed = 0;
                if (bReachTarget)
                {
                    bReachTarget = false;
                    if (afterAction != null)
                    {
                        afterAction.Call(new object[0]);
                    }
                }
            }
        }
    }

    public virtual void Main() { }
}
