/*
 * Flies one colored block from a start point to a target while it shrinks and fades.
 * actionFlyToPos_saDec places and shows the block and hands the move to iTween. While bIsFlying is
 * set, Update shrinks the block by 1 per frame on each axis and lowers alpha by 0.02 per frame.
 * When the 0.5 second move ends, iTween calls onFlyFinish, which hides the block and clears every
 * flag.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class uiItem_FlyBlock : MonoBehaviour
{
    private OTSprite iconBlock;
    public bool bIsFlying;
    private bool bIsScaling;
    private bool bIsAlphaing;

    public virtual void init(int color)
    {
        // Runs before iconBlock is fetched, so the flags start cleared; the null check covers this
        // first call.
        onFlyFinish();
        iconBlock = (OTSprite)transform.GetComponent(typeof(OTSprite));
        // Colors 0 to 4 pick a texture; any other value keeps the current image.
        switch (color)
        {
            case 0:
                iconBlock.image = (Texture)Resources.Load("Block/red");
                break;
            case 1:
                iconBlock.image = (Texture)Resources.Load("Block/green");
                break;
            case 2:
                iconBlock.image = (Texture)Resources.Load("Block/orange");
                break;
            case 3:
                iconBlock.image = (Texture)Resources.Load("Block/purple");
                break;
            case 4:
                iconBlock.image = (Texture)Resources.Load("Block/yellow");
                break;
        }

        // Size is set to 75 by 75 only here; a flight shrinks it and nothing else restores it, so
        // a second flight without init starts smaller.
        Vector2 size = iconBlock.size;
        size.x = 75;
        iconBlock.size = size;
        size = iconBlock.size;
        size.y = 75;
        iconBlock.size = size;
        iconBlock.alpha = 0;
    }

    public virtual void actionFlyToPos_saDec(Vector2 startPos, Vector2 targetPos)
    {
        bIsScaling = true;
        bIsAlphaing = true;
        iconBlock.alpha = 1;
        Vector3 position = transform.position;
        position.x = startPos.x;
        transform.position = position;
        position = transform.position;
        position.y = startPos.y;
        transform.position = position;
        bIsFlying = true;
        Hash args = new Hash();
        args.Add("x", targetPos.x);
        args.Add("y", targetPos.y);
        args.Add("time", 0.5f);
        args.Add("easetype", "easeOutCubic");
        // iTween calls onFlyFinish by name on this gameObject, so renaming that method stops the
        // reset.
        args.Add("oncomplete", "onFlyFinish");
        args.Add("oncompletetarget", gameObject);
        iTween.MoveTo(gameObject, args);
    }

    private void onFlyFinish()
    {
        if (iconBlock != null)
        {
            iconBlock.alpha = 0;
        }

        bIsFlying = false;
        bIsScaling = false;
        bIsAlphaing = false;
    }

    /// <summary>
    /// Changes are per frame: after 30 frames a block is 45 by 45 with alpha 0.4.
    /// </summary>
    public virtual void Update()
    {
        if (bIsFlying)
        {
            if (bIsScaling)
            {
                Vector2 size = iconBlock.size;
                size.x = iconBlock.size.x - 1;
                iconBlock.size = size;
                size = iconBlock.size;
                size.y = iconBlock.size.y - 1;
                iconBlock.size = size;
            }

            if (bIsAlphaing)
            {
                iconBlock.alpha = iconBlock.alpha - 0.02f;
            }
        }
    }

    public virtual void Main() { }
}
