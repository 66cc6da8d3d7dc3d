/*
 * Shows a number with two digit sprites, a tens child and a units child found by name, each drawn
 * by loading RES_NAME plus the digit.
 */
using System;
using UnityEngine;

[Serializable]
public class uiItem_NumIcon2 : MonoBehaviour
{
    private string RES_NAME = "UI/Common/value";
    private OTSprite iconNumber10;
    private OTSprite iconNumber1;

    public virtual void init(string szName)
    {
        // The children must be named szName_10 and szName_1; both start hidden.
        iconNumber10 = (OTSprite)transform.Find(szName + "_10").GetComponent(typeof(OTSprite));
        iconNumber1 = (OTSprite)transform.Find(szName + "_1").GetComponent(typeof(OTSprite));
        setHide();
    }

    // Digit textures are loaded from resPrefix followed by the digit from now on.
    public virtual void setRes(string resPrefix)
    {
        RES_NAME = resPrefix;
    }

    public virtual void setHide()
    {
        iconNumber10.alpha = 0;
        iconNumber1.alpha = 0;
    }

    public virtual void setNumber(int val, bool hide)
    {
        // With hide, values under 10 drop the tens digit and the units digit moves halfway toward
        // the tens slot; without hide they get a leading zero, so 7 shows as 07.
        if (hide && val < 10)
        {
            // Halfway between the tens slot and the units' own slot at x 0, so a repeat call stays put.
            Vector2 position = iconNumber1.position;
            position.x = iconNumber10.position.x / 2;
            iconNumber1.position = position;
        }
        else
        {
            Vector2 position = iconNumber1.position;
            position.x = 0;
            iconNumber1.position = position;
        }

        // 42 shows 4 in the tens slot and 2 in the units slot.
        if (val >= 10)
        {
            iconNumber10.image = (Texture)Resources.Load(RES_NAME + (val / 10).ToString());
            iconNumber10.alpha = 1;
            val %= 10;
        }
        else
        {
            if (hide)
            {
                iconNumber10.alpha = 0;
            }
            else
            {
                iconNumber10.image = (Texture)Resources.Load(RES_NAME + "0");
                iconNumber10.alpha = 1;
            }

            val %= 10;
        }

        // The C# remainder keeps the sign, so -5 stays -5 here and the units slot shows 0.
        if (val < 0)
        {
            iconNumber1.image = (Texture)Resources.Load(RES_NAME + "0");
        }
        else
        {
            iconNumber1.image = (Texture)Resources.Load(RES_NAME + val.ToString());
        }

        iconNumber1.alpha = 1;
    }

    public virtual void Main() { }
}
