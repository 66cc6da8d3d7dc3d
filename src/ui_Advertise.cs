/*
 * Shows a downloaded advert image in a panel. init looks up the sprites and hides the panel, and
 * must run first. setData is a coroutine that fetches the image, then shows the panel or hides it
 * on error. Update opens the advert link when the image is tapped, and closes the panel and calls
 * the callback when the close button is tapped.
 */
using System;
using System.Collections;
using UnityEngine;

public class ui_Advertise : MonoBehaviour
{
	//----------
	//Local Components
	public Boo.Lang.ICallable cbFunc;
	public GameObject uiHandler;
	
	//----------
	//Component local variable
	private OTSprite iconAdvertise;
	private OTSprite iconBackground;
	private OTSprite btnClose;
	
	public virtual void init()
	{
		iconAdvertise												= OT.ObjectByName("ICON_Advertising") as OTSprite;
		iconBackground												= OT.ObjectByName("Background_GameNews") as OTSprite;
		btnClose													= OT.ObjectByName("BTN_CloseAdvertising") as OTSprite;
		
		uiHandler.SetActive(false);
	}
	
	
	//----------
	//Public method
	public virtual IEnumerator setData( string url )
	{
		// An empty URL shows the panel without loading any image.
		if( url == String.Empty )
		{
			uiHandler.SetActive(true);
		}
		else
		{
			WWW www = new WWW(url);
			
			// Suspends the coroutine until the download finishes. setData has to be started as a
			// coroutine for this to resume.
			yield return www;
		
			if( www.error != null )
			{
				Debug.Log( "[WEB-ERROR] www return ERROR" );
				// On error the component is disabled as well as hidden, so Update stops checking
				// the buttons.
				this.enabled = false;
				uiHandler.SetActive(false);
			}
			else
			{
				uiHandler.SetActive(true);
				
				iconAdvertise.alpha									= 1;
				iconAdvertise.image									= www.texture;
				iconAdvertise.rotation								= 0;
				// The advert sprite is sized to 384×640, one axis at a time.
				Vector2 tmpSize = iconAdvertise.size;
				tmpSize.x = 384;
				iconAdvertise.size = tmpSize;
				tmpSize = iconAdvertise.size;
				tmpSize.y = 640;
				iconAdvertise.size = tmpSize;
			}
			www.Dispose();
		}
	}
	
	public virtual void Update()
	{
		if( OT.Clicked( iconAdvertise ) )
		{
			string addr = DataStore.urlAdvertising.Substring( DataStore.urlAdvertising.IndexOf("/") + 2);
			Application.OpenURL( "https://" + addr );
		}
		
		if( OT.Clicked( btnClose ) )
		{
			this.enabled = false;
			uiHandler.SetActive(false);
			// The callback receives an empty argument array.
			if( cbFunc != null )	cbFunc.Call( new object[0] );
		}
	}
} 
