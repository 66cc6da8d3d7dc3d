/*
 * Drives a cat detail panel: it shows one house cat's picture, name, weather icon, star rank and
 * feed counts, and lets the player rename, feed, sell or otherwise act on it. init must run first
 * to bind the widgets. setData then fills the panel for a cat and picks one of two layouts from
 * the thousands digit of catId. Update polls button clicks each frame and reports them through
 * cbFunc as a numeric code plus an argument. doFeedCatAction is a coroutine that stores the chosen
 * feed amounts, plays fly-block animations from a reusable pool, saves, and refreshes the feed
 * display.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class ui_CatHouseInfo : MonoBehaviour
{	
	/// <summary>
	/// Resource path prefixes; the cat picture path is RES_CAT_DIR + "cat" + catId + "0", and panel
	/// textures are loaded from RES_DIR.
	/// </summary>
	string RES_BLOCK_DIR = "Block/";
	string RES_CAT_DIR = "CAT/";
	string RES_DIR = "UI/CatHouseInfo/";
	
	/// <summary>
	/// ICON_CAT_WEATHER gets the cat's weather number appended. The two evolu names are file names
	/// under RES_DIR for the enabled and disabled btnEvoluCat images.
	/// </summary>
	string ICON_CAT_WEATHER = "UI/Common/iconCatWeather";
	string ICON_CAT_EVOLU_ON = "btnEvoluCat_on";
	string ICON_CAT_EVOLU_OFF = "btnEvoluCat_off";
	
	public GameObject prefabObject;
	/// <summary>
	/// Fly-block objects made by createFlyBlock, reused across feedings. It only grows, so it ends
	/// up as large as the biggest single feed amount.
	/// </summary>
	Array showObjectPool;
	
	/// <summary>
	/// Receives every panel event as an object[] of { code, argument }. Code 2 passes the cat data;
	/// all other codes pass 0.
	/// </summary>
	public ICallable cbFunc = null;
	public GameObject uiHandler  = null;
	public GameObject uiFeedBanner0  = null;
	uiItem_NumIcon2 actorFeedBanner0 = null;
	public GameObject uiFeedBanner1  = null;
	uiItem_NumIcon2 actorFeedBanner1 = null;
	public GameObject uiFeedBanner2  = null;
	uiItem_NumIcon2 actorFeedBanner2 = null;
	public GameObject uiFeedBanner3  = null;
	uiItem_NumIcon2 actorFeedBanner3 = null;
	public GameObject uiFeedBanner4  = null;
	uiItem_NumIcon2 actorFeedBanner4 = null;
	
	public GameObject uiFeedControl0  = null;
	uiItem_NumSetter feedControl0 = null;
	public GameObject uiFeedControl1  = null;
	uiItem_NumSetter feedControl1 = null;
	public GameObject uiFeedControl2  = null;
	uiItem_NumSetter feedControl2 = null;
	public GameObject uiFeedControl3  = null;
	uiItem_NumSetter feedControl3 = null;
	public GameObject uiFeedControl4  = null;
	uiItem_NumSetter feedControl4 = null;
	public GameObject uiRankStar  = null;
	uiItem_5StarRank rankStar = null;
	
	OTSprite btnClose = null;
	OTSprite btnCatNamed = null;
	OTSprite btnEvoluCat = null;
	OTSprite btnSellCat = null;
	OTSprite btnFeedCat = null;
	OTSprite btnSetAdvCat = null;
	OTSprite iconFeedList = null;
	OTSprite iconCatIcon = null;
	uiItem_CatMove actorCatIcon = null;
	OTSprite iconCatWeather = null;
	OTSprite iconCatName = null;
	TextMesh textCatName = null;
	TextMesh textCatDescription = null;
	TextMesh textCatSkill = null;
	OTSprite iconCatInfoDescription = null;
	OTSprite iconCatInfoHead = null;
	
	UserHouseCatDataUnit currentCatData = null;
	
	bool bIsAsking = false;
	
	bool bCanEvolu = false;
	
	TouchScreenKeyboard keyboard = null;
	string currentCatName = string.Empty;
	
	bool bIsTyping = false;
	bool bIsFeeding = false;
	
	public virtual void init()
	{
		actorFeedBanner0 = uiFeedBanner0.GetComponent(typeof(uiItem_NumIcon2)) as uiItem_NumIcon2;
		actorFeedBanner0.init("ICON_FeedBanner0");
		
		actorFeedBanner1 = uiFeedBanner1.GetComponent(typeof(uiItem_NumIcon2)) as uiItem_NumIcon2;
		actorFeedBanner1.init("ICON_FeedBanner1");
		
		actorFeedBanner2 = uiFeedBanner2.GetComponent(typeof(uiItem_NumIcon2)) as uiItem_NumIcon2;
		actorFeedBanner2.init("ICON_FeedBanner2");
		
		actorFeedBanner3 = uiFeedBanner3.GetComponent(typeof(uiItem_NumIcon2)) as uiItem_NumIcon2;
		actorFeedBanner3.init("ICON_FeedBanner3");
		
		actorFeedBanner4 = uiFeedBanner4.GetComponent(typeof(uiItem_NumIcon2)) as uiItem_NumIcon2;
		actorFeedBanner4.init("ICON_FeedBanner4");
		
		// Each feed setter is tied to a feed item id 0..4 through blockCode. The same index is
		// used for feedStatus itemId, the feed banners and the type passed to actionFlyBlockToCat.
		feedControl0 = uiFeedControl0.GetComponent(typeof(uiItem_NumSetter)) as uiItem_NumSetter;
		if (feedControl0 != null)
			feedControl0.init();
		feedControl0.blockCode = 0;
			
		feedControl1 = uiFeedControl1.GetComponent(typeof(uiItem_NumSetter)) as uiItem_NumSetter;
		if (feedControl1 != null)
			feedControl1.init();
		feedControl1.blockCode = 1;
			
		feedControl2 = uiFeedControl2.GetComponent(typeof(uiItem_NumSetter)) as uiItem_NumSetter;
		if (feedControl2 != null)
			feedControl2.init();
		feedControl2.blockCode = 2;
			
		feedControl3 = uiFeedControl3.GetComponent(typeof(uiItem_NumSetter)) as uiItem_NumSetter;
		if (feedControl3 != null)
			feedControl3.init();
		feedControl3.blockCode = 3;
		
		feedControl4 = uiFeedControl4.GetComponent(typeof(uiItem_NumSetter)) as uiItem_NumSetter;
		if (feedControl4 != null)
			feedControl4.init();
		feedControl4.blockCode = 4;
			
		rankStar = uiRankStar.GetComponent(typeof(uiItem_5StarRank)) as uiItem_5StarRank;
			
		btnClose = OT.ObjectByName("BTN_CloseCatHouseInfo") as OTSprite;
		btnCatNamed = OT.ObjectByName("BTN_NamedCat") as OTSprite;
		btnEvoluCat = OT.ObjectByName("BTN_EvoluCat") as OTSprite;
		btnSellCat = OT.ObjectByName("BTN_SellCat") as OTSprite;
		btnFeedCat = OT.ObjectByName("BTN_FeedCat") as OTSprite;
		btnSetAdvCat = OT.ObjectByName("BTN_SetAdvCat") as OTSprite;
		
		iconCatIcon = OT.ObjectByName("ICON_CatIcon") as OTSprite;
		// The animated cat actor is taken from the ICON_CatIcon child of uiHandler. setData loads
		// the texture through the OT sprite of the same name.
		actorCatIcon = (uiHandler.transform.Find("ICON_CatIcon").GetComponent(typeof(uiItem_CatMove)) as uiItem_CatMove);
		
		iconCatWeather = OT.ObjectByName("ICON_CatWeather") as OTSprite;
		iconCatName = OT.ObjectByName("ICON_CatName") as OTSprite;
		iconFeedList = OT.ObjectByName("ICON_FeedList") as OTSprite;
		
		textCatName = GameObject.Find("TEXT_CatName").GetComponent(typeof(TextMesh)) as TextMesh;
		textCatDescription = GameObject.Find("TEXT_CatDescription").GetComponent(typeof(TextMesh)) as TextMesh;
		textCatSkill = GameObject.Find("TEXT_CatSkill").GetComponent(typeof(TextMesh)) as TextMesh;
		
		iconCatInfoDescription = OT.ObjectByName("ICON_CatInfoDescription") as OTSprite;
		iconCatInfoHead = OT.ObjectByName("ICON_CatInfoHead") as OTSprite;
		
		showObjectPool = new Array();
		
		// Moves the panel one base screen width to the negative x side, so it starts out off the
		// visible area.
		float cx = -Constants.BASE_SCREEN_WIDTH;
		Vector3 cMyPos = this.uiHandler.transform.position;
		cMyPos.x = cx;
		this.uiHandler.transform.position = cMyPos;

	}
	
	/// <summary>
	/// Must follow init, since it uses every widget reference that init binds. The cat category is
	/// catId / 1000 % 10. For example, catId 3205 gives 3, which selects the first branch below.
	/// </summary>
	public virtual void setData(UserHouseCatDataUnit data)
	{		
		currentCatData = data;
		
		iconCatIcon.image = Resources.Load(RES_CAT_DIR + "cat" + currentCatData.catId + "0") as Texture;
		actorCatIcon.init(currentCatData.catId, iconCatIcon.position.x, iconCatIcon.position.y);
		actorCatIcon.setShow();
		
		currentCatName = currentCatData.catName;
		textCatName.text = currentCatName;
		
		// Weather 0 shrinks the icon to 0x0 to hide it. Any other value shows a 50x50 icon loaded
		// from ICON_CAT_WEATHER plus that number. Vector2 is a struct, so each size change is
		// copied out, edited and assigned back.
		if (DataStore.getCatDataByID(currentCatData.catId).weather != 0)
		{
			int kf = 50;
			Vector2 ke = iconCatWeather.size;
			ke.y = kf;
			iconCatWeather.size = ke;
			int kg = kf;
			Vector2 kh = iconCatWeather.size;
			kh.x = kg;
			iconCatWeather.size = kh;
			
			iconCatWeather.image = Resources.Load(ICON_CAT_WEATHER + DataStore.getCatDataByID(currentCatData.catId).weather) as Texture;
		} else {
			int ki = 0;
			Vector2 kd = iconCatWeather.size;
			kd.y = ki;
			iconCatWeather.size = kd;
			int kj = ki;
			Vector2 kk = iconCatWeather.size;
			kk.x = kj;
			iconCatWeather.size = kk;
		}
			
		// Integer division: catAdvCount 120 gives rank 2, and any count below 50 gives 0.
		rankStar.setRank(currentCatData.catAdvCount / 50);
		
		// Category 3 cats get no feeding UI. Feed controls, banners, btnEvoluCat and btnFeedCat
		// are hidden and their input is turned off. btnSetAdvCat and a description image named
		// "catDesc" + catId are shown instead.
		if (currentCatData.catId / 1000 % 10 == 3)
		{
			textCatDescription.text = "";
			textCatSkill.text = "";
			iconFeedList.alpha = 0;
			
			uiFeedControl0.SetActive(false);
			uiFeedControl1.SetActive(false);
			uiFeedControl2.SetActive(false);
			uiFeedControl3.SetActive(false);
			uiFeedControl4.SetActive(false);
			
			btnEvoluCat.alpha = 0;
			btnEvoluCat.registerInput = false;
			
			btnFeedCat.alpha = 0;
			btnFeedCat.registerInput = false;
			
			btnSetAdvCat.alpha = 1;
			btnSetAdvCat.registerInput = true;
			
			actorFeedBanner0.setHide();
			actorFeedBanner1.setHide();
			actorFeedBanner2.setHide();
			actorFeedBanner3.setHide();
			actorFeedBanner4.setHide();
			
			iconCatInfoDescription.image = Resources.Load(RES_DIR + "catDesc" + currentCatData.catId) as Texture;
			iconCatInfoDescription.alpha = 1;
			iconCatInfoHead.alpha = 1;
		} else {
			textCatDescription.text = "";
			textCatSkill.text = "";
			iconFeedList.alpha = 1;
			
			// Other categories clear each setter to 0 before setFeedStatus. This way a previous
			// cat's pending amounts are not carried over.
			uiFeedControl0.SetActive(true);
			feedControl0.setNumber = 0;
			uiFeedControl1.SetActive(true);
			feedControl1.setNumber = 0;
			uiFeedControl2.SetActive(true);
			feedControl2.setNumber = 0;
			uiFeedControl3.SetActive(true);
			feedControl3.setNumber = 0;
			uiFeedControl4.SetActive(true);
			feedControl4.setNumber = 0;
			
			btnEvoluCat.alpha = 1;
			btnEvoluCat.registerInput = true;
			
			btnFeedCat.alpha  = 1;
			btnFeedCat.registerInput  = true;
			
			btnSetAdvCat.alpha = 0;
			btnSetAdvCat.registerInput = false;
			
			setFeedStatus();
			
			iconCatInfoDescription.alpha = 0;
			iconCatInfoHead.alpha = 0;
			
		}
		
	}
	
	/// <summary>
	/// Rebuilds the banner numbers and setter limits from feedStatus, then recomputes bCanEvolu.
	/// Banners are first zeroed and limits reset to 99, so item ids missing from feedStatus show 0
	/// and allow up to 99.
	/// </summary>
	void setFeedStatus()
	{				
		actorFeedBanner0.setNumber(0, false);
		actorFeedBanner1.setNumber(0, false);
		actorFeedBanner2.setNumber(0, false);
		actorFeedBanner3.setNumber(0, false);
		actorFeedBanner4.setNumber(0, false);
		feedControl0.limit = feedControl1.limit = feedControl2.limit = feedControl3.limit = feedControl4.limit = 99;
		
		int count = currentCatData.feedStatus.Count;
		for (int i = 0; i < count; i++)
		{
			CatFeedData feedData = currentCatData.feedStatus[i] as CatFeedData;
			switch (feedData.itemId)
			{
				case 0:
					if (currentCatData.catId / 1000 % 10 == 3)
					{
						actorFeedBanner0.setHide();
					} else {
						actorFeedBanner0.setNumber(feedData.itemNum, false);
						// The setter limit is the room left below 99. For example, itemNum 40
						// allows at most 59 more of that item.
						feedControl0.limit = 99 - feedData.itemNum;
					}
					break;
				case 1:
					if (currentCatData.catId / 1000 % 10 == 3)
					{
						actorFeedBanner1.setHide();
					} else {
						actorFeedBanner1.setNumber(feedData.itemNum, false);
						feedControl1.limit = 99 - feedData.itemNum;
					}
					break;
				case 2:
					if (currentCatData.catId / 1000 % 10 == 3)
					{
						actorFeedBanner2.setHide();
					} else {
						actorFeedBanner2.setNumber(feedData.itemNum, false);
						feedControl2.limit = 99 - feedData.itemNum;
					}
					break;
				case 3:
					if (currentCatData.catId / 1000 % 10 == 3)
					{
						actorFeedBanner3.setHide();
					} else {
						actorFeedBanner3.setNumber(feedData.itemNum, false);
						feedControl3.limit = 99 - feedData.itemNum;
					}
					break;
				case 4:
					if (currentCatData.catId / 1000 % 10 == 3)
					{
						actorFeedBanner4.setHide();
					} else {
						actorFeedBanner4.setNumber(feedData.itemNum, false);
						feedControl4.limit = 99 - feedData.itemNum;
					}
					break;
			}
		}
		
		// Only categories 0, 1 and 2 have an evolu check. For any other category, bCanEvolu keeps
		// whatever value it had before.
		switch (currentCatData.catId / 1000 % 10)
		{
			case 0 :
				bCanEvolu = this.checkWhiteCatEvolu();
				break;
			case 1 :
				bCanEvolu = this.checkColorCatEvolu();
				break;
			case 2 :
				bCanEvolu = this.checkJuniorCatEvolu();
				break;
		}
		
		// The button image reflects bCanEvolu. Update also checks this flag before firing code 3.
		if (bCanEvolu)
		{
			btnEvoluCat.image = Resources.Load(RES_DIR + ICON_CAT_EVOLU_ON) as Texture;
		} else {
			btnEvoluCat.image = Resources.Load(RES_DIR + ICON_CAT_EVOLU_OFF) as Texture;
		}
		
	}
	
	/// <summary>
	/// Clears the flag set after the sell click, which re-enables the gated buttons in Update.
	/// </summary>
	public virtual void resetAsking()
	{
		bIsAsking = false;
	}
	
	/// <summary>
	/// Runs as a coroutine. It exits at once when every setter is 0, or while a previous run is
	/// still going, as guarded by bIsFeeding.
	/// </summary>
	public virtual IEnumerator doFeedCatAction()
	{					
		if (feedControl0.setNumber == 0 &&
			feedControl1.setNumber == 0 &&
			feedControl2.setNumber == 0 &&
			feedControl3.setNumber == 0 &&
			feedControl4.setNumber == 0)
			yield break;
		
		if (bIsFeeding)
			yield break;
			
		bIsFeeding = true;
		
		actorCatIcon.actionSwing();
		
		// For each item id with a nonzero amount, it records the feed, decreases the matching
		// colored block in the backpack, and starts the fly animation. It then waits (n+1)*0.2
		// seconds. For n = 3 that is 0.8 s: 0.6 s for the three launches spaced 0.2 s apart, plus
		// one more 0.2 s step before the next color.
		if (feedControl0.setNumber > 0)
		{
			DataStore.updateCatFeedStatus(currentCatData.catUid, 0, feedControl0.setNumber);
			DataStore.updateBackpackItemNumber_Decrease(Constants.ITEM_ID_BLOCK_RED, feedControl0.setNumber);
			StartCoroutine_Auto(actionFlyBlockToCat(0, feedControl0.setNumber));
			
			yield return new WaitForSeconds((feedControl0.setNumber+1) * 0.2f);
		}
		
		if (feedControl1.setNumber > 0)
		{
			DataStore.updateCatFeedStatus(currentCatData.catUid, 1, feedControl1.setNumber);
			DataStore.updateBackpackItemNumber_Decrease(Constants.ITEM_ID_BLOCK_GREEN, feedControl1.setNumber);
			StartCoroutine_Auto(actionFlyBlockToCat(1, feedControl1.setNumber));
			
			yield return new WaitForSeconds((feedControl1.setNumber+1) * 0.2f);
		}
		
		if (feedControl2.setNumber > 0)
		{
			DataStore.updateCatFeedStatus(currentCatData.catUid, 2, feedControl2.setNumber);
			DataStore.updateBackpackItemNumber_Decrease(Constants.ITEM_ID_BLOCK_ORANGE, feedControl2.setNumber);
			StartCoroutine_Auto(actionFlyBlockToCat(2, feedControl2.setNumber));
			
			yield return new WaitForSeconds((feedControl2.setNumber+1) * 0.2f);
		}
		
		if (feedControl3.setNumber > 0)
		{
			DataStore.updateCatFeedStatus(currentCatData.catUid, 3, feedControl3.setNumber);
			DataStore.updateBackpackItemNumber_Decrease(Constants.ITEM_ID_BLOCK_PURPLE, feedControl3.setNumber);
			StartCoroutine_Auto(actionFlyBlockToCat(3, feedControl3.setNumber));
			
			yield return new WaitForSeconds((feedControl3.setNumber+1) * 0.2f);
		}
		
		if (feedControl4.setNumber > 0)
		{
			DataStore.updateCatFeedStatus(currentCatData.catUid, 4, feedControl4.setNumber);
			DataStore.updateBackpackItemNumber_Decrease(Constants.ITEM_ID_BLOCK_YELLOW, feedControl4.setNumber);
			StartCoroutine_Auto(actionFlyBlockToCat(4, feedControl4.setNumber));
			
			yield return new WaitForSeconds((feedControl4.setNumber+1) * 0.2f);
		}
		
		// Both stores are saved only once, after all five items have been applied.
		DataStore.userCollectCatData.SaveData();
		DataStore.userBackpackData.SaveData();
		
		// Shows the happy face for one second, then returns to normal and stops the swing started
		// earlier.
		actorCatIcon.setCatFace(Constants.CAT_FACE_HAPPY);

		yield return new WaitForSeconds(1);
		
		actorCatIcon.setCatFace(Constants.CAT_FACE_NORMAL);
		
		actorCatIcon.actionStop();
		
		// bIsFeeding is cleared before the refresh. setFeedStatus then reads the updated
		// feedStatus, so the banners, limits and evolu state reflect the new counts before the
		// setters are reset and code 7 is sent.
		bIsFeeding = false;
		
		setFeedStatus();
			
		feedControl0.reset();
		feedControl1.reset();
		feedControl2.reset();
		feedControl3.reset();
		feedControl4.reset();
		
		if (cbFunc != null)
			cbFunc.Call(new object[] { 7, 0 });
	}
	
	/// <summary>
	/// Launches number blocks, 0.2 s apart, from the setter for type toward a point one third of
	/// the icon height above the cat icon's position. Pool entries are used from index 0 on each
	/// call, and createFlyBlock fills any missing slot first.
	/// </summary>
	IEnumerator actionFlyBlockToCat(int type, int number)
	{
		GameObject tempFlyObject = null;
		Vector2 tempStartPos = new Vector2(0.0f, 0.0f);
		Vector2 tempTargetPos = new Vector2(0.0f , 0.0f);
		
		int i = 0;
		while (i < number)
		{						
			if (i >= showObjectPool.length)
				createFlyBlock();
			
			tempFlyObject = showObjectPool[i] as GameObject;
			(tempFlyObject.GetComponent(typeof(uiItem_FlyBlock)) as uiItem_FlyBlock).init(type);
			
			tempTargetPos = new Vector2(iconCatIcon.position.x, iconCatIcon.position.y + iconCatIcon.size.y/3);
			
			switch(type)
			{
				case 0:
					tempStartPos = new Vector2(uiFeedControl0.transform.position.x, uiFeedControl0.transform.position.y);
					(tempFlyObject.GetComponent(typeof(uiItem_FlyBlock)) as uiItem_FlyBlock).actionFlyToPos_saDec(tempStartPos, tempTargetPos);
					break;
				case 1:
					tempStartPos = new Vector2(uiFeedControl1.transform.position.x, uiFeedControl1.transform.position.y);
					(tempFlyObject.GetComponent(typeof(uiItem_FlyBlock)) as uiItem_FlyBlock).actionFlyToPos_saDec(tempStartPos, tempTargetPos);
					break;
				case 2:
					tempStartPos = new Vector2(uiFeedControl2.transform.position.x, uiFeedControl2.transform.position.y);
					(tempFlyObject.GetComponent(typeof(uiItem_FlyBlock)) as uiItem_FlyBlock).actionFlyToPos_saDec(tempStartPos, tempTargetPos);
					break;
				case 3:
					tempStartPos = new Vector2(uiFeedControl3.transform.position.x, uiFeedControl3.transform.position.y);
					(tempFlyObject.GetComponent(typeof(uiItem_FlyBlock)) as uiItem_FlyBlock).actionFlyToPos_saDec(tempStartPos, tempTargetPos);
					break;
				case 4:
					tempStartPos = new Vector2(uiFeedControl4.transform.position.x, uiFeedControl4.transform.position.y);
					(tempFlyObject.GetComponent(typeof(uiItem_FlyBlock)) as uiItem_FlyBlock).actionFlyToPos_saDec(tempStartPos, tempTargetPos);
					break;
			}		
			
			yield return new WaitForSeconds(0.2f);
			
			++i;
		}
	}
			
	/// <summary>
	/// The new block is parented to uiHandler and drawn at sprite depth 8. It gets a
	/// uiItem_FlyBlock component and is appended to the pool, so the index the caller reads next
	/// exists.
	/// </summary>
	void createFlyBlock()
	{
		GameObject block = Instantiate(prefabObject, Vector3.zero, Quaternion.identity) as GameObject;
		block.transform.parent = uiHandler.transform;
		(block.GetComponent(typeof(OTSprite)) as OTSprite).depth = 8;
		block.AddComponent(typeof(uiItem_FlyBlock));
		
		showObjectPool.push(block);
	}
	
	/// <summary>
	/// Opens the on-screen keyboard prefilled with the current name and starts the typing mode
	/// handled in Update.
	/// </summary>
	public virtual void activeChangeNameActive()
	{
		keyboard = TouchScreenKeyboard.Open(currentCatName);
		bIsTyping = true;
	}
	
	/// <summary>
	/// Every button except the cat name icon is ignored while bIsAsking is set. The sell button
	/// sets bIsAsking after sending code 2, and only resetAsking clears it.
	/// </summary>
	public virtual void Update()
	{
		if (OT.Clicked(btnClose) && bIsAsking == false)
			if (cbFunc != null)
				cbFunc.Call(new object[] { 0, 0 });
		
		// btnCatNamed saves the name as currently edited into the store before sending code 6.
		if (OT.Clicked(btnCatNamed) && bIsAsking == false)
		{
			DataStore.updateCatName(currentCatData.catUid, currentCatName);	
			DataStore.userCollectCatData.SaveData();		
			if (cbFunc != null)
				cbFunc.Call(new object[] { 6, 0 });
		}
		
		// When evolu is not allowed, the early return skips the rest of Update for that frame.
		// That includes typing input and the name display refresh.
		if (OT.Clicked(btnEvoluCat) && bIsAsking == false)
		{
			if (bCanEvolu == false)
				return;
			if (cbFunc != null)
				cbFunc.Call(new object[] { 3, 0 });
		}
		
		if (OT.Clicked(btnSellCat) && bIsAsking == false && cbFunc != null)
		{
			cbFunc.Call(new object[] { 2, currentCatData });
			
			bIsAsking = true;
		}
		
		
		if (OT.Clicked(btnFeedCat) && bIsAsking == false)
			if (cbFunc != null)
				cbFunc.Call(new object[] { 1, 0 });
				
		// Stores this cat's id and uid in the collection data and saves it before sending code 4.
		if (OT.Clicked(btnSetAdvCat) && bIsAsking == false)
		{
			DataStore.userCollectCatData.setCatId = currentCatData.catId;
			DataStore.userCollectCatData.setCatUid = currentCatData.catUid;
			DataStore.userCollectCatData.SaveData();
			if (cbFunc != null)
				cbFunc.Call(new object[] { 4, 0 });
		}
		
		if (OT.Clicked(iconCatName))
		{
			if (cbFunc != null)
				cbFunc.Call(new object[] { 5, 0 });
		}
				
		// On desktop, characters from Input.inputString are applied each frame, and backspace
		// removes the last character when there is one. bIsTyping stays set on desktop. On other
		// devices the keyboard text is taken once, when the keyboard reports done, and typing then
		// ends.
		if (bIsTyping)
		{
			if (SystemInfo.deviceType == DeviceType.Desktop)
			{
				char c = default(char);
				IEnumerator enumerator = Input.inputString.GetEnumerator();
				while (enumerator.MoveNext())
				{
					c = System.Convert.ToChar(enumerator.Current);
					if (c == "\b"[0])
					{
						if (currentCatName.Length > 0)
							currentCatName = currentCatName.Substring(0, currentCatName.Length-1);
					} else {
						currentCatName = currentCatName + c;
					}
				}
			} else {
				if (keyboard.done)
				{
					currentCatName = keyboard.text;
					bIsTyping = false;
				}
			}
		}
		
		// The name is cut to its first 8 characters every frame, after any typing, so the stored
		// and displayed name never exceeds 8.
		if (currentCatName.Length > 8)
			currentCatName = currentCatName.Substring(0, 8);
			
		textCatName.text = currentCatName;
	}
	
	/// <summary>
	/// Returns true when any fed item count is 10 or more, whatever its item id.
	/// </summary>
	bool checkWhiteCatEvolu()
	{
		int count = currentCatData.feedStatus.Count;
		for (int i = 0; i < count; i++)
		{
			CatFeedData feedData = currentCatData.feedStatus[i] as CatFeedData;
			if (feedData.itemNum >= 10)
				return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// The hundreds digit of catId selects the required item id as that digit minus 1. For example,
	/// catId 1305 has digit 3, so item id 2 must be fed at least 20 times. A digit of 0 asks for
	/// item id -1, which never matches.
	/// </summary>
	bool checkColorCatEvolu()
	{
		var cc = currentCatData.catId / 100 % 10;
		
		int count = currentCatData.feedStatus.Count;
		for (int i = 0; i < count; i++)
		{
			CatFeedData feedData = currentCatData.feedStatus[i] as CatFeedData;
			if (feedData.itemNum >= 20 && feedData.itemId ==  cc-1)
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// The required item id is the hundreds digit minus 1. The required amount comes from feedList
	/// at that index, on the cat whose id is the first growList entry of this cat. For example,
	/// catId 2205 gives index 1, so item id 1 must reach that cat's feedList[1].
	/// </summary>
	bool checkJuniorCatEvolu()
	{
		var cc = currentCatData.catId / 100 % 10 - 1;
		CatDictData catDict = DataStore.getCatDataByID(System.Convert.ToInt32(DataStore.getCatDataByID(currentCatData.catId).growList[0]));
		int tempNeedNum = System.Convert.ToInt32(catDict.feedList[cc]);
		
		int count = currentCatData.feedStatus.Count;
		for (int i = 0; i < count; i++)
		{
			CatFeedData feedData = currentCatData.feedStatus[i] as CatFeedData;
			if (feedData.itemId ==  cc && feedData.itemNum >= tempNeedNum)
			{
				return true;
			}
		}
		
		return false;
	}
}
