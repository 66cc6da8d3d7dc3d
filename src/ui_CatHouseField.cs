/*
 * Lays out the cat house scene by keeping three growable pools of scene objects, for cats,
 * decorations and collectable items, and filling them from DataStore on each refresh. init must
 * run first, since it creates the pools and binds the background sprite. setView, setItem and
 * setCat then clear their pool and give slot i the data entry at index i, creating a new pooled
 * object only when the list is longer than the pool. Pools never shrink, so leftover slots simply
 * stay cleared. Cat taps and the delayed block collection are reported upward through cbFunc, and
 * Update periodically restacks cat depths by vertical position.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class ui_CatHouseField : MonoBehaviour
{
	/// <summary>
	/// Each pooled object gets one of these names with its pool index appended, e.g.
	/// Item_CatObject0, Item_CatObject1.
	/// </summary>
	private string OBJECT_NAME_CAT_ITEM 		= "Item_CatObject";
	private string OBJECT_NAME_CAT_ICON 		= "ICON_CatInHouse";
	private string OBJECT_NAME_CAT_STATUS 		= "ICON_CatInHouseStatus";
	private string OBJECT_NAME_CAT_SHADOW		= "ICON_CatInHouseShadow";
	private string OBJECT_NAME_DECORATE_ITEM 	= "Item_DecorateObject";
	private string OBJECT_NAME_DECORATE_ICON 	= "ICON_DecorateInHouse";
	private string OBJECT_NAME_COLLECT_ITEM 	= "Item_CollectObject";
	private string OBJECT_NAME_COLLECT_ICON 	= "ICON_ItemInHouse";
	private string OBJECT_NAME_ANI_CLEAN 		= "ANI_CleanGarbage";
	private string RES_DECORATE_DIR 			= "Decorate/";
	/// <summary>
	/// Pool entry i always serves data entry i of the matching list; entries are pushed in index
	/// order by the create methods.
	/// </summary>
	private Array objectCatPool;
	private Array objectDecoratePool;
	private Array objectItemPool;

	public GameObject objectPrefab;
	public GameObject animationPrefab;
	/// <summary>
	/// Called with an object array of command and payload: 1 with the tapped cat's data, 2 with
	/// null after blocks are collected.
	/// </summary>
	public Boo.Lang.ICallable cbFunc;
	public GameObject uiHandler;
	private OTSprite background;
	
	private int status;
	private int sortCount;
	
	/// <summary>
	/// Must run before any other method here, because every pool method indexes these arrays.
	/// </summary>
	public void init()
	{
		objectCatPool 		= new Array();
		objectDecoratePool 	= new Array();
		objectItemPool 		= new Array();
		
		background = OT.ObjectByName("Background_CatHouseFieldDecorate") as OTSprite;
		setBackground(DataStore.userCollectCatData.setCatHouseBackground);	
	}
	
	public void setBackground(int backgroundId)
	{
		// An id of 0 falls back to a fixed default texture name; any other id is used directly as
		// the resource name under Decorate/.
		if(backgroundId == 0)
			background.image = Resources.Load(RES_DECORATE_DIR + "50301") as Texture;				
		else
			background.image = Resources.Load(RES_DECORATE_DIR + backgroundId.ToString()) as Texture;
			
	}
	
	private void resetViewItem()
	{
		for(int i=0; i<objectDecoratePool.length; i++)
		{
			GameObject tmpGameObj = objectDecoratePool[i] as GameObject;
			tmpGameObj.GetComponent<ui_CatHouseDecorateUnit>().clearData();
		}  
		
	}
	
	/// <summary>
	/// Clearing first matters: when the decorate list gets shorter, the extra pool slots would
	/// otherwise keep showing old items.
	/// </summary>
	public void setView()
	{
		resetViewItem();		
		
		GameObject tmpGameObj = null;
		Array decorateList = DataStore.getDecorateList_Current();
		
		for(int i=0; i<decorateList.length; i++)
		{
			UserItemUnit tmpUser = decorateList[i] as UserItemUnit;			
			if(i >= objectDecoratePool.length)
				createDecorateItem(i);
			
			tmpGameObj = objectDecoratePool[i] as GameObject;
			tmpGameObj.GetComponent<ui_CatHouseDecorateUnit>().setData(i, tmpUser);
		}
	}
	
	/// <summary>
	/// Called with index equal to the pool length, so the push at the end lands at exactly that
	/// index.
	/// </summary>
	private void createDecorateItem(int index)
	{
		GameObject decorateItem = new GameObject(OBJECT_NAME_DECORATE_ITEM + index);
		decorateItem.transform.parent = uiHandler.transform;
		
		GameObject dectorate = (GameObject)Instantiate(objectPrefab, Vector3.zero, Quaternion.identity);
		dectorate.transform.parent = decorateItem.transform;
		
		dectorate.GetComponent<OTSprite>().name 				= OBJECT_NAME_DECORATE_ICON + index;
		dectorate.GetComponent<OTSprite>().image 				= Resources.Load("Icon/50401") as Texture;
		// The icon size is halved in two steps, width then height; e.g. 100x80 becomes 50x40.
		Vector2 iconSize									= dectorate.GetComponent<OTSprite>().size;
		iconSize.x											= iconSize.x/2;
		dectorate.GetComponent<OTSprite>().size				= iconSize;
		iconSize											= dectorate.GetComponent<OTSprite>().size;
		iconSize.y											= iconSize.y/2;
		dectorate.GetComponent<OTSprite>().size				= iconSize;
		
		decorateItem.AddComponent<ui_CatHouseDecorateUnit>();
		
		objectDecoratePool.push(decorateItem);
	}
	
	/// <summary>
	/// Stops at the first slot whose current uid matches; if none match, nothing is hidden.
	/// </summary>
	public void setHideTarget(int itemUid)
	{
		GameObject decorateGameObj = null;
		for(int i=0; i<objectDecoratePool.length; i++)
		{
			decorateGameObj = objectDecoratePool[i] as GameObject;
			
			if(decorateGameObj.GetComponent<ui_CatHouseDecorateUnit>().getCurrentUid() == itemUid)
			{
				decorateGameObj.GetComponent<ui_CatHouseDecorateUnit>().setHide();
				break;
			}	
		}
	}
	
	
	/// <summary>
	/// Slots are filled in one running index: garbage first (type 1, index 0), then five block
	/// kinds (type 2, kind i). E.g. numGarbage 2 and numBlock {1,0,3,0,0} give slots 0-1 garbage,
	/// slot 2 kind 0 and slots 3-5 kind 2.
	/// </summary>
	public void setItem()
	{		
		GameObject tmpGameObj = null;
		int numCounter = DataStore.userCollectCatData.numGarbage;
		int iCount;
		
		// The pool is cleared first, so slots beyond the current total are hidden and typeless.
		resetCollectItem();
		
		for(iCount=0; iCount<numCounter; iCount++)
		{
			if(iCount >= objectItemPool.length)
				createCollectItem(iCount);
			
			tmpGameObj = objectItemPool[iCount] as GameObject;
			tmpGameObj.GetComponent<ui_CatHouseItemUnit>().setData(iCount, 1, 0);
		}
		
		// numCounter holds a running total, so each inner loop picks up iCount where the last one
		// ended and fills only this kind's share.
		for(int i=0; i<5; i++)
		{
			int tmpNum = System.Convert.ToInt32(DataStore.userCollectCatData.numBlock[i]);
			numCounter 	+= tmpNum;
			
			for(; iCount<numCounter; iCount++)
			{
				if(iCount >= objectItemPool.length)
					createCollectItem(iCount);
				
				tmpGameObj = objectItemPool[iCount] as GameObject;
				tmpGameObj.GetComponent<ui_CatHouseItemUnit>().setData(iCount, 2, i);
			}
		}		
	}	
	
	private void createCollectItem(int index)
	{
		GameObject collectItem = new GameObject(OBJECT_NAME_COLLECT_ITEM + index);
		collectItem.transform.parent = uiHandler.transform;
		
		GameObject item = (GameObject)Instantiate(objectPrefab, Vector3.zero, Quaternion.identity);
		item.transform.parent = collectItem.transform;
		
		item.GetComponent<OTSprite>().name 			= OBJECT_NAME_COLLECT_ICON + index;
		
		GameObject ani = (GameObject)Instantiate(animationPrefab, Vector3.zero, Quaternion.identity);
		ani.transform.parent = collectItem.transform;
		
		ani.GetComponent<OTAnimatingSprite>().name 			= OBJECT_NAME_ANI_CLEAN + index;
		// The cleaning animation starts invisible; only its alpha is set here.
		ani.GetComponent<OTAnimatingSprite>().alpha			= 0;
		
		// The item unit component is added after both children exist under collectItem.
		collectItem.AddComponent<ui_CatHouseItemUnit>();
		
		objectItemPool.push(collectItem);
	}
	
	private void resetCollectItem()
	{
		for(int i=0; i<objectItemPool.length; i++)
		{
			GameObject tmpGameObj = objectItemPool[i] as GameObject;
			tmpGameObj.GetComponent<ui_CatHouseItemUnit>().clearData();
		}
	}
	

	/// <summary>
	/// Each cat is first bound to its data, then given at most one forced or several random bubble
	/// calls, and finally its tap callback.
	/// </summary>
	public void setCat()
	{
		resetCat();
		
		// The current time is taken as seconds since the Unix epoch so it can be compared with
		// upgradeTime.
		System.DateTime a1970 = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
		double currTimestamp = (System.DateTime.UtcNow - a1970).TotalSeconds;	
		
		GameObject tmpGameObj = null;
		int numCounter = DataStore.userCollectCatData.userHouseCatDataList.Count;
		UserHouseCatDataUnit tmp;
		int tmpBubble;
		
		for(int i=0; i<numCounter; i++)
		{	
			tmp = DataStore.userCollectCatData.userHouseCatDataList[i] as UserHouseCatDataUnit;
			
			if(i >= objectCatPool.length)
				createCatItem(i);
			
			tmpGameObj = objectCatPool[i] as GameObject;
			tmpGameObj.GetComponent<ui_CatHouseCatUnit>().setData(i, tmp);
			
			// Once 7200 seconds (two hours) have passed since upgradeTime, the strong bubble is
			// set and the random checks are skipped.
			if(currTimestamp >= (tmp.upgradeTime + 60 * 60 * 2))
			{
				
				tmpGameObj.GetComponent<ui_CatHouseCatUnit>().setBubble(Constants.CAT_BUBBLE_STRONG);
			}
			else
			{
				if(DataStore.userCollectCatData.numFood == 0)
				{
					// Random.Range with ints gives 0 to 100, so a roll of 10 or less happens 11
					// times in 101, about 10.9%. Each of the three checks rolls on its own, so a
					// cat can get more than one setBubble call.
					tmpBubble = Random.Range(0, 101);
					if(tmpBubble <= 10)
						tmpGameObj.GetComponent<ui_CatHouseCatUnit>().setBubble(Constants.CAT_BUBBLE_HUNGRY);
				}				
				
				if(DataStore.userCollectCatData.numWater == 0)
				{
					tmpBubble = Random.Range(0, 101);
					if(tmpBubble <= 10)
						tmpGameObj.GetComponent<ui_CatHouseCatUnit>().setBubble(Constants.CAT_BUBBLE_THIRSTY);
				}				
				
				if(DataStore.userCollectCatData.numGarbage > 0)
				{
					tmpBubble = Random.Range(0, 101);
					if(tmpBubble <= 10)
						tmpGameObj.GetComponent<ui_CatHouseCatUnit>().setBubble(Constants.CAT_BUBBLE_ANGRY);
				}												
			}
				
			// The callback is set again on every refresh, for new and reused slots alike.
			tmpGameObj.GetComponent<ui_CatHouseCatUnit>().cbFunc = Callable.From(onCatResponse);
		}
	}
	
	private void createCatItem(int index)
	{
		GameObject catItem = new GameObject(OBJECT_NAME_CAT_ITEM + index);
		catItem.transform.parent = uiHandler.transform;
		
		GameObject cat = (GameObject)Instantiate(objectPrefab, Vector3.zero, Quaternion.identity);
		cat.transform.parent = catItem.transform;
		
		cat.GetComponent<OTSprite>().name 				= OBJECT_NAME_CAT_ICON + index;
		
		GameObject status = (GameObject)Instantiate(objectPrefab, Vector3.zero, Quaternion.identity);
		status.transform.parent = catItem.transform;
		
		status.GetComponent<OTSprite>().name 			= OBJECT_NAME_CAT_STATUS + index;
		
		GameObject shadow = (GameObject)Instantiate(objectPrefab, Vector3.zero, Quaternion.identity);
		shadow.transform.parent = catItem.transform;
		
		shadow.GetComponent<OTSprite>().name 			= OBJECT_NAME_CAT_SHADOW + index;
		
		catItem.AddComponent<ui_CatHouseCatUnit>();
		
		objectCatPool.push(catItem);
	}
	
	private void resetCat()
	{
		for(int i=0; i<objectCatPool.length; i++)
		{
			GameObject tmpGameObj = objectCatPool[i] as GameObject;
			tmpGameObj.GetComponent<ui_CatHouseCatUnit>().clearData();
		}
	}
	
	public void makeAllCatHeart()
	{
		for(int i=0; i<objectCatPool.length; i++)
		{
			GameObject tmpGameObj = objectCatPool[i] as GameObject;
			tmpGameObj.GetComponent<ui_CatHouseCatUnit>().setBubble(Constants.CAT_BUBBLE_HEART);
		}
	}	
	
	public void makeAllCatFood()
	{
		for(int i=0; i<objectCatPool.length; i++)
		{
			GameObject tmpGameObj = objectCatPool[i] as GameObject;
			tmpGameObj.GetComponent<ui_CatHouseCatUnit>().callFood();
		}
	}	
	
	public void makeAllCatWater()
	{
		for(int i=0; i<objectCatPool.length; i++)
		{
			GameObject tmpGameObj = objectCatPool[i] as GameObject;
			tmpGameObj.GetComponent<ui_CatHouseCatUnit>().callWater();
		}
	}		
	
	/// <summary>
	/// Only type 1 slots, the garbage set by setItem, are cleaned; cleared or block slots are
	/// skipped.
	/// </summary>
	public void cleanCatHouse()
	{
		GameObject tmpGameObj = null;
		for(int i=0; i<objectItemPool.length; i++)
		{
			tmpGameObj = objectItemPool[i] as GameObject;
			
			if(tmpGameObj.GetComponent<ui_CatHouseItemUnit>().type == 1)
				tmpGameObj.GetComponent<ui_CatHouseItemUnit>().cleanGarbage();			
		}
	}
	
	/// <summary>
	/// Only type 2 slots, the blocks, are collected. The parent is notified one second later, not
	/// right away.
	/// </summary>
	public void collectAllBlock()
	{
		GameObject tmpGameObj = null;
		for(int i=0; i<objectItemPool.length; i++)
		{
			tmpGameObj = objectItemPool[i] as GameObject;
			
			if(tmpGameObj.GetComponent<ui_CatHouseItemUnit>().type == 2)
				tmpGameObj.GetComponent<ui_CatHouseItemUnit>().collectBlock();
		}
		
		StartCoroutine(waitSecondThenUpdate());
	}
	
	/// <summary>
	/// The one second wait lets collectBlock start before command 2 is sent upward.
	/// </summary>
	private System.Collections.IEnumerator waitSecondThenUpdate()
	{
		yield return new WaitForSeconds(1);        
        
		if (cbFunc != null)
			cbFunc.Call(new object[]{2, null});
	}
	
	/// <summary>
	/// Decorations stay as they are; cats and collectables are cleared so only decorations are left
	/// shown.
	/// </summary>
	public void enterDecorateMode()
	{
		resetCollectItem();
		resetCat();
	}
	
	/// <summary>
	/// index is the pool slot, which equals the position in userHouseCatDataList because setCat
	/// binds them one to one. Other commands are ignored.
	/// </summary>
	private void onCatResponse(int cmd, int index)
	{
		switch(cmd)
		{
			case 1: // emotion
				if (cbFunc != null)
					cbFunc.Call(new object[]{1, DataStore.userCollectCatData.userHouseCatDataList[index]});
			break;
		}
	}
	
	
	public void Update()
	{
		// sortCount counts frames: it goes up from 0 to 51, and the next frame sorts and resets
		// it, so sorting happens once every 52 frames.
		if(sortCount > 50)
		{
			sortCount = 0;
			GameObject tmpGameObj01 = null;
			GameObject tmpGameObj02 = null;
			GameObject tmpTemp = null;
			int numCounter 	= objectCatPool.length;
			int iCount		= 0;
			int jCount		= 0;
			// A copy of the pool is sorted, so the pool's own order, tied to data indices, is
			// never changed.
			Array tmpList	= new Array();
			
			for(iCount=0; iCount<numCounter; iCount++)
			{
				tmpGameObj01 = objectCatPool[iCount] as GameObject;
				tmpList.push(tmpGameObj01);
			}
			
			// Bubble sort in descending Y order, so the cat highest on screen comes first.
			for(iCount=0; iCount<numCounter; iCount++)
			{
				for(jCount=0; jCount<(numCounter - iCount - 1); jCount++)
				{
					tmpGameObj01 = tmpList[jCount] as GameObject;
					tmpGameObj02 = tmpList[jCount+1] as GameObject;
					
					if(tmpGameObj01.GetComponent<ui_CatHouseCatUnit>().getCurrentPosY() < tmpGameObj02.GetComponent<ui_CatHouseCatUnit>().getCurrentPosY())
					{
						tmpTemp				= tmpList[jCount+1] as GameObject;
						tmpList[jCount+1] 	= tmpList[jCount];
						tmpList[jCount]		= tmpTemp;
					}
				}
			}
				
			for(iCount=0; iCount<numCounter; iCount++)
			{
				tmpGameObj01 = tmpList[iCount] as GameObject;
				// The first (highest) cat gets depth 40 and each lower one gets one less; e.g. Y
				// values 10, 30, 20 sort to 30, 20, 10 and get depths 40, 39, 38.
				tmpGameObj01.GetComponent<ui_CatHouseCatUnit>().setDepth(40-iCount);
			}
		}
		else
			sortCount++;
	}	
}
