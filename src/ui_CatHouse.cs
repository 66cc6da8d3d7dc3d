/*
 * Runs the cat-house screen. Start first ages the saved house state by the real time that has
 * passed: litter, collectable blocks, food and water. It then links sibling UI components to the
 * callback methods below and draws the house. Each panel reports presses through its callback, and
 * the handlers check the shared status/subStatus pair, the action director's busy flag and
 * bIsSystemMessage, so a press counts only in the screen state it belongs to. Actions that need
 * confirmation store a code in currentAskCmd and finish when the ask dialog calls back. Changes go
 * into DataStore and are persisted with SaveData.
 */
using UnityEngine;

[System.Serializable]
public class ui_CatHouse : MonoBehaviour
{
	/// <summary>
	/// Duration passed to every slide-in and slide-out animation started here.
	/// </summary>
	private float UI_SPEED = 0.5f;
	
	// 整體控制
	
	private int		status;
	/// <summary>
	/// status 0 is the plain house view, 1 the cat info panel, 2 the evolution panel, 3 the
	/// evolution result, and 4 decorate mode. subStatus 1 marks a pending sell question, a
	/// confirmed ask dialog, or an evolution result being built. Most handlers act only when
	/// subStatus is 0 and status matches the panel that sent the press.
	/// </summary>
	private int		subStatus;
	
	// 功能模組
	
	private UIActionDirector			uiActionDirector;
	private SoundMaster					soundMaster;
	
	// 基本UI
	
	private ui_Loading					uiLoading;
	private ui_SystemMessage			uiSystemMessage;
	private ui_AskMessage				uiAskMessage;	
	
	// 獨立UI
	
	private ui_CatHouseField			uiCatHouseField;
	private ui_CatHouseBanner			uiBanner;
	private ui_CatHouseControl			uiControl;
	private ui_CatHouseInfo				uiCatHouseInfo;
	private ui_CatHouseCatEvolu			uiCatEvolu;
	private ui_CatHouseCatEvoluResult	uiCatEvoluResult;
	private ui_CatHouseDecorateControl	uiDecorateControl;
	private ui_CatHouseDecorateBanner	uiDecorateBanner;
	private ui_Newbie					uiNewbie;
	private ui_Mask						uiMask;
	
	// 控制變數
	
	private int							currentLoadingCmd;
	/// <summary>
	/// currentLoadingCmd tells onLoadingResponse what to do: -1 loads the stage map, 0 switches the
	/// loader off once it has hidden. currentAskCmd tells onAskmessageResponse which question is
	/// open: 1 selling a cat, 2 leaving decorate mode without saving, 3 deleting a decoration.
	/// </summary>
	private int 						currentAskCmd;
	
	/// <summary>
	/// Copied from the tapped cat in onCatHouseFieldResponse, so that sell and evolution act on the
	/// cat whose info panel is open.
	/// </summary>
	private int							currentTargetCatUid;
	private UserHouseCatDataUnit		currentTargetCatData;
	private CatDictData					currentTargetCatStaticData;
	
	/// <summary>
	/// Price shown in the sell question, added to gold if the sale goes through.
	/// </summary>
	private int							currentSellPrice;
	/// <summary>
	/// Background picked in decorate mode. 0 means none was picked, and then the saved background
	/// is kept on save.
	/// </summary>
	private int							currentNewBackground;
	
	/// <summary>
	/// Sheet type and id remembered while the delete question is open, then passed to
	/// updateDecorateItem_Delete.
	/// </summary>
	private int							currentDeleteType;
	private int							currentDeleteId;
	
	/// <summary>
	/// True while a system message is showing. It blocks the gated handlers until the message
	/// callback clears it.
	/// </summary>
	private bool						bIsSystemMessage;
	
	/// <summary>
	/// False once the decoration has changed since the last save. Leaving decorate mode then asks
	/// first.
	/// </summary>
	private bool						bIsSave;
	
	// Setup
	
