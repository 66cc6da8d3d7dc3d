/*
 * Shows a number of up to six digits as six sprites, one per decimal place, each textured with a
 * digit image loaded from Resources. init finds the six child sprites by name and hides them, and
 * setNumber then fills them from the highest place down. Each place takes its digit by integer
 * division and passes the remainder to the next place. With hide set, leading zeros are made
 * transparent, but zeros after a visible digit are still drawn.
 */
using System;
using UnityEngine;

[Serializable]
public class uiItem_NumIcon6 : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Path prefix for the digit textures; the digit is appended, so digit 7 loads this prefix
	/// followed by "7".
	/// </summary>
	private string RES_NAME;
	private OTSprite iconNumber100000;
	private OTSprite iconNumber10000;
	private OTSprite iconNumber1000;
	private OTSprite iconNumber100;
	private OTSprite iconNumber10;
	private OTSprite iconNumber1;
	public uiItem_NumIcon6()
	{
		RES_NAME = "UI/Common/value";
	}

	/// <summary>
	/// Needs children named szName plus "_100000", "_10000" and so on down to "_1"; it must run
	/// before setHide or setNumber, which use these fields, and it leaves every place transparent.
	/// </summary>
	public virtual void init(string szName)
	{
		iconNumber100000 = (OTSprite)transform.Find(szName + "_100000").GetComponent(typeof(OTSprite));
		iconNumber10000 = (OTSprite)transform.Find(szName + "_10000").GetComponent(typeof(OTSprite));
		iconNumber1000 = (OTSprite)transform.Find(szName + "_1000").GetComponent(typeof(OTSprite));
		iconNumber100 = (OTSprite)transform.Find(szName + "_100").GetComponent(typeof(OTSprite));
		iconNumber10 = (OTSprite)transform.Find(szName + "_10").GetComponent(typeof(OTSprite));
		iconNumber1 = (OTSprite)transform.Find(szName + "_1").GetComponent(typeof(OTSprite));
		setHide();
	}

	public virtual void setHide()
	{
		iconNumber100000.alpha = 0f;
		iconNumber10000.alpha = 0f;
		iconNumber1000.alpha = 0f;
		iconNumber100.alpha = 0f;
		iconNumber10.alpha = 0f;
		iconNumber1.alpha = 0f;
	}

	/// <summary>
	/// Places are handled from 100000 down, and with hide the lower places read the alpha values
	/// set earlier in this call, so that order has to be kept. For example, 1020 with hide shows
	/// "1020", and without hide it shows "001020".
	/// </summary>
	public virtual void setNumber(int val, bool hide)
	{
		if (val >= 100000)
		{
			iconNumber100000.image = (Texture)Resources.Load(RES_NAME + (val / 100000).ToString());
			iconNumber100000.alpha = 1f;
			val %= 100000;
		}
		else
		{
			if (hide)
			{
				iconNumber100000.alpha = 0f;
			}
			else
			{
				iconNumber100000.image = (Texture)Resources.Load(RES_NAME + "0");
				iconNumber100000.alpha = 1f;
			}
			val %= 100000;
		}
		if (val >= 10000)
		{
			iconNumber10000.image = (Texture)Resources.Load(RES_NAME + (val / 10000).ToString());
			iconNumber10000.alpha = 1f;
			val %= 10000;
		}
		else
		{
			if (hide)
			{
				// A zero is drawn only if a higher place is already visible, so inner zeros stay
				// while leading zeros disappear.
				if (iconNumber100000.alpha == 1f)
				{
					iconNumber10000.image = (Texture)Resources.Load(RES_NAME + "0");
					iconNumber10000.alpha = 1f;
				}
				else
				{
					iconNumber10000.alpha = 0f;
				}
			}
			else
			{
				iconNumber10000.image = (Texture)Resources.Load(RES_NAME + "0");
				iconNumber10000.alpha = 1f;
			}
			val %= 10000;
		}
		if (val >= 1000)
		{
			iconNumber1000.image = (Texture)Resources.Load(RES_NAME + (val / 1000).ToString());
			iconNumber1000.alpha = 1f;
			val %= 1000;
		}
		else
		{
			if (hide)
			{
				if (iconNumber100000.alpha == 1f)
				{
					iconNumber1000.image = (Texture)Resources.Load(RES_NAME + "0");
					iconNumber1000.alpha = 1f;
				}
				else if (iconNumber10000.alpha == 1f)
				{
					iconNumber1000.image = (Texture)Resources.Load(RES_NAME + "0");
					iconNumber1000.alpha = 1f;
				}
				else
				{
					iconNumber1000.alpha = 0f;
				}
			}
			else
			{
				iconNumber1000.image = (Texture)Resources.Load(RES_NAME + "0");
				iconNumber1000.alpha = 1f;
			}
			val %= 1000;
		}
		if (val >= 100)
		{
			iconNumber100.image = (Texture)Resources.Load(RES_NAME + (val / 100).ToString());
			iconNumber100.alpha = 1f;
			val %= 100;
		}
		else
		{
			if (hide)
			{
				if (iconNumber100000.alpha == 1f)
				{
					iconNumber100.image = (Texture)Resources.Load(RES_NAME + "0");
					iconNumber100.alpha = 1f;
				}
				else if (iconNumber10000.alpha == 1f)
				{
					iconNumber100.image = (Texture)Resources.Load(RES_NAME + "0");
					iconNumber100.alpha = 1f;
				}
				else if (iconNumber1000.alpha == 1f)
				{
					iconNumber100.image = (Texture)Resources.Load(RES_NAME + "0");
					iconNumber100.alpha = 1f;
				}
				else
				{
					iconNumber100.alpha = 0f;
				}
			}
			else
			{
				iconNumber100.image = (Texture)Resources.Load(RES_NAME + "0");
				iconNumber100.alpha = 1f;
			}
			val %= 100;
		}
		if (val >= 10)
		{
			iconNumber10.image = (Texture)Resources.Load(RES_NAME + (val / 10).ToString());
			iconNumber10.alpha = 1f;
			val %= 10;
		}
		else
		{
			if (hide)
			{
				if (iconNumber100000.alpha == 1f)
				{
					iconNumber10.image = (Texture)Resources.Load(RES_NAME + "0");
					iconNumber10.alpha = 1f;
				}
				else if (iconNumber10000.alpha == 1f)
				{
					iconNumber10.image = (Texture)Resources.Load(RES_NAME + "0");
					iconNumber10.alpha = 1f;
				}
				else if (iconNumber1000.alpha == 1f)
				{
					iconNumber10.image = (Texture)Resources.Load(RES_NAME + "0");
					iconNumber10.alpha = 1f;
				}
				else if (iconNumber100.alpha == 1f)
				{
					iconNumber10.image = (Texture)Resources.Load(RES_NAME + "0");
					iconNumber10.alpha = 1f;
				}
				else
				{
					iconNumber10.alpha = 0f;
				}
			}
			else
			{
				iconNumber10.image = (Texture)Resources.Load(RES_NAME + "0");
				iconNumber10.alpha = 1f;
			}
			val %= 10;
		}
		// A negative value fails every place check and is still negative here, so the ones place
		// falls back to "0".
		if (val < 0)
		{
			iconNumber1.image = (Texture)Resources.Load(RES_NAME + "0");
		}
		else
		{
			iconNumber1.image = (Texture)Resources.Load(RES_NAME + val.ToString());
		}
		// The ones place is always visible, so a zero value still shows a single "0" even with
		// hide set.
		iconNumber1.alpha = 1f;
	}

	public virtual void Main()
	{
	}
}
