using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

/// <summary>
/// Block sprite that flies with iTween while Update shrinks it by 1 unit and fades it by 0.02 per
/// frame; at those rates it would take about 50 frames to fade out completely.
/// </summary>
[Serializable]
public class uiItem_FlyBlock : MonoBehaviour
{
    private OTSprite iconBlock;
    public bool bIsFlying;
    private bool bIsScaling;
    private bool bIsAlphaing;

    public virtual void init(int color)
    {
        uiItem_FlyBlock flyBlock = this;
        // Resets the flags before iconBlock is assigned; onFlyFinish checks for null, which makes
        // the early call possible.
        flyBlock.onFlyFinish();
        iconBlock = (OTSprite)transform.GetComponent(typeof(OTSprite));
        // Colours outside 0 to 4 keep the previous texture.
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

        int num = 75;
        Vector2 vector = iconBlock.size;
        float num2 = vector.x = num;
        Vector2 vector2 = iconBlock.size = vector;
        num = 75;
        Vector2 vector3 = iconBlock.size;
        float num3 = vector3.y = num;
        Vector2 vector4 = iconBlock.size = vector3;
        iconBlock.alpha = 0;
    }

    /// <summary>
    /// This is a half-second easeOutCubic move. onFlyFinish is called by name through iTween and
    /// hides the block even if the per-frame fade is not finished.
    /// </summary>
    public virtual void actionFlyToPos_saDec(Vector2 startPos, Vector2 targetPos)
    {
        bIsScaling = true;
        bIsAlphaing = true;
        iconBlock.alpha = 1;
        float x = startPos.x;
        Vector3 position = transform.position;
        float x2 = position.x = x;
        Vector3 vector = transform.position = position;
        float y = startPos.y;
        Vector3 position2 = transform.position;
        float y2 = position2.y = y;
        Vector3 vector2 = transform.position = position2;
        bIsFlying = true;
        GameObject gameObject = this.gameObject;
        Hash args = new Hash();
        ((Hashtable)args).Add((object)"x", (object)targetPos.x);
        ((Hashtable)args).Add((object)"y", (object)targetPos.y);
        ((Hashtable)args).Add((object)"time", (object)0.5f);
        ((Hashtable)args).Add((object)"easetype", (object)"easeOutCubic");
        ((Hashtable)args).Add((object)"oncomplete", (object)"onFlyFinish");
        ((Hashtable)args).Add((object)"oncompletetarget", (object)this.gameObject);
        iTween.MoveTo(gameObject, (Hashtable)args);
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

    public virtual void Update()
    {
        if (bIsFlying)
        {
            if (bIsScaling)
            {
                float num = iconBlock.size.x - 1;
                Vector2 vector = iconBlock.size;
                float num2;
                float num3 = num2 = (vector.x = num);
                Vector2 vector2 = iconBlock.size = vector;
                float num4 = iconBlock.size.y - 1;
                Vector2 vector3 = iconBlock.size;
                float num5 = vector3.y = num4;
                Vector2 vector4 = iconBlock.size = vector3;
            }

            if (bIsAlphaing)
            {
                iconBlock.alpha = iconBlock.alpha - 0.02f;
            }
        }
    }

    public virtual void Main() { }
}