	private void processCatHouseStatus()
	{
		// System unix time
		double systemTime;
		// Current Unix time in seconds as a double. It is compared with the stored updateTime,
		// addFoodTime and addWaterTime, which use the same scale.
		System.DateTime systemDataTime = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
		systemTime = (System.DateTime.UtcNow - systemDataTime).TotalSeconds;
		// processe time
		double processTime = DataStore.userCollectCatData.updateTime;
		// data seconds
		int second = System.DateTime.Now.Second;
		// Local clock fields, used to snap the timestamp back to local hour boundaries.
		int minute = System.DateTime.Now.Minute;
		int hour = System.DateTime.Now.Hour;
		// blockmaker
		double nowtime;
		// Snaps the current UTC time back to the last local 4-hour boundary (00:00, 04:00, ...)
		// using local hour, minute and second.
		if(hour / 4 != 0)
			nowtime = systemTime - (3600 * (hour % 4)) - (minute * 60) - second;
		else
			nowtime = systemTime - (3600 * hour) - (minute * 60) - second;
		
		// Litter grows once per 4-hour boundary crossed since the last update. Nothing happens if
		// no boundary has been crossed since updateTime.
		if(nowtime > processTime)
		{
			// Partial periods are rounded up. For example, a gap of 20000 s gives 1 full period
			// plus a remainder, so slot becomes 2.
			int slot = (int)((nowtime - processTime) / 14400);
			if((nowtime - processTime) % 14400 != 0)
				slot += 1;
						
			// One litter unit per two cats, rounded up. With 5 cats cnt is 3, so the example above
			// adds 6 litter.
			int cnt = DataStore.userCollectCatData.userHouseCatDataList.Count / 2;
			if(DataStore.userCollectCatData.userHouseCatDataList.Count % 2 != 0)
				cnt += 1;
			
			// Litter is capped at 10, whatever the number of periods or cats.
			DataStore.userCollectCatData.numGarbage = DataStore.userCollectCatData.numGarbage + (slot * cnt);
			if(DataStore.userCollectCatData.numGarbage >= 10)
				DataStore.userCollectCatData.numGarbage = 10;
		}
		
		// One counter per block level, five in all. Below, each entry holds how many cats produce
		// blocks of that level.
		UnityScript.Lang.Array blockQ = new UnityScript.Lang.Array();
		for(int i=0;i<5;i++)
			blockQ.push(0);
		// The block boundary is the last local 2-hour boundary, found the same way; the result is
		// compared against the stored updateTime below.
		if(hour / 2 != 0)
			nowtime = systemTime - (3600 * (hour % 2)) - (minute * 60) - second;
		else
			nowtime = systemTime - (3600 * hour) - (minute * 60) - second;
		
		// Blocks use the same scheme with a 2-hour boundary. A gap of 7300 s gives slot 2.
		if(nowtime > processTime)
		{
			int slot = (int)((nowtime - processTime) / 7200);
			if((nowtime - processTime) % 7200 != 0)
				slot += 1;
						
			int cnt = DataStore.userCollectCatData.userHouseCatDataList.Count;
			int level;
			int index;
			int add;
			UserHouseCatDataUnit data;
			for(int i=0;i<cnt;i++)
			{
				data = DataStore.userCollectCatData.userHouseCatDataList[i] as UserHouseCatDataUnit;
				// Only cats whose thousands digit of catId is 3 produce blocks. The hundreds digit
				// picks the level: a catId with hundreds digit 2 adds to blockQ[1].
				if((data.catId / 1000) % 10 == 3)
				{
					level = ((data.catId / 100) % 10) - 1;
					add = (int)blockQ[level];
					add++;
					blockQ[level] = add;
				}
			}
			
			index = 0;
			int round = 1;
			int total;
			// Each pass over the five levels adds that level's producer count into numBlock. The
			// loop stops after slot passes, or once the total exceeds 30, checked before each
			// single level is added, so the total can end a little above 30. Example: with slot 2,
			// blockQ [1,0,2,0,0] and empty stock, the total goes to 3 and then 6 before round
			// reaches 3 and the loop breaks. If the stock already exceeds 30, nothing is added.
			while(countBlockTotalNum() <= 30)
			{
				total = (int)blockQ[index];
				add = (int)DataStore.userCollectCatData.numBlock[index];
				add += total;
				DataStore.userCollectCatData.numBlock[index] = add;
				
				index++;
				if(index > 4)
				{
					index = 0;
					round++;
					if(round > slot)
					{
						break;
					}
				}
			}
		}
		
		// Food drops by one per whole 6-hour period since it was last topped up or aged, and is
		// clamped at 0.
		int foodSlot = (int)((systemTime - DataStore.userCollectCatData.addFoodTime) / 21600);
		DataStore.userCollectCatData.numFood = DataStore.userCollectCatData.numFood - foodSlot;
		if(DataStore.userCollectCatData.numFood <= 0)
			DataStore.userCollectCatData.numFood = 0;
		// addFoodTime moves forward by whole periods only, so the leftover time counts toward the
		// next drop. With 50000 s elapsed, 2 units go and 6800 s carry over.
		DataStore.userCollectCatData.addFoodTime = DataStore.userCollectCatData.addFoodTime + (21600 * foodSlot);
		
		// Water ages exactly like food, on its own timestamp.
		int waterSlot = (int)((systemTime - DataStore.userCollectCatData.addWaterTime) / 21600);
		DataStore.userCollectCatData.numWater = DataStore.userCollectCatData.numWater - waterSlot;
		if(DataStore.userCollectCatData.numWater <= 0)
			DataStore.userCollectCatData.numWater = 0;
		DataStore.userCollectCatData.addWaterTime = DataStore.userCollectCatData.addWaterTime + (21600 * waterSlot);		
		
		// The garbage and block steps measure from updateTime, so setting it now keeps the next
		// visit from counting the same periods twice.
		DataStore.userCollectCatData.updateTime = systemTime;
		DataStore.userCollectCatData.SaveData();
	}
	
	/// <summary>
	/// Sum of the five block stock counters. It bounds the block-filling loop above.
	/// </summary>
	private int countBlockTotalNum()
	{
		int total = 0;
		int temp;
		for(int i=0;i<5;i++)
		{
			temp = (int)DataStore.userCollectCatData.numBlock[i];
			total += temp;
		}
		return total;
	}
	
	// Response
	
