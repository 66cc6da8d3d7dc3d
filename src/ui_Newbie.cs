/*
 * Drives a step-by-step tutorial overlay built from Orthello sprites: a mask, a background, a
 * message picture, a tip picture and an arrow. init looks the sprites up by name and stores them
 * in static fields, so it must run once before the static setData, resetData or guildStep use
 * them. setData reads DataStore.userProfileData.newbieStep, hides everything, then shows and
 * places the pieces that step uses, loading pictures from Resources and tweening the arrow with
 * iTween. Update passes clicks on the background to cbFunc, which decides what happens next.
 */
using UnityEngine;

[System.Serializable]
public class ui_Newbie : MonoBehaviour 
{		
	/// <summary>
	/// Called with the single argument 0 whenever the background is clicked; while it is null,
	/// background clicks do nothing beyond the reset at step 26.
	/// </summary>
	public Boo.Lang.ICallable cbFunc;
	
	public GameObject uiHandler;
		
	/// <summary>
	/// These sprite references are static, so every ui_Newbie instance and all the static methods
	/// share the one set found by the latest init call.
	/// </summary>
	[System.NonSerialized]
	static OTSprite background;
	
	[System.NonSerialized]
	static OTSprite mask;
	
	[System.NonSerialized]
	static OTSprite iconMessage;
	
	[System.NonSerialized]
	static OTSprite iconTip;
	
	[System.NonSerialized]
	static OTSprite iconArrow;
	
	/// <summary>
	/// Resource path prefixes; the step number or a variant suffix is appended, so step 3 loads
	/// "UI/Newbie/newbieMessage3".
	/// </summary>
	[System.NonSerialized] static string RES_MSG_DIR = "UI/Newbie/newbieMessage";	
	[System.NonSerialized] static string RES_TIP_DIR = "UI/Newbie/iconNewbieTip";	
	[System.NonSerialized] static string RES_ARROW = "UI/Newbie/iconNewbieArrow";	
	
	/// <summary>
	/// This parent object is moved and tweened to place the arrow, while the arrow sprite's alpha
	/// and image are set separately through iconArrow.
	/// </summary>
	[System.NonSerialized]
	public static GameObject objArrow;
	
	
	
