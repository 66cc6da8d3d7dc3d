/*
 * Shows the map's top bar: coins, cat count, energy and a refill countdown. init turns the stored
 * full-refill time, in Unix seconds, into current energy, saves it and starts a countdown for the
 * next point. Update runs that countdown against Time.time, adds a point when it reaches zero, and
 * relays setup and market taps through cbFunc. setData refreshes the displayed values from
 * DataStore and can be called again after they change.
 */
using UnityEngine;
using System;

[Serializable]
public class ui_Map_Upper : MonoBehaviour {
	private
	string RES_CAT_DIR = "CAT/";

	public Boo.Lang.ICallable cbFunc;
	public GameObject uiHandler;
	public GameObject uiMapCoin;
	uiItem_NumIcon6 actorMapCoin;
	public GameObject uiMapCatNumber;
	uiItem_NumIcon2 actorMapCatNumber;
	public GameObject uiMapCurrentEnergy;
	uiItem_NumIcon2 actorMapCurrentEnergy;
	public GameObject uiMapLimitEnergy;
	uiItem_NumIcon2 actorMapLimitEnergy;
	public GameObject uiMapTimerMinute;
	uiItem_NumIcon2 actorMapTimerMinute;
	public GameObject uiMapTimerSecond;
	uiItem_NumIcon2 actorMapTimerSecond;
	OTSprite iconTimeSemi;
	OTSprite iconCatHead;
	OTSprite btnSetup;
	OTSprite btnMarketAddCoin;
	OTSprite btnMarketAddEnergy;
	/// <summary>
	/// startTime is the Time.time when the current countdown began, and countTime is its length in
	/// seconds.
	/// </summary>
	float startTime;
	float countTime;
	bool bIsCounting;

