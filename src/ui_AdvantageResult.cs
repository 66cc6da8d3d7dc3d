/*
 * Drives the result panel shown after an exploration run, with a staged reveal of the run's
 * numbers and a reward grant. init must run first: it looks up the sprites by scene name, gets the
 * number-display components, and moves the panel down by one base screen height. resetData hides
 * every element. setData must run as a coroutine. It reveals the cat image, the best distance, the
 * current distance and the count at half-second steps, then calls setRewardData, which grants an
 * item, gold or a cat for the distance band and saves. Update reports button clicks to the owner
 * through cbFunc.
 */
using System;

using UnityEngine;

[Serializable]
public class ui_AdvantageResult : MonoBehaviour
{
	/// <summary>
	/// Prefix for cat textures under Resources, set in the constructor and used in setData.
	/// </summary>
	private string RES_CAT_DIR;

	/// <summary>
	/// Prefix for reward icon textures under Resources, used by every branch of setRewardData.
	/// </summary>
	private string RES_ITEM_DIR;

	/// <summary>
	/// Owner callback, called from Update with one int: 0 for the close button, 1 for the share
	/// button; it is skipped while null.
	/// </summary>
	public Boo.Lang.ICallable cbFunc;

	public GameObject uiHandler;

	public GameObject uiBestDistance;

	/// <summary>
	/// Number displays are taken from the matching GameObjects in init, so each public GameObject
	/// must carry the component type cast to.
	/// </summary>
	private uiItem_NumIcon6 actorBestDistance;

	public GameObject uiCurrentDistance;

	private uiItem_NumIcon6 actorCurrentDistance;

	public GameObject uiAdvCount;

	private uiItem_NumIcon6 actorAdvCount;

	public GameObject uiRewardNumber;

	private uiItem_NumIcon2 actorRewardNumber;

	private OTSprite btnClose;

	private OTSprite btnShare;

	private OTSprite iconCat;

	private OTSprite iconBestDistanceM;

	private OTSprite iconCurrentDistanceM;

	private OTSprite iconAdvCountM;

	private OTSprite iconReward;

	public ui_AdvantageResult()
	{
		RES_CAT_DIR = "Cat/";
		RES_ITEM_DIR = "Icon/";
	}

	public virtual void init()
	{
		// Lookups go by scene object name, so the names must match the scene exactly; the as-cast
		// yields null for an object that is not an OTSprite.
		btnClose = OT.ObjectByName("BTN_CloseAdvantageResult") as OTSprite;
		btnShare = OT.ObjectByName("BTN_ShareAdvantageResult") as OTSprite;
		iconCat = OT.ObjectByName("ICON_AdvantageResultCat") as OTSprite;
		iconBestDistanceM = OT.ObjectByName("ICON_BestDistanceTextM") as OTSprite;
		iconCurrentDistanceM = OT.ObjectByName("ICON_CurrentDistanceTextM") as OTSprite;
		iconAdvCountM = OT.ObjectByName("ICON_AdvantageCountTextM") as OTSprite;
		iconReward = OT.ObjectByName("ICON_AdvantageResultRewardImage") as OTSprite;
		// Each display is initialised with its own name, which is passed as the only argument to
		// its init.
		actorBestDistance = (uiItem_NumIcon6)uiBestDistance.GetComponent(typeof(uiItem_NumIcon6));
		actorBestDistance.init("ICON_AdvantageResultBestDistance");
		actorCurrentDistance = (uiItem_NumIcon6)uiCurrentDistance.GetComponent(typeof(uiItem_NumIcon6));
		actorCurrentDistance.init("ICON_AdvantageResultCurrentDistance");
		actorAdvCount = (uiItem_NumIcon6)uiAdvCount.GetComponent(typeof(uiItem_NumIcon6));
		actorAdvCount.init("ICON_AdvantageResultCount");
		actorRewardNumber = (uiItem_NumIcon2)uiRewardNumber.GetComponent(typeof(uiItem_NumIcon2));
		actorRewardNumber.init("ICON_AdvantageRewardNumber");
		// Shifts the panel down by BASE_SCREEN_HEIGHT, so y 0 becomes -BASE_SCREEN_HEIGHT; calling
		// init a second time shifts it again.
		float y = uiHandler.transform.position.y - Constants.BASE_SCREEN_HEIGHT;
		Vector3 position = uiHandler.transform.position;
		position.y = y;
		uiHandler.transform.position = position;
	}