	/// <summary>
	/// Every named object must exist in the scene; if one is missing, its field stays null and the
	/// alpha assignments below throw.
	/// </summary>
	public virtual void init()
	{
		background = OT.ObjectByName("Background_Newbie") as OTSprite;
		mask = OT.ObjectByName("Background_NewbieMask") as OTSprite;
		iconMessage = OT.ObjectByName("ICON_NewbieMessage") as OTSprite;
		iconTip = OT.ObjectByName("ICON_NewbieTip") as OTSprite;
		iconArrow = OT.ObjectByName("ICON_NewbieArrow") as OTSprite;
		objArrow = GameObject.Find("UI_NewbieArrow") as GameObject;
		
		// Starts fully transparent, so no tutorial piece shows until setData runs.
		mask.alpha = 0;
		background.alpha = 0;
		iconMessage.alpha = 0;
		iconTip.alpha = 0;			
		iconArrow.alpha = 0;
		
	}
	
	
	/// <summary>
	/// Hides all five sprites and moves the arrow object to x 0, y 0 while keeping its z, so each
	/// step starts from a blank overlay and a known arrow origin; images are hidden, not cleared.
	/// </summary>
	static private void resetData(){
		
		mask.alpha = 0;
		background.alpha = 0;
		iconMessage.alpha = 0;
		iconTip.alpha = 0;
		iconArrow.alpha = 0;
		
		Vector3 posA = objArrow.transform.position;
		posA.y = 0;
		objArrow.transform.position = posA;
		// Rereads the position after writing y, so the x write keeps the new y.
		posA = ( Vector3 )objArrow.transform.position;
		posA.x = 0;
		objArrow.transform.position = posA;
	}
    //------------------------------------------------------------------------
	public static void setData(){
		
		// Clearing first means each case only turns on what it uses; anything a case leaves alone
		// stays hidden.
		resetData();
		
		// Steps 0 through 26 have cases; any other value matches none, leaving mask, background
		// and message visible with whatever picture the message last held.
		int step = DataStore.userProfileData.newbieStep;
		
		// Default layout for most steps: mask, background and message shown, with background input
		// on so Update can see clicks on it.
		mask.alpha = 1;
		background.alpha = 1;
		iconMessage.alpha = 1;
		background.registerInput = true;
		
		Vector2 tipSize;
		Vector2 tipPos;
		Vector3 arrowPos;
		
		// The cases follow three patterns. Message only (for example 0, 3, 5). Message with tip
		// and arrow (1, 2, 9). Arrow only, with the overlay hidden and input off (4, 6, 8, 14, 16,
		// 18, 21, 24), which points at something beneath the overlay.
		switch( step ){
			
		case 0 :
			iconMessage.image =  (Texture)Resources.Load( RES_MSG_DIR + step.ToString() );			    
			break;
			
		case 1 :
			iconMessage.image =  (Texture)Resources.Load( RES_MSG_DIR + step.ToString() );			 
			iconArrow.alpha = 1;
			iconArrow.image =  (Texture)Resources.Load( RES_ARROW + "8" );			   
			// Tweens the arrow object from the origin set by resetData to x 100, y 260 over one
			// second; the tip below is placed nearby at x 102, y 322.
			iTween.MoveTo( objArrow, iTween.Hash( "x", 100, "y", 260, "time", 1, "easetype", "easeOutCubic") );		
			iconTip.alpha = 1;
			iconTip.image =  (Texture)Resources.Load( RES_TIP_DIR + step.ToString() );			    
			// Size and position are set one axis at a time by copying the struct, changing one
			// field and writing it back, because a struct property returns a copy; step 1 ends
			// with a 157.5 by 46.5 tip at (102, 322).
			tipSize = iconTip.size;
			tipSize.x = 157.5f;
			iconTip.size = tipSize;
			tipSize = iconTip.size;
			tipSize.y = 46.5f;
			iconTip.size = tipSize;
			tipPos = iconTip.position;
			tipPos.x = 102;
			iconTip.position = tipPos;
			tipPos = iconTip.position;
			tipPos.y = 322;
			iconTip.position = tipPos;
			break;
			
		case 2 :
			iconMessage.image =  (Texture)Resources.Load( RES_MSG_DIR + step.ToString() );	
			iconArrow.alpha = 1;
			iconArrow.image =  (Texture)Resources.Load( RES_ARROW + "8" );			    
			iTween.MoveTo( objArrow, iTween.Hash( "x", 0, "y", 305, "time", 1, "easetype", "easeOutCubic") );		
			iconTip.alpha = 1;
			iconTip.image =  (Texture)Resources.Load( RES_TIP_DIR + step.ToString() );						
			tipSize = iconTip.size;
			tipSize.x = 156;
			iconTip.size = tipSize;
			tipSize = iconTip.size;
			tipSize.y = 39.5f;
			iconTip.size = tipSize;
			tipPos = iconTip.position;
			tipPos.x = 6;
			iconTip.position = tipPos;
			tipPos = iconTip.position;
			tipPos.y = 363;
			iconTip.position = tipPos;
			break;	
			
		case 3 :
			iconMessage.image =  (Texture)Resources.Load( RES_MSG_DIR + step.ToString() );	
			break;
		
		case 4 :
			// Undoes the default layout set above, since this step only points with the arrow.
			mask.alpha = 0;
			background.alpha = 0;
			iconMessage.alpha = 0;
			background.registerInput = false;
			iconArrow.alpha = 1;
			iconArrow.image =  (Texture)Resources.Load( RES_ARROW + "3" );			    
			// Unlike the other arrow-only steps, the arrow is first placed at x -155, y 310, so
			// the tween runs from there to x -38, y 145 rather than from the origin.
			arrowPos = objArrow.transform.position;
			arrowPos.x = -155;
			objArrow.transform.position = arrowPos;
			arrowPos = objArrow.transform.position;
			arrowPos.y = 310;
			objArrow.transform.position = arrowPos;
			iTween.MoveTo( objArrow, iTween.Hash( "x", -38, "y", 145, "time", 1, "easetype", "easeOutCubic") );	
			
			break;
			
		case 5 :
			iconMessage.image =  (Texture)Resources.Load( RES_MSG_DIR + step.ToString() );	
			break;
			
		case 6 :
			mask.alpha = 0;
			background.alpha = 0;
			iconMessage.alpha = 0;
			background.registerInput = false;
			iconArrow.alpha = 1;
			iconArrow.image =  (Texture)Resources.Load( RES_ARROW + "3" );			    
			iTween.MoveTo( objArrow, iTween.Hash( "x", 133, "y", -200, "time", 1, "easetype", "easeOutCubic") );	
			
			break;
			
		case 7 :
			iconMessage.image =  (Texture)Resources.Load( RES_MSG_DIR + step.ToString() );	
			break;
			
		case 8 :
			mask.alpha = 0;
			background.alpha = 0;
			iconMessage.alpha = 0;
			background.registerInput = false;
			iconArrow.alpha = 1;
			iconArrow.image =  (Texture)Resources.Load( RES_ARROW + "1" );			    
			iTween.MoveTo( objArrow, iTween.Hash( "x", -133, "y", -200, "time", 1, "easetype", "easeOutCubic") );	
			
			break;
			
		case 9 :
			iconMessage.image =  (Texture)Resources.Load( RES_MSG_DIR + step.ToString() );	
			iconArrow.alpha = 1;
			iconArrow.image =  (Texture)Resources.Load( RES_ARROW + "8" );			    
			iTween.MoveTo( objArrow, iTween.Hash( "x", 81, "y", 290, "time", 1, "easetype", "easeOutCubic") );		
			iconTip.alpha = 1;
			iconTip.image =  (Texture)Resources.Load( RES_TIP_DIR + step.ToString() );						
			tipSize = iconTip.size;
			tipSize.x = 284.5f;
			iconTip.size = tipSize;
			tipSize = iconTip.size;
			tipSize.y = 53.5f;
			iconTip.size = tipSize;
			tipPos = iconTip.position;
			tipPos.x = 80;
			iconTip.position = tipPos;
			tipPos = iconTip.position;
			tipPos.y = 371;
			iconTip.position = tipPos;
			break;	
			
		// Hides only the mask and turns input off, so the background and message stay visible
		// beside the arrow but background clicks are not taken.
		case 10 :
			mask.alpha = 0;
			background.registerInput = false;
			iconMessage.image =  (Texture)Resources.Load( RES_MSG_DIR + step.ToString() );
			iconArrow.alpha = 1;
			iconArrow.image =  (Texture)Resources.Load( RES_ARROW + "3" );			    
			iTween.MoveTo( objArrow, iTween.Hash( "x", 120, "y", -288, "time", 1, "easetype", "easeOutCubic") );	
			break;
			
		case 11 :
			iconMessage.image =  (Texture)Resources.Load( RES_MSG_DIR + step.ToString() );	
			break;
			
		case 12 :
			iconMessage.image =  (Texture)Resources.Load( RES_MSG_DIR + step.ToString() );	
			break;
			
		case 13 :
			iconMessage.image =  (Texture)Resources.Load( RES_MSG_DIR + step.ToString() );	
			break;
		case 14 :
			mask.alpha = 0;
			background.alpha = 0;
			iconMessage.alpha = 0;
			background.registerInput = false;
			iconArrow.alpha = 1;
			iconArrow.image =  (Texture)Resources.Load( RES_ARROW + "3" );			    
			iTween.MoveTo( objArrow, iTween.Hash( "x", 93, "y", 22, "time", 1, "easetype", "easeOutCubic") );	
			
			break;
			
		case 15 :
			iconMessage.image =  (Texture)Resources.Load( RES_MSG_DIR + step.ToString() );	
			break;
			
		case 16 :
			mask.alpha = 0;
			background.alpha = 0;
			iconMessage.alpha = 0;
			background.registerInput = false;
			iconArrow.alpha = 1;
			iconArrow.image =  (Texture)Resources.Load( RES_ARROW + "3" );			    
			iTween.MoveTo( objArrow, iTween.Hash( "x", -40, "y", -56, "time", 1, "easetype", "easeOutCubic") );	
			
			break;
			
		case 17 :
			iconMessage.image =  (Texture)Resources.Load( RES_MSG_DIR + step.ToString() );	
			break;
			
		case 18 :
			mask.alpha = 0;
			background.alpha = 0;
			iconMessage.alpha = 0;
			background.registerInput = false;
			iconArrow.alpha = 1;
			iconArrow.image =  (Texture)Resources.Load( RES_ARROW + "3" );			    
			iTween.MoveTo( objArrow, iTween.Hash( "x", -40, "y", -56, "time", 1, "easetype", "easeOutCubic") );	
			
			break;
			
		case 19 :
			iconMessage.image =  (Texture)Resources.Load( RES_MSG_DIR + step.ToString() );	
			break;
			
		case 20 :
			iconMessage.image =  (Texture)Resources.Load( RES_MSG_DIR + step.ToString() );	
			break;
		
		case 21 :
			mask.alpha = 0;
			background.alpha = 0;
			iconMessage.alpha = 0;
			background.registerInput = false;
			iconArrow.alpha = 1;
			iconArrow.image =  (Texture)Resources.Load( RES_ARROW + "3" );			    
			iTween.MoveTo( objArrow, iTween.Hash( "x", 31, "y", -54, "time", 1, "easetype", "easeOutCubic") );	
			
			break;
			
		case 22 :
			iconMessage.image =  (Texture)Resources.Load( RES_MSG_DIR + step.ToString() );	
			break;
			
		case 23 :
			iconMessage.image =  (Texture)Resources.Load( RES_MSG_DIR + step.ToString() );	
			break;
			
		case 24 :
			mask.alpha = 0;
			background.alpha = 0;
			iconMessage.alpha = 0;
			background.registerInput = false;
			iconArrow.alpha = 1;
			iconArrow.image =  (Texture)Resources.Load( RES_ARROW + "3" );			    
			iTween.MoveTo( objArrow, iTween.Hash( "x", 31, "y", -119, "time", 1, "easetype", "easeOutCubic") );	
			
			break;
			
		case 25 :
			iconMessage.image =  (Texture)Resources.Load( RES_MSG_DIR + step.ToString() );	
			break;
		
		case 26 :
			iconMessage.image =  (Texture)Resources.Load( RES_MSG_DIR + step.ToString() );	
			break;
		}	
		

	}
	
