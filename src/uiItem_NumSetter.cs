/*
 * Lets the player pick a single-digit count of one backpack item with increase and decrease sprite
 * buttons. After init, Update polls for clicks each frame and redraws one digit sprite from
 * Resources. The count stays between 0 and the smallest of 9, limit and the number of that item
 * the user owns.
 */
using System;

[Serializable]
public class uiItem_NumSetter : UnityEngine.MonoBehaviour
{
	private string RES_NAME;
	public UnityEngine.GameObject objectIncrease;
	public UnityEngine.GameObject objectDecrease;
	public UnityEngine.GameObject objectTextNumber;
	private OTSprite btnIncrease;
	private OTSprite btnDecrease;
	private OTSprite iconNumber;
	/// <summary>
	/// Index into DataStore.userBackpackData.userItemList of the item being counted.
	/// </summary>
	public int blockCode;
	public int limit;
	public int setNumber;
	private bool bIsInit;
	public uiItem_NumSetter()
	{
		RES_NAME = "UI/Common/value";
		limit = 99;
	}

	public virtual void init()
	{
		btnIncrease = (global::OTSprite)objectIncrease.GetComponent(typeof(global::OTSprite));
		btnDecrease = (global::OTSprite)objectDecrease.GetComponent(typeof(global::OTSprite));
		iconNumber = (global::OTSprite)objectTextNumber.GetComponent(typeof(global::OTSprite));
		setNumber = 0;
		bIsInit = true;
	}

	public virtual void reset()
	{
		// setData uses iconNumber, so reset needs init to have run first.
		setNumber = 0;
		setData();
	}

	public virtual void Update()
	{
		if (bIsInit)
		{
			if (OT.Clicked((global::OTObject)btnIncrease))
			{
				// Increasing stops at the cap, but the digit is still redrawn.
				if (setNumber < 9 && setNumber < limit && setNumber < DataStore.userBackpackData.userItemList[blockCode].number)
				{
					setNumber++;
				}
				setData();
			}
			if (OT.Clicked((global::OTObject)btnDecrease))
			{
				if (setNumber > 0)
				{
					setNumber--;
				}
				else if (setNumber == 0)
				{
					if (DataStore.userBackpackData.userItemList[blockCode].number >= 9 && limit >= 9)
					{
						setNumber = 9;
					}
					else if (DataStore.userBackpackData.userItemList[blockCode].number >= 9 && limit < 9)
					{
						setNumber = limit;
					}
					else if (DataStore.userBackpackData.userItemList[blockCode].number <= 9 && DataStore.userBackpackData.userItemList[blockCode].number > limit)
					{
						setNumber = limit;
					}
					else
					{
						setNumber = DataStore.userBackpackData.userItemList[blockCode].number;
					}
				}
				setData();
			}
		}
	}

	private void setData()
	{
		iconNumber.image = (global::UnityEngine.Texture)global::UnityEngine.Resources.Load(RES_NAME + setNumber.ToString());
	}

	public virtual void Main()
	{
	}
}