	public virtual void resetData()
	{
		// Alpha 0 hides the sprites without clearing their images; setData sets each alpha back to
		// 1 as it shows that element.
		iconCat.alpha = 0f;
		iconBestDistanceM.alpha = 0f;
		iconCurrentDistanceM.alpha = 0f;
		iconAdvCountM.alpha = 0f;
		iconReward.alpha = 0f;
		actorBestDistance.setHide();
		actorCurrentDistance.setHide();
		actorAdvCount.setHide();
		actorRewardNumber.setHide();
	}

	/// <summary>
	/// The three values are read from DataStore before the first wait, so changes made to DataStore
	/// during the two seconds of waits do not alter what is shown.
	/// </summary>
	public virtual System.Collections.IEnumerator setData()
	{
		iconCat.alpha = 1f;
		// Builds the path from setCatId with a trailing "0"; for example, setCatId 3 loads
		// "Cat/cat30".
		iconCat.image = (Texture)Resources.Load(RES_CAT_DIR + "cat" + DataStore.userCollectCatData.setCatId + "0");
		int best = DataStore.userCollectCatData.bestDistance;
		int current = DataStore.userCollectCatData.currentDistance;
		int count = DataStore.userCollectCatData.advCount;
		yield return new WaitForSeconds(0.5f);
		iconBestDistanceM.alpha = 1f;
		actorBestDistance.setNumber(best, true);
		yield return new WaitForSeconds(0.5f);
		iconCurrentDistanceM.alpha = 1f;
		actorCurrentDistance.setNumber(current, true);
		// When the current run beats the stored best, only the best-distance display is raised to
		// the current value; DataStore.bestDistance is not written here.
		if (current > best)
		{
			actorBestDistance.setNumber(current, true);
		}
		yield return new WaitForSeconds(0.5f);
		iconAdvCountM.alpha = 1f;
		actorAdvCount.setNumber(count, true);
		yield return new WaitForSeconds(0.5f);
		// The reward is granted every time the coroutine runs to this point, so running setData
		// twice for one run grants twice.
		setRewardData(current);
	}

	public virtual void Update()
	{
		// The two checks are independent, so if both buttons report a click in the same frame the
		// callback runs twice, first with 0 and then with 1.
		if (OT.Clicked(btnClose) && cbFunc != null)
		{
			cbFunc.Call(new object[] { 0 });
		}
		if (OT.Clicked(btnShare) && cbFunc != null)
		{
			cbFunc.Call(new object[] { 1 });
		}
	}

