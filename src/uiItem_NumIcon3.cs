/*
 * Shows a number with up to three digit sprites (hundreds, tens, units), found as children by name
 * and drawn from RES_NAME plus each digit. setNumber splits the value with division and remainder,
 * and hide decides whether leading zeros appear.
 */
using System;
using UnityEngine;

[Serializable]
public class uiItem_NumIcon3 : MonoBehaviour
{
    private string RES_NAME = "UI/Common/value";
    private OTSprite iconNumber100;
    private OTSprite iconNumber10;
    private OTSprite iconNumber1;

    public virtual void init(string szName)
    {
        // The children must be named szName_100, szName_10 and szName_1; all start hidden.
        iconNumber100 = (OTSprite)transform.Find(szName + "_100").GetComponent(typeof(OTSprite));
        iconNumber10 = (OTSprite)transform.Find(szName + "_10").GetComponent(typeof(OTSprite));
        iconNumber1 = (OTSprite)transform.Find(szName + "_1").GetComponent(typeof(OTSprite));
        setHide();
    }

    public virtual void setHide()
    {
        iconNumber100.alpha = 0;
        iconNumber10.alpha = 0;
        iconNumber1.alpha = 0;
    }

    public virtual void setNumber(int val, bool hide)
    {
        // Single digits always show alone in the middle slot, whatever hide says, so 7 shows as
        // one centered 7.
        if (val < 10)
        {
            iconNumber100.alpha = 0;
            iconNumber1.alpha = 0;
            iconNumber10.image = (Texture)Resources.Load(RES_NAME + val.ToString());
            iconNumber10.alpha = 1;
        }
        else
        {
            // Without hide, values under 100 get a leading zero, so 42 shows 0, 4, 2; with hide
            // the hundreds slot stays blank.
            if (val >= 100)
            {
                iconNumber100.image = (Texture)Resources.Load(RES_NAME + (val / 100).ToString());
                iconNumber100.alpha = 1;
                val %= 100;
            }
            else
            {
                if (hide)
                {
                    iconNumber100.alpha = 0;
                }
                else
                {
                    iconNumber100.image = (Texture)Resources.Load(RES_NAME + "0");
                    iconNumber100.alpha = 1;
                }

                val %= 100;
            }

            // Tens is computed from the remainder below 100, so 342 shows 3, 4, 2.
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
                    // This is reached with a tens digit of 0 and a value of at least 100, so the
                    // hundreds digit is visible and the zero is kept: 105 shows 1, 0, 5.
                    if (iconNumber100.alpha == 1)
                    {
                        iconNumber10.image = (Texture)Resources.Load(RES_NAME + "0");
                        iconNumber10.alpha = 1;
                    }
                    else
                    {
                        iconNumber10.alpha = 0;
                    }
                }
                else
                {
                    iconNumber10.image = (Texture)Resources.Load(RES_NAME + "0");
                    iconNumber10.alpha = 1;
                }

                val %= 10;
            }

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
    }

    public virtual void Main() { }
}