	public virtual void init ()
	{
		actorMapCoin = uiMapCoin.GetComponent (typeof(uiItem_NumIcon6)) as uiItem_NumIcon6;
		actorMapCoin.init ("ICON_MapCoin");

		actorMapCatNumber = uiMapCatNumber.GetComponent (typeof(uiItem_NumIcon2)) as uiItem_NumIcon2;
		actorMapCatNumber.init ("ICON_MapCatNumber");
			
		actorMapCurrentEnergy = uiMapCurrentEnergy.GetComponent (typeof(uiItem_NumIcon2)) as uiItem_NumIcon2;
		actorMapCurrentEnergy.init ("ICON_MapCurrentEnergy");

		actorMapLimitEnergy = uiMapLimitEnergy.GetComponent (typeof(uiItem_NumIcon2)) as uiItem_NumIcon2;
		actorMapLimitEnergy.init ("ICON_MapLimitEnergy");

		actorMapTimerMinute = uiMapTimerMinute.GetComponent (typeof(uiItem_NumIcon2)) as uiItem_NumIcon2;
		actorMapTimerMinute.init ("ICON_MapTimerMinute");

		actorMapTimerSecond = uiMapTimerSecond.GetComponent (typeof(uiItem_NumIcon2)) as uiItem_NumIcon2;
		actorMapTimerSecond.init ("ICON_MapTimerSecond");

		iconTimeSemi = OT.ObjectByName ("ICON_MapTimeSemi") as OTSprite;
		iconCatHead = OT.ObjectByName ("ICON_CatHead") as OTSprite;
		btnSetup = OT.ObjectByName ("BTN_Setup") as OTSprite;
		btnMarketAddCoin = OT.ObjectByName ("BTN_MarketAddCoin") as OTSprite;
		btnMarketAddEnergy = OT.ObjectByName ("BTN_MarketAddEnergy") as OTSprite;

		DateTime TIME_ORIGIN = new DateTime (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		
		double now = (DateTime.UtcNow - TIME_ORIGIN).TotalSeconds;
		// Each point takes 300 seconds, and the cap is 20. With fullTime 750 s ahead, 750/300 =
		// 2.5, so energy = (int)17.5 = 17.
		if (DataStore.userProfileData.fullTime > now) {
			DataStore.userProfileData.energy = (int)(20 - (DataStore.userProfileData.fullTime - now) / 300);
		} else if (DataStore.userProfileData.energy < 20) {
			// The full-refill time has passed, so energy is full.
			DataStore.userProfileData.energy = 20;
		}
			
		// At or above 20, energy is capped at 99, fullTime is reset to now, and the timer is
		// hidden.
		if (DataStore.userProfileData.energy >= 20) {
			if (DataStore.userProfileData.energy >= 99) {
				DataStore.userProfileData.energy = 99;
			}
			DataStore.userProfileData.fullTime = now;
			bIsCounting = false;

			actorMapTimerMinute.setHide ();
			actorMapTimerSecond.setHide ();
			iconTimeSemi.alpha = 0;
		} else {
			// Only the remainder for the current point is counted. With 750 s left, countTime =
			// 150.
			countTime = (float)((DataStore.userProfileData.fullTime - now) % 300);
			bIsCounting = true;

			iconTimeSemi.alpha = 1;
		}

		startTime = Time.time;

		actorMapLimitEnergy.setNumber (20, true);
		actorMapCurrentEnergy.setNumber (DataStore.userProfileData.energy, true);
		actorMapCoin.setNumber (DataStore.userProfileData.gold, true);
		
		// Persists the recomputed energy and, when energy is full, the reset fullTime.
		DataStore.userProfileData.SaveData ();
		
		setData ();
	}

	public virtual void setData ()
	{
		// The texture name is the cat id followed by "0". For example, id 3 loads "CAT/cat30".
		iconCatHead.image = (Texture)Resources.Load (RES_CAT_DIR + "cat" + DataStore.userCollectCatData.setCatId + "0");
		actorMapCurrentEnergy.setNumber (DataStore.userProfileData.energy, true);
		actorMapCoin.setNumber (DataStore.userProfileData.gold, true);
		actorMapCatNumber.setNumber (DataStore.userCollectCatData.userHouseCatDataList.Count, true);
	}

	public virtual void Update ()
	{
		if (bIsCounting) {
			// Rounding up means the display shows 0 only once the full interval has passed. For
			// example, countTime 150 with 149.2 s elapsed gives 1.
			int timeLeft = Mathf.CeilToInt (countTime - (Time.time - startTime));
			processTimerCounting (timeLeft);

			// Below 19, a point is added and the next countdown is recomputed from fullTime and
			// the clock. At 19, the point fills energy to 20, counting stops and the timer is
			// hidden.
			if (timeLeft <= 0) {
				bIsCounting = false;

				if (DataStore.userProfileData.energy < 19) {
					DataStore.userProfileData.energy = DataStore.userProfileData.energy + 1;
			
					DateTime TIME_ORIGIN = new DateTime (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
					double now = (DateTime.UtcNow - TIME_ORIGIN).TotalSeconds;
					countTime = (float)((DataStore.userProfileData.fullTime - now) % 300);
					startTime = Time.time;
					bIsCounting = true;
				} else if (DataStore.userProfileData.energy == 19) {
					DataStore.userProfileData.energy = DataStore.userProfileData.energy + 1;

					actorMapTimerMinute.setHide ();
					actorMapTimerSecond.setHide ();
					iconTimeSemi.alpha = 0;
				}

				// Saves and refreshes the display after each point gained.
				DataStore.userProfileData.SaveData ();

				setData ();
			}
		}

		if (OT.Clicked (btnSetup))
			if (cbFunc != null)
				cbFunc.Call (new object[] {
						1,
						null
				});
		// Both market buttons send code 2, and setup sends 1.
		if (OT.Clicked (btnMarketAddCoin) || OT.Clicked (btnMarketAddEnergy)) {
			if (cbFunc != null)
				cbFunc.Call (new object[] {
						2,
						null
				});
		}
	}

	void processTimerCounting (int timeLeft)
	{          
		// For example, 150 becomes 2 minutes 30 seconds. Minutes wrap at 60. A negative timeLeft
		// from overshooting a frame gives negative parts, because the C# remainder keeps the sign,
		// and that hides the timer.
		int seconds = timeLeft % 60;
		int minutes = (timeLeft / 60) % 60;

		if ((minutes < 0) || (seconds < 0)) {
			actorMapTimerMinute.setHide ();
			actorMapTimerSecond.setHide ();
			iconTimeSemi.alpha = 0;
		} else {
			actorMapTimerMinute.setNumber (minutes, true);
			actorMapTimerSecond.setNumber (seconds, false);
		}
	}

	public virtual void Main ()
	{
	}
}