	private void onLoadingResponse(int cmd)
	{
		// cmd 1 arrives when the loader's show animation has run, and cmd 2 when its hide has
		// finished. currentLoadingCmd picks what to do in each case.
		switch(cmd)
		{
			// 做動
			case 1:
			{
				switch(currentLoadingCmd)
				{
					case -1:
					{
						// Reached only after actionShow with currentLoadingCmd -1, set by the
						// settings button, Escape, or the info panel's case 4.
						Application.LoadLevel(Constants.GAME_SCENE_STAGEMAP);
						break;
					}
				}
				break;
			}
			
			// 完成
			case 2:
			{
				switch(currentLoadingCmd)
				{
					case 0:
					{
						// Ends the initial fade-out that Start begins with currentLoadingCmd 0.
						uiLoading.enabled = false;
						break;
					}
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Closes the single-button system message and clears bIsSystemMessage, so the gated handlers
	/// accept presses again.
	/// </summary>
	private void onSystemMessageResponse(int cmd, int param)
	{
		switch(cmd)
		{
			case 0:
			{
				soundMaster.playSound( Constants.SOUND_CODE_CLICK );
				
				uiActionDirector.action_SlideOut(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
				uiSystemMessage.enabled = false;
				// A loader still on screen, for example from a Facebook share, is hidden along
				// with the message.
				if(uiLoading.bIsLoadingShow()) uiLoading.actionHide();
				
				bIsSystemMessage = false;
				
				// The info panel's pending question state is reset after any message closes.
				uiCatHouseInfo.resetAsking();
				break;
			}
		}
	}
	
	/// <summary>
	/// Handles the two buttons of the ask dialog. The pending action comes from currentAskCmd, set
	/// by whoever opened the dialog.
	/// </summary>
	private void onAskmessageResponse(int cmd, int param)
	{
		switch(cmd)
		{
			// 確認
			case 0:
			{
				soundMaster.playSound( Constants.SOUND_CODE_CLICK );
 				
				uiCatHouseInfo.resetAsking();
				
				uiActionDirector.action_SlideOut(4, uiAskMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
				uiAskMessage.enabled = false;
				// subStatus goes back to 0 here. This releases the gated handlers after a sell
				// question.
				subStatus = 0;
				
				switch(currentAskCmd)
				{
					// For the unsaved-decoration question, this button discards the pending
					// decoration jobs and returns to the house view. The house is redrawn from
					// stored data.
					case 2:
					{
						DataStore.updateDecorateJobList_Revert();
						
						status = 0;
						uiActionDirector.action_SlideIn(4, uiControl.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
						uiActionDirector.action_SlideIn(3, uiBanner.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
						uiActionDirector.action_SlideOut(4, uiDecorateControl.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
						uiActionDirector.action_SlideOut(3, uiDecorateBanner.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
						uiDecorateControl.enabled = false;
						uiDecorateBanner.enabled = false;
						uiCatHouseField.setCat();
						uiCatHouseField.setItem();
						uiCatHouseField.setView();
						break;
					}
				}
				break;
			}
			
			// 取消
			case 3:
			{
				// Command 3 carries out the pending action: selling, saving decorations, or
				// deleting an item.
				soundMaster.playSound( Constants.SOUND_CODE_CLICK );
				
				uiCatHouseInfo.resetAsking();
				
				uiActionDirector.action_SlideOut(4, uiAskMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
				uiAskMessage.enabled = false;
				
				switch(currentAskCmd)
				{
					// Selling: the info panel slides out, the cat is removed by uid, and
					// currentSellPrice is added to gold. Then the house and banner redraw.
					case 1:
					{
						status = 0;
						subStatus = 0;
						
						uiActionDirector.action_SlideOut(2, uiCatHouseInfo.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
						
						DataStore.deleteHouseCatDataByUid( currentTargetCatUid );
						DataStore.userProfileData.gold = DataStore.userProfileData.gold + currentSellPrice;
						DataStore.userProfileData.SaveData();
						
						uiCatHouseField.setCat();
						uiBanner.setData();
						break;
					}
					
					// Saves the decoration, including any picked background, and leaves decorate
					// mode with the same panel swap as in command 0.
					case 2:
					{
						// Set Background
						if(currentNewBackground != 0)
							DataStore.userCollectCatData.setCatHouseBackground = currentNewBackground;
						
						DataStore.updateDecorateJobList_Save();
						
						
						status = 0;
						uiActionDirector.action_SlideIn(4, uiControl.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
						uiActionDirector.action_SlideIn(3, uiBanner.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
						uiActionDirector.action_SlideOut(4, uiDecorateControl.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
						uiActionDirector.action_SlideOut(3, uiDecorateBanner.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
						uiDecorateControl.enabled = false;
						uiDecorateBanner.enabled = false;
						uiCatHouseField.setCat();
						uiCatHouseField.setItem();
						uiCatHouseField.setView();
						break;
					}
					
					// Deleting clears bIsSave, so leaving afterwards asks again. Only the list of
					// the sheet the item came from is rebuilt.
					case 3:
					{
						// Delete Decorate Item
						DataStore.updateDecorateItem_Delete(currentDeleteType, currentDeleteId);
						bIsSave = false;
						
						if(currentDeleteType == Constants.CAT_DECORATE_SHEET_BACKGROUND)
						{
							uiDecorateControl.setList(Constants.CAT_DECORATE_SHEET_BACKGROUND, DataStore.getDecorateList_Background());
						}
						else if(currentDeleteType == Constants.CAT_DECORATE_SHEET_BACKPACK)
						{
							uiDecorateControl.setList(Constants.CAT_DECORATE_SHEET_BACKPACK, DataStore.getDecorateList_Backpack());
						}
						else if(currentDeleteType == Constants.CAT_DECORATE_SHEET_CURRENT)
						{
							uiDecorateControl.setList(Constants.CAT_DECORATE_SHEET_CURRENT, DataStore.getDecorateList_Current());
						}
						
						uiCatHouseField.setView();
						
						// 刪除成功訊息
						uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
						// The success message sets bIsSystemMessage, which holds further decorate
						// input until it is dismissed.
						uiSystemMessage.enabled = true;
						uiSystemMessage.setText("刪除成功");
						bIsSystemMessage = true;
						break;
					}
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Taps on the house field. While the tutorial runs (newbieStep 0 or more) they are ignored,
	/// and no click sound plays.
	/// </summary>
	private void onCatHouseFieldResponse(int cmd, object param)
	{
		// Check newbie
		if(DataStore.userProfileData.newbieStep >= 0)
			return;
		
		soundMaster.playSound( Constants.SOUND_CODE_CLICK );
		
		switch(cmd)
		{
			// touch cat
			case 1:
			{
				// Opening a cat's info panel needs the idle house view. It moves status to 1,
				// which the info panel handler requires.
				if(!uiActionDirector.bIsAction && !bIsSystemMessage && status == 0 && subStatus == 0)
				{
					status = 1;
					
					uiActionDirector.action_SlideIn(1, uiCatHouseInfo.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
					uiCatHouseInfo.enabled = true;
					
					// param carries the tapped cat's data unit.
					currentTargetCatData = param as UserHouseCatDataUnit;
					
					// record current cat uid data for action
					currentTargetCatUid = currentTargetCatData.catUid;
					
					// setup data
					uiCatHouseInfo.setData( currentTargetCatData );
				}
				break;
			}
			
			// Command 2 only refreshes the banner counts.
			case 2:
			{
				uiBanner.setData();
				break;
			}
		}
	}
	
	private void onBannerResponse(int cmd, int param)
	{
	}
	
	/// <summary>
	/// Bottom control bar. During the tutorial, only the button matching the current step is
	/// accepted (settings at 10, food at 6, water at 8), and pressing it advances the step.
	/// </summary>
	private void onControlResponse(int cmd, int param)
	{
		soundMaster.playSound( Constants.SOUND_CODE_CLICK );
		
		switch(cmd)
		{
			// setting
			case 0:
			{
				if(DataStore.userProfileData.newbieStep >= 0 && DataStore.userProfileData.newbieStep != 10)
					return;
				
				// The step advances before the idle check, so it moves on even if the press is
				// then ignored.
				if(DataStore.userProfileData.newbieStep == 10)
					DataStore.userProfileData.newbieStep = DataStore.userProfileData.newbieStep + 1;
				
				if(!uiActionDirector.bIsAction && !bIsSystemMessage && status == 0 && subStatus == 0)
				{
					currentLoadingCmd = -1;
					uiLoading.enabled = true;
					uiLoading.actionShow();
				}
				break;
			}
			
			// add food
			case 1:
			{
				if(DataStore.userProfileData.newbieStep >= 0 && DataStore.userProfileData.newbieStep != 6)
					return;
				
				if(DataStore.userProfileData.newbieStep == 6)
				{
					DataStore.userProfileData.newbieStep = DataStore.userProfileData.newbieStep + 1;
					ui_Newbie.setData();
				}
				
				if(!uiActionDirector.bIsAction && !bIsSystemMessage && status == 0 && subStatus == 0)
				{
					Debug.Log("Add Cat Food : numFood = " + DataStore.userCollectCatData.numFood);
				
					// Checks run in order: no gold, then a full bowl (3 or more), then the
					// purchase. The purchase costs one gold for one food.
					if(DataStore.userProfileData.gold <= 0)
					{
						// 喵幣不足
						uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
						uiSystemMessage.enabled = true;
						uiSystemMessage.setText("快去賺些喵幣吧");
						bIsSystemMessage = true;
					}
					else if(DataStore.userCollectCatData.numFood >= 3)
					{
						// 開蓋會發酵
						uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
						uiSystemMessage.enabled = true;
						uiSystemMessage.setText("晚點再來補食物吧");
						bIsSystemMessage = true;
					}
					else
					{			
						double systemTime;
						System.DateTime systemDataTime = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
						systemTime = (System.DateTime.UtcNow - systemDataTime).TotalSeconds;
						
						DataStore.userCollectCatData.numFood = DataStore.userCollectCatData.numFood + 1;
						// Setting addFoodTime to now restarts the 6-hour decay used in
						// processCatHouseStatus.
						DataStore.userCollectCatData.addFoodTime = systemTime;
						DataStore.userCollectCatData.SaveData();
						DataStore.userProfileData.gold = DataStore.userProfileData.gold - 1;
						DataStore.userProfileData.SaveData();
						
						uiControl.setData();
						uiBanner.setData();
						
						uiCatHouseField.makeAllCatHeart();
					}
				}
				break;
			}
			
			// add cat drink
			case 2:
			{
				// Water mirrors the food button, with tutorial step 8.
				if(DataStore.userProfileData.newbieStep >= 0 && DataStore.userProfileData.newbieStep != 8)
					return;
				
				if(DataStore.userProfileData.newbieStep == 8)
				{
					DataStore.userProfileData.newbieStep = DataStore.userProfileData.newbieStep + 1;
					ui_Newbie.setData();
				}
				
				if(!uiActionDirector.bIsAction && !bIsSystemMessage && status == 0 && subStatus == 0)
				{
					Debug.Log("Add Cat Water : numWater = " + DataStore.userCollectCatData.numWater);
				
					if(DataStore.userProfileData.gold <= 0)
					{
						// 喵幣不足
						uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
						uiSystemMessage.enabled = true;
						uiSystemMessage.setText("快去賺些喵幣吧");
						bIsSystemMessage = true;
					}
					else if(DataStore.userCollectCatData.numWater >= 3)
					{
						// 開蓋會發酵
						uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
						uiSystemMessage.enabled = true;
						uiSystemMessage.setText("晚點再來補水吧");
						bIsSystemMessage = true;
					}
					else
					{
						double systemTime;
						System.DateTime systemDataTime = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
						systemTime = (System.DateTime.UtcNow - systemDataTime).TotalSeconds;
						
						DataStore.userCollectCatData.numWater = DataStore.userCollectCatData.numWater + 1;
						DataStore.userCollectCatData.addWaterTime = systemTime;
						DataStore.userCollectCatData.SaveData();
						DataStore.userProfileData.gold = DataStore.userProfileData.gold - 1;
						DataStore.userProfileData.SaveData();
						
						uiControl.setData();
						uiBanner.setData();
						
						uiCatHouseField.makeAllCatHeart();
					}
				}
				break;
			}
			
			// clean garbage
			case 3:
			{
				// Cleaning resets litter to 0 regardless of the previous amount. It is unavailable
				// until the tutorial is over.
				if(DataStore.userProfileData.newbieStep >= 0)
					return;
				
				if(!uiActionDirector.bIsAction && !bIsSystemMessage && status == 0 && subStatus == 0)
				{
					uiCatHouseField.cleanCatHouse();
					uiCatHouseField.makeAllCatHeart();
					
					DataStore.userCollectCatData.numGarbage = 0;
					DataStore.userCollectCatData.SaveData();
				}
				break;
			}
			
			// Collect Block
			case 4:
			{
				if(DataStore.userProfileData.newbieStep >= 0)
					return;
				
				if(!uiActionDirector.bIsAction && !bIsSystemMessage && status == 0 && subStatus == 0)
				{
					int numOfGet = 0;
					int numOfUser = 0;
					
					// Moves each level's block stock into the first five backpack entries, then
					// zeroes the stock. Both stores are saved afterwards.
					uiCatHouseField.collectAllBlock();
					
					for(int i=0;i<5;i++)
					{
						numOfGet = (int)DataStore.userCollectCatData.numBlock[i];
						numOfUser = DataStore.userBackpackData.userItemList[i].number;
						numOfUser += numOfGet;
						DataStore.userBackpackData.userItemList[i].number = numOfUser;
						DataStore.userCollectCatData.numBlock[i] = 0;
					}
					
					DataStore.userBackpackData.SaveData();
					DataStore.userCollectCatData.SaveData();
				}
				break;
			}
			
			// Decorate Mode
			case 5:
			{
				if(DataStore.userProfileData.newbieStep >= 0)
					return;
				
				if(!uiActionDirector.bIsAction && !bIsSystemMessage && status == 0 && subStatus == 0)
				{
					// Decorate mode swaps the control bar and banner for the decorate panels. It
					// starts a temporary decoration copy with initDecorateTempData and marks it
					// unsaved.
					status = 4;
					
					uiCatHouseField.enterDecorateMode();
					
					uiDecorateControl.enabled = true;
					uiDecorateBanner.enabled = true;
					
					uiActionDirector.action_SlideOut(4, uiControl.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
					uiActionDirector.action_SlideOut(3, uiBanner.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
					uiActionDirector.action_SlideIn(3, uiDecorateBanner.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
					
					uiDecorateControl.actionShow();
					
					DataStore.initDecorateTempData();
					
					bIsSave = false;
				}
				break;
			}
			
			// Save Screen
			case 6:
			{
				// The screenshot has no tutorial check, so it works at any step once the house is
				// idle.
				if(!uiActionDirector.bIsAction && !bIsSystemMessage && status == 0 && subStatus == 0)
				{
					StartCoroutine(ScreenshotManager.Save ("fruitCat", "FRUITCAT", false));
					uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
					uiSystemMessage.enabled = true;
					uiSystemMessage.setText("已儲存於相簿中");
					bIsSystemMessage = true;
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Buttons of the cat info panel. Each one requires status 1, the info panel open with nothing
	/// pending.
	/// </summary>
	private void onCatHouseInfoResponse(int cmd, object param)
	{
		soundMaster.playSound( Constants.SOUND_CODE_CLICK );
		
		switch(cmd)
		{
			// Close Info Panel
			case 0:
			{
				soundMaster.playSound( Constants.SOUND_CODE_CLICK );
				
				if(!uiActionDirector.bIsAction && !bIsSystemMessage && status == 1 && subStatus == 0)
				{
					status = 0;
					uiActionDirector.action_SlideOut(2, uiCatHouseInfo.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
					uiCatHouseInfo.enabled = false;
				}
				break;
			}
			
			// Add Food
			case 1:
			{
		     	// Feeding runs as a coroutine owned by the info panel.
		     	if(!uiActionDirector.bIsAction && !bIsSystemMessage && status == 1 && subStatus == 0)
					StartCoroutine(uiCatHouseInfo.doFeedCatAction());
				break;
			}
			
			// Net to sell cat
			case 2:
			{
				if(!uiActionDirector.bIsAction && !bIsSystemMessage && status == 1 && subStatus == 0)
				{
					UserHouseCatDataUnit catTemp = param as UserHouseCatDataUnit;
					// The cat whose uid equals setCatUid cannot be sold; a message shows instead.
					if(catTemp.catUid == DataStore.userCollectCatData.setCatUid)
					{
						uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
						uiSystemMessage.enabled = true;
						uiSystemMessage.setText("不可販賣探索中的貓");
						bIsSystemMessage = true;
					}
					else
					{
						// The price comes from the cat's dictionary entry. Setting subStatus to 1
						// blocks other info buttons until the ask dialog answers.
						CatDictData data = DataStore.getCatDataByID(catTemp.catId);
						currentSellPrice = data.price;
						 
						subStatus = 1;
						currentAskCmd = 1;
						uiAskMessage.setText("確定要以" + currentSellPrice + "喵幣\n販賣" + catTemp.catName + "?");
						
						uiAskMessage.enabled = true;
						uiActionDirector.action_SlideIn(4, uiAskMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
					}
				}
				break;
			}
			
			// Net to evolution
			case 3:
			{
				if(!uiActionDirector.bIsAction && !bIsSystemMessage && status == 1 && subStatus == 0)
				{
					double systemTime;
					System.DateTime systemDataTime = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
					systemTime = (System.DateTime.UtcNow - systemDataTime).TotalSeconds;
					// Evolution is refused while now is before upgradeTime. A message shows only
					// when the thousands digit of catId is 1 or 2; for other digits the press does
					// nothing.
					if(systemTime < currentTargetCatData.upgradeTime)
					{
						if( (currentTargetCatData.catId / 1000) % 10 == 1 )
						{
							uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
							uiSystemMessage.enabled = true;
							uiSystemMessage.setText("進化後兩小時內\n不可再進化");
							bIsSystemMessage = true;
						}
						else if( (currentTargetCatData.catId / 1000) % 10 == 2 )
						{
							uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
							uiSystemMessage.enabled = true;
							uiSystemMessage.setText("進化後六小時內\n不可再進化");
							bIsSystemMessage = true;
						}
					}
					else
					{
						// Opens the evolution panel behind a mask fading from 0 to 0.5. status
						// becomes 2.
						status = 2;
						uiCatEvolu.setData();
						
						uiActionDirector.action_SlideIn(4, uiCatEvolu.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
						uiCatEvolu.enabled = true;
						uiMask.enabled = true;
						uiMask.setFade(0.0f, 0.5f, 6);
					}
				}
				break;
			}
			
			// Net to Gotta Catch'em All
			case 4:
			{
				if(!uiActionDirector.bIsAction && !bIsSystemMessage && status == 1 && subStatus == 0)
				{
					// Sets a DataStore flag, then leaves through the loader to the stage map, as
					// with currentLoadingCmd -1.
					DataStore.bSwitchToAdvantageUI = true;
						
					currentLoadingCmd = -1;
					uiLoading.enabled = true;
					uiLoading.actionShow();
				}
				break;
			}
			
			// Name Change Button
			case 5:
			{
				if(!uiActionDirector.bIsAction && !bIsSystemMessage && status == 1 && subStatus == 0)
					uiCatHouseInfo.activeChangeNameActive();
				break;
			}
			
			// Change Name Comfirm
			case 6:
			{
				if(!uiActionDirector.bIsAction && !bIsSystemMessage && status == 1 && subStatus == 0)
				{
					uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
					uiSystemMessage.enabled = true;
					uiSystemMessage.setText("更名成功");
					bIsSystemMessage = true;
				}
				break;
			}
			
			// IntervalBar time is up!
			case 7:
			{
				// Refreshes the banner when the info panel reports its interval timer has run out.
				if(!uiActionDirector.bIsAction && !bIsSystemMessage && status == 1 && subStatus == 0)
					uiBanner.setData();
				break;
			}
		}
	}
	
	/// <summary>
	/// Evolution panel. Command 0 closes it back to the info panel; command 1 tries an evolution
	/// item.
	/// </summary>
	private void onCatHouseCatEvoluResponse(int cmd, int param)
	{
		soundMaster.playSound( Constants.SOUND_CODE_CLICK );
		switch(cmd)
		{
			case 0:
			{
				soundMaster.playSound( Constants.SOUND_CODE_CLICK );
				
				if(!uiActionDirector.bIsAction && !bIsSystemMessage && status == 2 && subStatus == 0)
				{
					status = 1;
					uiActionDirector.action_SlideOut(4, uiCatEvolu.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
					uiCatEvolu.enabled = false;
					uiMask.enabled = true;
					uiMask.setFade(0.5f, 0.0f, 6);
				}
				
				break;
			}
			
			case 1:
			{
				if(!uiActionDirector.bIsAction && !bIsSystemMessage && status == 2 && subStatus == 0)
				{
					status = 3;
					
					// Random.Range with integers excludes the upper bound, so rand is 0 to 100
					// inclusive.
					int rand = Random.Range(0, 101);	// 0-100
					Debug.Log("rand = " + rand);
					
					// param picks the item: 1 spends backpack entry 5 and succeeds when rand is
					// below 40; 2 spends entry 6 and succeeds below 60; 3 spends entry 7 and
					// always succeeds. The item is spent even when the roll fails.
					switch(param)
					{
						case 1:
						{
							DataStore.userBackpackData.userItemList[5].number = DataStore.userBackpackData.userItemList[5].number - 1;
							if(rand < 40)
							{
								// 100%
								uiCatEvoluResult.setResult(1);
							}
							else
							{
								// 0%
								status = 2;
								// On a failed roll status returns to 2 and the panel is refilled,
								// so another try is possible.
								uiCatEvoluResult.setResult(0);
								uiCatEvolu.setData();
							}
							break;
						}
						
						case 2:
						{
							DataStore.userBackpackData.userItemList[6].number = DataStore.userBackpackData.userItemList[6].number - 1;
							if(rand < 60)
							{
								// 100%
								uiCatEvoluResult.setResult(1);
							}
							else
							{
								// 0%
								status = 2;
								uiCatEvoluResult.setResult(0);
								uiCatEvolu.setData();
							}
							break;
						}
						
						case 3:
						{
							DataStore.userBackpackData.userItemList[7].number = DataStore.userBackpackData.userItemList[7].number - 1;
							uiCatEvoluResult.setResult(1);
							break;
						}
					}
					
					uiCatEvoluResult.enabled = true;
					
					// Saved for every param value, with the reduced item count.
					DataStore.userBackpackData.SaveData();
				}
				
				break;
			}
		}
	}
	
	/// <summary>
	/// Evolution result panel. Command 1 picks and applies the new form, 2 closes the result, 3
	/// shares it, 0 and 4 handle a failure.
	/// </summary>
	private void onCatHouseCatEvoluResultResponse(int cmd)
	{
		soundMaster.playSound( Constants.SOUND_CODE_CLICK );
		
		UnityScript.Lang.Array temp;
		int factor;
		CatDictData targetCatStaticData;
		CatFeedData viewCatFeedData;
		bool bIsCanEvolu;
		int catEvoluGrowList;
		bool b;
		int targetNum;
		int totleNum;
		int targetCatDataId;
		int regenCatId;
		
		switch(cmd)
		{
			case 0:
			{
				status = 2;
				
				uiCatEvolu.setData();
													
				break;
			}
			case 1:
			{
								
				// subStatus 1 with status 3 is the state that commands 2 and 3 require.
				subStatus = 1;
				
				uiActionDirector.action_SlideOut(4, uiCatEvolu.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
				
				// Evolu check & setup new cat data
				
				temp = new UnityScript.Lang.Array();
					
				targetCatStaticData = null;
				viewCatFeedData = null;
				
				bIsCanEvolu = true;
			
				// feedStatus lists what the current cat has eaten as itemId/itemNum pairs.
				catEvoluGrowList = currentTargetCatData.feedStatus.Count;
			
				totleNum = 0;
				targetCatDataId = 0;
				regenCatId = 0;
				
				currentTargetCatStaticData = DataStore.getCatDataByID( currentTargetCatData.catId );
				// Each growList entry is a possible next form. A form qualifies when every
				// positive entry of its feedList is met.
				factor = currentTargetCatStaticData.growList.length;
				
				for(int i=0;i<factor;i++)
				{
					targetCatDataId = (int)currentTargetCatStaticData.growList[i];	
					
					targetCatStaticData = DataStore.getCatDataByID( targetCatDataId );	// users' cat
					totleNum = targetCatStaticData.feedList.length;
					bIsCanEvolu = true;
					
					// feedList is indexed by item id, and each value is the amount needed. For
					// feedList [0,3,2], the cat needs at least 3 of item 1 and 2 of item 2. A zero
					// or negative entry is skipped.
					for(int j=0;j<totleNum;j++)
					{
						b = false;
						targetNum = (int)targetCatStaticData.feedList[j];
											
						if(targetNum <= 0)
						{
							continue;
						}
						
						// A needed item with no feedStatus entry, or any matching entry with fewer
						// than needed, disqualifies the form.
						for(int k=0;k<catEvoluGrowList;k++)
						{
							viewCatFeedData = currentTargetCatData.feedStatus[k] as CatFeedData;
							
							// feed ?
							if(viewCatFeedData.itemId == j)
							{
								b = true;
								
								// feed item enough ?
								if(viewCatFeedData.itemNum < targetNum)
								{
									bIsCanEvolu = false;
									break;
								}
							}
						}
						
						if(!b)
							bIsCanEvolu = false;
						
						if(!bIsCanEvolu)
							break;
					}
					
					if( bIsCanEvolu )
					{
						temp.push(targetCatDataId);
					}
				}
				
				// enough check
				
				if(temp.length <= 0)
				{
					Debug.Log("WTF !? No Can can evolu!?");
				}
				else
				{
					// One qualifying form is chosen uniformly at random. If none qualifies,
					// regenCatId stays 0, the cat is not changed, and setResultData receives 0.
					int evoluTargetCount = Random.Range (0, (int)temp.length);
					regenCatId = (int)temp[evoluTargetCount];
					
					for(int i=0;i<temp.length;i++)
						Debug.Log("growList[" + i + "] = " + temp[i]);
					
					Debug.Log("Evolu to catId : " + regenCatId);
					
					// The stored cat is replaced by uid. The returned unit becomes the current
					// target, so the info panel shows the new form.
					currentTargetCatData = DataStore.updateCatFullData( currentTargetCatUid, regenCatId );
				}
				
				// result
				
				uiActionDirector.action_SlideIn(4, uiCatEvoluResult.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
				uiCatEvoluResult.setResultData( regenCatId );
				
				break;
			}
			case 2:
			{
				// Closes the result, redraws the field and info panel with the evolved cat, and
				// fades the mask out.
				if(!uiActionDirector.bIsAction && !bIsSystemMessage && status == 3 && subStatus == 1)
				{
					status = 1;
					subStatus = 0;
				
					uiActionDirector.action_SlideOut(4, uiCatEvoluResult.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
					uiCatEvoluResult.enabled = false;
					
					uiCatHouseField.setCat();
					uiCatHouseInfo.setData( currentTargetCatData );
					
					uiMask.enabled = true;
					uiMask.setFade(0.5f, 0.0f, 6);
				}
				break;
			}
			case 3:
			{
				if(!uiActionDirector.bIsAction && !bIsSystemMessage && status == 3 && subStatus == 1)
		     		if(DataStore.userProfileData.fbId == string.Empty || DataStore.userProfileData.fbId == null)
					{
						uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
						uiSystemMessage.enabled = true;
						uiSystemMessage.setText("此功能需與Facebook連結");
						bIsSystemMessage = true;
					}
					else
					{
						// Sharing needs a linked fbId. The loader stays up until
						// onFacebookResponse reports the outcome.
						FacebookManager.cbFunc = onFacebookResponse;
						FacebookManager.fbFeed_GetCat(DataStore.getCatDataByID(currentTargetCatData.catId).name);
						uiLoading.enabled = true;
						uiLoading.actionShow();
					}
				break;
			}
			// Shows the failure text. This command does not change status.
			case 4:
			{
				uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
				uiSystemMessage.enabled = true;
				uiSystemMessage.setText("進化失敗");
				bIsSystemMessage = true;
				break;
			}
		}
	}	
	
	
	// ==================================================
	// Decorate
	// ==================================================
	
	private void onCatHouseDecorateControlResponse(int cmd, int type, int param, Vector2 pos)
	{
		// Buttons and drag results from the decorate panel. type is the sheet constant, param an
		// id, and pos the drop position for put-on, move and take-off.
		soundMaster.playSound( Constants.SOUND_CODE_CLICK );
		
		switch(cmd)
		{
			// Cat Home
			case 0:
			{
				// Leaving decorate mode returns straight away only when nothing has changed since
				// the last save; otherwise the warning dialog with ask command 2 appears first.
				if(!uiActionDirector.bIsAction && !bIsSystemMessage && status == 4 && subStatus == 0)
					if(bIsSave)
					{
						status = 0;
						
						uiActionDirector.action_SlideIn(4, uiControl.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
						uiActionDirector.action_SlideIn(3, uiBanner.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
						uiActionDirector.action_SlideOut(4, uiDecorateControl.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
						uiActionDirector.action_SlideOut(3, uiDecorateBanner.uiHandler, string.Empty, UI_SPEED, "easeOutCubic");
						uiDecorateControl.enabled = false;
						uiDecorateBanner.enabled = false;
						uiCatHouseField.setCat();
						uiCatHouseField.setItem();
						uiCatHouseField.setView();
					}
					else
					{
						currentAskCmd = 2;
						uiAskMessage.setText("注意:\n如欲保留此佈置設定\n請點選儲存後退出");
						uiAskMessage.enabled = true;
						uiActionDirector.action_SlideIn(4, uiAskMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
					}
				break;
			}
			
			// Background
			case 1:
			{
				// Opening the background sheet only rebuilds its list and needs no gating.
				uiDecorateControl.setList(Constants.CAT_DECORATE_SHEET_BACKGROUND, DataStore.getDecorateList_Background());
				break;
			}
				
			// Decorate
			case 2:
			{
				break;
			}
			
			case 3:
			{
				// Previews a background on the field without recording it as the new choice.
				uiCatHouseField.setBackground(param);
				break;
			}
			
			// Put on
			case 4:
			{
				// The DataStore calls return false when a placement is refused. The view and list
				// are then left as they are.
				if(!uiActionDirector.bIsAction && !bIsSystemMessage && status == 4 && subStatus == 0)
				{	
					// Any change after a save makes leaving warn again.
					bIsSave = false;
					if(type == Constants.CAT_DECORATE_SHEET_BACKGROUND)
					{
						currentNewBackground = param;
						uiCatHouseField.setBackground(currentNewBackground);
						uiDecorateControl.setList(Constants.CAT_DECORATE_SHEET_BACKGROUND, DataStore.getDecorateList_Background());
					}
					else if(type == Constants.CAT_DECORATE_SHEET_BACKPACK)
					{
						// Items from the backpack sheet are placed by item id at pos; items on the
						// current sheet are moved by uid.
						if(DataStore.updateDecorateItem_PutOn(param, pos))
						{
							Debug.Log("[Riley] putOn : " + param);
							uiCatHouseField.setView();
							uiDecorateControl.setList(Constants.CAT_DECORATE_SHEET_BACKPACK, DataStore.getDecorateList_Backpack());						
						}
					}
					else if(type == Constants.CAT_DECORATE_SHEET_CURRENT)
					{
						if(DataStore.updateDecorateItem_Move(param, pos))
						{
							Debug.Log("[Riley] Move : uid " + param);
							uiCatHouseField.setView();
							uiDecorateControl.setList(Constants.CAT_DECORATE_SHEET_CURRENT, DataStore.getDecorateList_Current());
						}
					}
				}
				break;
			}
			
			// Take off
			case 5:
			{
				if(!uiActionDirector.bIsAction && !bIsSystemMessage && status == 4 && subStatus == 0)
				{
					bIsSave = false;
					// Taking off a background reverts the field to the saved one, but
					// currentNewBackground keeps its last value.
					if(type == Constants.CAT_DECORATE_SHEET_BACKGROUND)
					{
						uiCatHouseField.setBackground( DataStore.userCollectCatData.setCatHouseBackground );
						uiDecorateControl.setList(Constants.CAT_DECORATE_SHEET_BACKGROUND, DataStore.getDecorateList_Background());
					}
					else if(type == Constants.CAT_DECORATE_SHEET_BACKPACK)
					{
					}
					else if(type == Constants.CAT_DECORATE_SHEET_CURRENT)
					{
						if(DataStore.updateDecorateItem_TakeOff(param, pos))
						{
							Debug.Log("[Riley] TakeOff : uid " + param);
							uiCatHouseField.setView();
							uiDecorateControl.setList(Constants.CAT_DECORATE_SHEET_CURRENT, DataStore.getDecorateList_Current());
						}
					}
				}
				break;
			}
			
			// Delete
			case 6:
			{
				if(!uiActionDirector.bIsAction && !bIsSystemMessage && status == 4 && subStatus == 0)
				{
					// The pair is kept for the ask dialog's command 3, which performs the delete.
					currentDeleteType = type;
					currentDeleteId = param;
					
					currentAskCmd = 3;
					uiAskMessage.setText("注意:\n刪除物件後需再重新購買才可使用");
					uiAskMessage.enabled = true;
					uiActionDirector.action_SlideIn(4, uiAskMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
				}
				break;
			}
			
			// Update Current
			case 7:
			{
				// Redraws the field and passes param to setHideTarget.
				if(!uiActionDirector.bIsAction && !bIsSystemMessage && status == 4 && subStatus == 0)
				{
					uiCatHouseField.setView();
					uiCatHouseField.setHideTarget( param );
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Every press of the decorate banner saves, whatever cmd is: any picked background is stored,
	/// the job list is saved, and bIsSave is set so leaving no longer asks.
	/// </summary>
	private void onCatHouseDecorateBannerResponse(int cmd)
	{
		soundMaster.playSound( Constants.SOUND_CODE_CLICK );
		
		// Save
		// Set Background
		if(currentNewBackground != 0)
			DataStore.userCollectCatData.setCatHouseBackground = currentNewBackground;
		
		DataStore.updateDecorateJobList_Save();
		bIsSave = true;
	}
	
	/// <summary>
	/// Each tutorial tap advances newbieStep by one while the tutorial runs, then refreshes the
	/// tutorial overlay.
	/// </summary>
	private void onNewbieResponse(int cmd)
	{
		soundMaster.playSound( Constants.SOUND_CODE_CLICK );
		
		if(DataStore.userProfileData.newbieStep >= 0)
		{
			DataStore.userProfileData.newbieStep = DataStore.userProfileData.newbieStep + 1;
			ui_Newbie.setData();
		}
	}
	
	/// <summary>
	/// Called back by the mask component; it switches the mask off.
	/// </summary>
	private void onMaskResponse()
	{
		uiMask.enabled = false;
	}
	
    /// <summary>
    /// cmd 1 reports a successful share; any other value shows a generic error. Both paths hide the
    /// loader started in the result panel's command 3.
    /// </summary>
    void onFacebookResponse(int cmd, string param)
    {
    	if(cmd == 1)
    	{
    		uiSystemMessage.enabled = true;
			uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
			uiSystemMessage.setText("分享成功");
			bIsSystemMessage = true;
    		uiLoading.enabled = true;
			uiLoading.actionHide();
    	}
    	else
    	{
    		uiSystemMessage.enabled = true;
			uiActionDirector.action_SlideIn(4, uiSystemMessage.uiHandler, string.Empty, UI_SPEED, "easeInOutBack");
			uiSystemMessage.setText("異常錯誤");
			bIsSystemMessage = true;
    		uiLoading.enabled = true;
			uiLoading.actionHide();
    	}
    }
	
	
	// MonoBehaviour
	
	public void Start()
	{
		// The litter, blocks, food and water are brought up to date before the house is drawn.
		processCatHouseStatus();
		
		// Every component is looked up on this same GameObject, so they must all be attached to
		// it.
		uiActionDirector	= gameObject.GetComponent<UIActionDirector>();
		soundMaster			= gameObject.GetComponent<SoundMaster>();
		uiLoading			= gameObject.GetComponent<ui_Loading>();
		uiSystemMessage		= gameObject.GetComponent<ui_SystemMessage>();
		uiAskMessage		= gameObject.GetComponent<ui_AskMessage>();
		uiCatHouseField		= gameObject.GetComponent<ui_CatHouseField>();
		uiBanner			= gameObject.GetComponent<ui_CatHouseBanner>();
		uiControl			= gameObject.GetComponent<ui_CatHouseControl>();
		uiCatHouseInfo		= gameObject.GetComponent<ui_CatHouseInfo>();
		uiCatEvolu			= gameObject.GetComponent<ui_CatHouseCatEvolu>();
		uiCatEvoluResult	= gameObject.GetComponent<ui_CatHouseCatEvoluResult>();
		uiDecorateControl	= gameObject.GetComponent<ui_CatHouseDecorateControl>();
		uiDecorateBanner	= gameObject.GetComponent<ui_CatHouseDecorateBanner>();
		uiNewbie			= gameObject.GetComponent<ui_Newbie>();
		uiMask				= gameObject.GetComponent<ui_Mask>();
		
		// Each panel is initialised before its callback is assigned, then the house is drawn from
		// DataStore.
		uiLoading.init();			uiLoading.cbFunc			= Callable.From(onLoadingResponse);
		uiSystemMessage.init();		uiSystemMessage.cbFunc		= Callable.From(onSystemMessageResponse);
		uiAskMessage.init();		uiAskMessage.cbFunc			= Callable.From(onAskmessageResponse);
		uiCatHouseField.init();		uiCatHouseField.cbFunc		= Callable.From(onCatHouseFieldResponse);
		uiBanner.init();			uiBanner.cbFunc				= Callable.From(onBannerResponse);
		uiControl.init();			uiControl.cbFunc			= Callable.From(onControlResponse);
		uiCatHouseInfo.init();		uiCatHouseInfo.cbFunc		= Callable.From(onCatHouseInfoResponse);
		uiCatEvolu.init();			uiCatEvolu.cbFunc			= Callable.From(onCatHouseCatEvoluResponse);
		uiCatEvoluResult.init();	uiCatEvoluResult.cbFunc		= Callable.From(onCatHouseCatEvoluResultResponse);
		uiDecorateControl.init();	uiDecorateControl.cbFunc	= Callable.From(onCatHouseDecorateControlResponse);
		uiDecorateBanner.init();	uiDecorateBanner.cbFunc		= Callable.From(onCatHouseDecorateBannerResponse);
		uiNewbie.init();			uiNewbie.cbFunc				= Callable.From(onNewbieResponse);
		uiMask.init();				uiMask.cbFunc				= Callable.From(onMaskResponse);
		
		uiCatHouseField.setCat();
		uiCatHouseField.setItem();
		uiCatHouseField.setView();
		uiBanner.setData();
		uiControl.setData();
		
		// Only the house field, banner, controls and loader stay enabled, so the screen opens in
		// the idle view.
		uiCatHouseInfo.enabled = uiCatEvolu.enabled = uiCatEvoluResult.enabled = uiDecorateControl.enabled = false;
		uiDecorateBanner.enabled = uiMask.enabled = uiSystemMessage.enabled = uiAskMessage.enabled = uiNewbie.enabled = false;
		
		// The loader starts fully shown and hides at once. currentLoadingCmd 0 makes its
		// completion callback disable it.
		uiLoading.setInitShow(true);
		currentLoadingCmd = 0;
		uiLoading.enabled = true;
		uiLoading.actionHide();
		
		status = 0;
		subStatus = 0;
		// Nothing is pending on entry, so leaving decorate mode without changes needs no question.
		bIsSave = true;
		
		// newbieStep 0 or more means the tutorial is running, so its overlay is enabled and
		// filled.
		if (DataStore.userProfileData.newbieStep >= 0)
		{
			uiNewbie.enabled = true;
			ui_Newbie.setData();
		}
	}
	
	// MonoBehaviour
	
	// Update is called once per frame
	public void Update()
	{
		// android return button support debug
		if( Input.GetKeyDown(KeyCode.Escape) == true )
		{
			// Escape behaves like the settings button, including the tutorial step 10 check and
			// advance, and leaves for the stage map when the house is idle.
			if(DataStore.userProfileData.newbieStep >= 0 && DataStore.userProfileData.newbieStep != 10)
				return;
			
			if(DataStore.userProfileData.newbieStep == 10)
				DataStore.userProfileData.newbieStep = DataStore.userProfileData.newbieStep + 1;
			
			if(!uiActionDirector.bIsAction && !bIsSystemMessage && status == 0 && subStatus == 0)
			{
				currentLoadingCmd = -1;
				uiLoading.enabled = true;
				uiLoading.actionShow();
			}
		}
	}
}