	/// <summary>
	/// When called, replays a second arrow motion for steps 21 and 24; any other step does nothing.
	/// For step 21, the arrow snaps to x 31, y -54, where setData's step 21 tween ends, then slides
	/// to x 31, y -119.
	/// </summary>
	public static void guildStep(){
		
		if( DataStore.userProfileData.newbieStep == 21 ){
			
			float valx = 31;
			Vector3 posArrow = objArrow.transform.position;
			posArrow.x = valx;
			objArrow.transform.position = posArrow;
			float valy = -54;
			posArrow = objArrow.transform.position;
			posArrow.y = valy;
			objArrow.transform.position = posArrow;
			iTween.MoveTo( objArrow, iTween.Hash( "x", 31, "y", -119, "time", 1, "easetype", "easeOutCubic") );	
			
		}
		
		// For step 24, the arrow starts at x 31, y -119, where setData's step 24 tween ends, then
		// slides right to x 89 at the same height.
		if( DataStore.userProfileData.newbieStep == 24 ){
			
			float valx = 31;
			Vector3 posArrow = objArrow.transform.position;
			posArrow.x = valx;
			objArrow.transform.position = posArrow;
			float valy = -119;
			posArrow = objArrow.transform.position;
			posArrow.y = valy;
			objArrow.transform.position = posArrow;
			iTween.MoveTo( objArrow, iTween.Hash( "x", 89, "y", -119, "time", 1, "easetype", "easeOutCubic") );	
			
		}
		
		
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{		
		
		if( OT.Clicked( background ) ){
			
			// 26 is the highest step setData handles, so the whole overlay is hidden before the
			// callback runs.
			if( DataStore.userProfileData.newbieStep == 26 )
					resetData();
					
				
			if( cbFunc != null){ 				
			cbFunc.Call( new object[]{ 0 } );			
			}
		}
	}
	
	
}