	/// <summary>
	/// Picks one reward from bands that exclude the lower bound and include the upper bound: 500
	/// falls in the first band and 501 in the second. Most bands are 500 wide; 15000 to 20000 is
	/// one band and anything above 20000 gets the last one. A distance of 0 or less matches no
	/// band, so the icon is shown with its old image and nothing is granted.
	/// </summary>
	private void setRewardData(int distance)
	{
		iconReward.alpha = 1f;
		if (distance > 0 && distance <= 500)
		{
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "50101");
			actorRewardNumber.setNumber(5, true);
			// Each item branch shows the count, then adds the same count of that item id to the
			// backpack through DataStore.
			DataStore.updateBackpackItemNumber_Increase(50101, 5);
		}
		else if (distance > 500 && distance <= 1000)
		{
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "50105");
			actorRewardNumber.setNumber(5, true);
			DataStore.updateBackpackItemNumber_Increase(50105, 5);
		}
		else if (distance > 1000 && distance <= 1500)
		{
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "50102");
			actorRewardNumber.setNumber(5, true);
			DataStore.updateBackpackItemNumber_Increase(50102, 5);
		}
		else if (distance > 1500 && distance <= 2000)
		{
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "50103");
			actorRewardNumber.setNumber(5, true);
			DataStore.updateBackpackItemNumber_Increase(50103, 5);
		}
		else if (distance > 2000 && distance <= 2500)
		{
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "50104");
			actorRewardNumber.setNumber(5, true);
			DataStore.updateBackpackItemNumber_Increase(50104, 5);
		}
		else if (distance > 2500 && distance <= 3000)
		{
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "50101");
			actorRewardNumber.setNumber(10, true);
			DataStore.updateBackpackItemNumber_Increase(50101, 10);
		}
		else if (distance > 3000 && distance <= 3500)
		{
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "50105");
			actorRewardNumber.setNumber(10, true);
			DataStore.updateBackpackItemNumber_Increase(50105, 10);
		}
		else if (distance > 3500 && distance <= 4000)
		{
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "50102");
			actorRewardNumber.setNumber(15, true);
			DataStore.updateBackpackItemNumber_Increase(50102, 15);
		}
		else if (distance > 4000 && distance <= 4500)
		{
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "50103");
			actorRewardNumber.setNumber(20, true);
			DataStore.updateBackpackItemNumber_Increase(50103, 20);
		}
		else if (distance > 4500 && distance <= 5000)
		{
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "50104");
			actorRewardNumber.setNumber(25, true);
			DataStore.updateBackpackItemNumber_Increase(50104, 25);
		}
		else if (distance > 5000 && distance <= 5500)
		{
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "50101");
			actorRewardNumber.setNumber(30, true);
			DataStore.updateBackpackItemNumber_Increase(50101, 30);
		}
		else if (distance > 5500 && distance <= 6000)
		{
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "50501");
			actorRewardNumber.setNumber(1, true);
			DataStore.updateBackpackItemNumber_Increase(50501, 1);
		}
		else if (distance > 6000 && distance <= 6500)
		{
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "50201");
			actorRewardNumber.setNumber(1, true);
			DataStore.updateBackpackItemNumber_Increase(50201, 1);
		}
		else if (distance > 6500 && distance <= 7000)
		{
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "50501");
			actorRewardNumber.setNumber(1, true);
			DataStore.updateBackpackItemNumber_Increase(50501, 1);
		}
		else if (distance > 7000 && distance <= 7500)
		{
			// Gold branches add to the profile's gold and save the profile, not the backpack; the
			// shown number equals the gold added.
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "50000");
			actorRewardNumber.setNumber(3, true);
			DataStore.userProfileData.gold += 3;
			DataStore.userProfileData.SaveData();
		}
		else if (distance > 7500 && distance <= 8000)
		{
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "50201");
			actorRewardNumber.setNumber(2, true);
			DataStore.updateBackpackItemNumber_Increase(50201, 2);
		}
		else if (distance > 8000 && distance <= 8500)
		{
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "50413");
			actorRewardNumber.setNumber(1, true);
			DataStore.updateBackpackItemNumber_Increase(50413, 1);
		}
		else if (distance > 8500 && distance <= 9000)
		{
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "10000");
			actorRewardNumber.setNumber(1, true);
			// The cat reward is added only while the list has fewer than 15 entries. Otherwise the
			// display still shows 1, but nothing is added.
			if (DataStore.userCollectCatData.userHouseCatDataList.Count < 15)
			{
				// The new uid is the last entry's catUid plus one; for example, a last uid of 7
				// gives 8. The code reads the last element, so it expects the list to hold at
				// least one entry.
				UserHouseCatDataUnit userHouseCatDataUnit = (UserHouseCatDataUnit)DataStore.userCollectCatData.userHouseCatDataList[DataStore.userCollectCatData.userHouseCatDataList.Count - 1];
				int lastUid = userHouseCatDataUnit.catUid;
				userHouseCatDataUnit = new UserHouseCatDataUnit();
				userHouseCatDataUnit.catUid = lastUid + 1;
				userHouseCatDataUnit.catId = 10000;
				// The new cat gets the fixed catId 10000 and a fixed name; it is saved to the cat
				// data right away.
				userHouseCatDataUnit.catName = "白喵";
				DataStore.userCollectCatData.userHouseCatDataList.Add(userHouseCatDataUnit);
				DataStore.userCollectCatData.SaveData();
			}
		}
		else if (distance > 9000 && distance <= 9500)
		{
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "50000");
			actorRewardNumber.setNumber(4, true);
			DataStore.userProfileData.gold += 4;
			DataStore.userProfileData.SaveData();
		}
		else if (distance > 9500 && distance <= 10000)
		{
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "50501");
			actorRewardNumber.setNumber(2, true);
			DataStore.updateBackpackItemNumber_Increase(50501, 2);
		}
		else if (distance > 10000 && distance <= 10500)
		{
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "50201");
			actorRewardNumber.setNumber(3, true);
			DataStore.updateBackpackItemNumber_Increase(50201, 3);
		}
		else if (distance > 10500 && distance <= 11000)
		{
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "50502");
			actorRewardNumber.setNumber(1, true);
			DataStore.updateBackpackItemNumber_Increase(50502, 1);
		}
		else if (distance > 11000 && distance <= 11500)
		{
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "50420");
			actorRewardNumber.setNumber(1, true);
			DataStore.updateBackpackItemNumber_Increase(50420, 1);
		}
		else if (distance > 11500 && distance <= 12000)
		{
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "50000");
			actorRewardNumber.setNumber(5, true);
			DataStore.userProfileData.gold += 5;
			DataStore.userProfileData.SaveData();
		}
		else if (distance > 12000 && distance <= 12500)
		{
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "50501");
			actorRewardNumber.setNumber(2, true);
			DataStore.updateBackpackItemNumber_Increase(50501, 2);
		}
		else if (distance > 12500 && distance <= 13000)
		{
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "50201");
			actorRewardNumber.setNumber(4, true);
			DataStore.updateBackpackItemNumber_Increase(50201, 4);
		}
		else if (distance > 13000 && distance <= 13500)
		{
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "50502");
			actorRewardNumber.setNumber(1, true);
			DataStore.updateBackpackItemNumber_Increase(50502, 1);
		}
		else if (distance > 13500 && distance <= 14000)
		{
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "50501");
			actorRewardNumber.setNumber(3, true);
			DataStore.updateBackpackItemNumber_Increase(50501, 3);
		}
		else if (distance > 14000 && distance <= 14500)
		{
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "50502");
			actorRewardNumber.setNumber(2, true);
			DataStore.updateBackpackItemNumber_Increase(50502, 2);
		}
		else if (distance > 14500 && distance <= 15000)
		{
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "50415");
			actorRewardNumber.setNumber(1, true);
			DataStore.updateBackpackItemNumber_Increase(50415, 1);
		}
		else if (distance > 15000 && distance <= 20000)
		{
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "50201");
			actorRewardNumber.setNumber(5, true);
			DataStore.updateBackpackItemNumber_Increase(50201, 5);
		}
		else if (distance > 20000)
		{
			iconReward.image = (Texture)Resources.Load(RES_ITEM_DIR + "50502");
			actorRewardNumber.setNumber(3, true);
			DataStore.updateBackpackItemNumber_Increase(50502, 3);
		}
		// Runs after every branch, including the gold and cat branches and distances that match no
		// band, so the backpack is saved even when it did not change.
		DataStore.userBackpackData.SaveData();
	}

	public virtual void Main()
	{
	}
}
