/*
 * Drives the cat collection panel. init looks up the sprites and counters, moves the panel one
 * screen height below uiHandler and fills it through setData. setData builds or reuses one
 * ui_CollectionUnit for each entry in DataStore.collectCatListData. Update handles the close
 * button and lets the player drag the uiBackground strip sideways within the width of the
 * background. Units report back through CollectUnitCallable into onCollectUnitResponse: command 1
 * opens the cat info panel and stops dragging, and command 2 raises the owned-cat counter.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class ui_Collection : MonoBehaviour
{
	
	private String OBJECT_NAME_CAT_ICON="ICON_CollectionCat";
	private String OBJECT_NAME_CAT_NAME="TEXT_CollectionCatName";
	public GameObject uiCollectNumberCurrent;
	private uiItem_NumIcon2 actorCollectNumberCurrent;
	public GameObject uiCollectNumberTotal;
	private uiItem_NumIcon2 actorCollectNumberTotal;
	/// <summary>
	/// This is invoked with {0, 0} when the close button is clicked, and nothing is sent while it
	/// is null.
	/// </summary>
	public ICallable cbFunc;
	public GameObject uiHandler;
	public GameObject uiBackground;
	public GameObject uiCatInfo;
	public GameObject prefabSprite;
	public GameObject prefabText;

	/// <summary>
	/// Holds the unit GameObjects by list index. The pool only grows, and setData reuses any entry
	/// whose index already exists.
	/// </summary>
	public UnityScript.Lang.Array catUnitPool = new UnityScript.Lang.Array();
	
	private OTSprite background;
	private OTSprite btnCloseCollection;
	private OTSprite btnCloseCatInfo;

	private OTSprite btnSendCatAdvantage;


	private TextMesh textCatName;
	private TextMesh textCatDescription;
	private TextMesh textCatSkillDescription;
	
	/// <summary>
	/// These are the x positions of the info panel: shown is where it sits at init, and hidden is
	/// one screen width to the right of that.
	/// </summary>
	private float catInfoShow;
	private float catInfoHide;
    
	/// <summary>
	/// This is cleared when the info panel opens, which freezes dragging.
	/// </summary>
	private bool bCanDrag;
	private bool bIsMouseDown;
	
	private int currentBackgroundX;
	private int mouseStartX;
	private int mouseDragSensity = 10;
	
	private GameObject currentCatIcon;
	
	private int currentCatId;
	
	private int ownCatNumber;



	public virtual void  init ()
	{
		actorCollectNumberCurrent = (uiItem_NumIcon2) uiCollectNumberCurrent.GetComponent(typeof(uiItem_NumIcon2));
		actorCollectNumberCurrent.init("ICON_CollectNumberCurrent");
		actorCollectNumberTotal = (uiItem_NumIcon2) uiCollectNumberTotal.GetComponent(typeof(uiItem_NumIcon2));
		actorCollectNumberTotal.init("ICON_CollectNumberTotal");
		
		background = OT.ObjectByName("Background_Collection") as OTSprite;
		btnCloseCollection = OT.ObjectByName("BTN_CloseCollection") as OTSprite;
		btnCloseCatInfo = OT.ObjectByName("BTN_CloseCollectionCatInfo") as OTSprite;
		
		catInfoShow = uiCatInfo.transform.position.x;
		catInfoHide = uiCatInfo.transform.position.x+Constants.BASE_SCREEN_WIDTH;
		
		Vector3 panelPos = transform.position;
		// Drops the panel one screen height below uiHandler, and setData offsets each unit's y by
		// the same height.
		panelPos.y = uiHandler.transform.position.y-Constants.BASE_SCREEN_HEIGHT;
		transform.position = panelPos;
		uiCatInfo.SetActive(false);
		
		bCanDrag = true;
		setData();
	}
	
	public virtual void  setData ()
	{
		actorCollectNumberTotal.setNumber(DataStore.collectCatListData.length,true);
		// The owned count restarts at zero and rises only through command 2 responses from the
		// units.
		ownCatNumber = 0;
		actorCollectNumberCurrent.setNumber(ownCatNumber,false);
		CollectionCatListData currentData = null;
		int category = DataStore.collectCatListData.length;
		for(var i = 0;i < category;i++){
			currentData = DataStore.collectCatListData[i] as CollectionCatListData;
			// An index past the end of the pool gets a new unit. For example, with 3 pooled units
			// and 5 entries, indexes 3 and 4 are created and 0 to 2 are set up again. Pooled units
			// past the list's length are left as they were.
			if(i > catUnitPool.length-1){
				GameObject setItem = new GameObject();
				setItem.transform.parent = uiBackground.transform;
				setItem.name = ("CollectionCatItem"+i);
				setItem.AddComponent(typeof(ui_CollectionUnit));

				
				GameObject catIcon = ((GameObject)(GameObject)UnityEngine.Object.Instantiate(prefabSprite, Vector3.zero, Quaternion.identity));
				OTSprite setSpriteRenderer = (OTSprite) catIcon.GetComponent(typeof(OTSprite));
				// Setting Component.name renames the icon's GameObject, and onCollectUnitResponse
				// later finds it by this name through GameObject.Find.
				setSpriteRenderer.name = (OBJECT_NAME_CAT_ICON+i);
               	catIcon.transform.parent = setItem.transform;
				ui_CollectionUnit actorItem = (ui_CollectionUnit) setItem.GetComponent(typeof(ui_CollectionUnit));
				actorItem.initCollectionUnit(i, currentData.catId, currentData.catName,currentData.posX,(int)(currentData.posY-Constants.BASE_SCREEN_HEIGHT),new CollectUnitCallable(this));
				catUnitPool.push(setItem);
			}else{
				GameObject catPool = (GameObject)catUnitPool[i];
				ui_CollectionUnit actorItem = (ui_CollectionUnit) catPool.GetComponent(typeof(ui_CollectionUnit));
				actorItem.initCollectionUnit(i, currentData.catId, currentData.catName,currentData.posX,(int)(currentData.posY-Constants.BASE_SCREEN_HEIGHT),new CollectUnitCallable(this));
			}
		}
	}
	
    public virtual void  Update ()
    {
    	if(OT.Clicked(btnCloseCollection) && cbFunc != null){
    		cbFunc.Call(new object[]{0,0});
    	}
    	
    	// A click on the background starts a drag from the current mouse x, and leaving the
    	// background or releasing the button over it ends the drag.
    	if(OT.Clicked(background)){
    		bIsMouseDown = true;
    		mouseStartX = (int)Input.mousePosition.x;
    	}
    	if(bIsMouseDown && !OT.Over(background)){
    		bIsMouseDown = false;
    	}
    	if(Input.GetMouseButtonUp (0) && OT.Over(background)){
    		bIsMouseDown = false;
    	}
    	if(bIsMouseDown){
    		if(!bCanDrag) return;
	    	if(mouseStartX!=Input.mousePosition.x){
	    		Vector3 dragPos = uiBackground.transform.position;
	    		// Moves the strip by the mouse movement since the last frame, then takes the new
	    		// mouse x as the next reference.
	    		dragPos.x = uiBackground.transform.position.x-(mouseStartX-Input.mousePosition.x);
	    		uiBackground.transform.position = dragPos;
	    		mouseStartX = (int)Input.mousePosition.x;
	    	}
    		// While dragging, the strip is clamped so that x stays between -(background width -
    		// W/2) and -W/2, where W is BASE_SCREEN_WIDTH. For example, if W were 960 and the
    		// background 2000 wide, x would stay between -1520 and -480.
    		if(uiBackground.transform.position.x >= -(Constants.BASE_SCREEN_WIDTH/2)){
    			Vector3 maxPos = uiBackground.transform.position;
    			maxPos.x = -(Constants.BASE_SCREEN_WIDTH/2);
    			uiBackground.transform.position = maxPos;
    		}
    		if(uiBackground.transform.position.x <= -(background.size.x-Constants.BASE_SCREEN_WIDTH/2)){
    			Vector3 minPos = uiBackground.transform.position;
    			minPos.x = -(background.size.x-Constants.BASE_SCREEN_WIDTH/2);
    			uiBackground.transform.position = minPos;
    		}
    	}
    }
    
    
    
    
    
    /// <summary>
    /// Units send the command as cmd, index and catId, and any cmd other than 1 or 2 is ignored.
    /// </summary>
    private void  onCollectUnitResponse (int cmd, int index, int catId)
    {
    	if(cmd == 1){
    		uiCatInfo.SetActive(true);
    		bCanDrag = false;
    		currentCatId = catId;
    		currentCatIcon = (GameObject)catUnitPool[index];
    		// Slides the chosen unit over one second to an x set relative to the strip's current
    		// offset, and to the negated position y of its icon sprite.
    		iTween.MoveTo (currentCatIcon, iTween.Hash("x",((-Constants.BASE_SCREEN_WIDTH/2)-uiBackground.transform.position.x-150),"y",(-((OTSprite) GameObject.Find(OBJECT_NAME_CAT_ICON+index).GetComponent(typeof(OTSprite))).position.y),"time",1,"easetype","linear"));
    	
    		// The info panel is first snapped to its hidden x, so it always slides in from the
    		// right.
    		Vector3 infoPos = uiCatInfo.transform.position;
    		infoPos.x = catInfoHide;
    		uiCatInfo.transform.position = infoPos;
			iTween.MoveTo (uiCatInfo, iTween.Hash("x",catInfoShow,"time",1,"easetype","linear"));
    	}else if(cmd == 2){
			ownCatNumber++;
			actorCollectNumberCurrent.setNumber(ownCatNumber,true);
    	}
    }
    
    
    
    
    
    public virtual void Main ()
    {
    }
    
    private class CollectUnitCallable : ICallable
    {
    	private ui_Collection owner;
    	
    	public CollectUnitCallable (ui_Collection owner)
    	{
    		this.owner = owner;
    	}
    	
    	public object Call (object[] args)
    	{
    		// Convert.ToInt32 accepts any boxed numeric type, but fewer than three arguments
    		// throws an index exception.
    		owner.onCollectUnitResponse(Convert.ToInt32(args[0]), Convert.ToInt32(args[1]), Convert.ToInt32(args[2]));
    		return null;
    	}
    }
}
