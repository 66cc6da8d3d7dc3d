/*
 * Fades a loading cover, made of a background, a glow icon and an animated sprite, between
 * invisible and opaque. actionShow and actionHide set a start alpha and a target alpha and mark
 * the cover as moving. Update steps the alpha by 0.05 each frame and, on reaching the target,
 * calls onFadingFinish, which reports CMD_LOADING_INFINISH or CMD_LOADING_OUTFINISH through
 * cbFunc. init has to run before the other members because it looks up the three sprites.
 */
using UnityEngine;
using Boo.Lang;

[System.SerializableAttribute()]
public class ui_Loading : MonoBehaviour 
{
	 public ICallable cbFunc;
	 public GameObject uiHandler;
	 private OTSprite background;
	 private OTSprite iconGlow;
	 private OTAnimatingSprite aniObject;
	 /// <summary>
	 /// While this equals UI_STATUS_MOVING, new show or hide requests are ignored; onFadingFinish
	 /// sets it to STANDBY after a fade-in and to CLOSE after a fade-out.
	 /// </summary>
	 private int status;
	 public float currentAlpha;
	 private float targetAlpha;
	 private int fadingFinishType;
	
	public virtual void  init () {
		background = OT.ObjectByName( "Background_Loading" )as OTSprite;
		iconGlow = OT.ObjectByName( "ICON_LoadingGlow" )as OTSprite;
		aniObject = OT.ObjectByName( "ANI_LoadingCat" )as OTAnimatingSprite;
		Vector2 size = aniObject.size;
		size.x = 169;
		aniObject.size = size;
		size = aniObject.size;
		size.y = 263;
		aniObject.size = size;
		currentAlpha = 1;
		targetAlpha = 1;
	}
	
	//initial the loading show status
	public virtual void  setInitShow ( bool  show  ){
		if ( show )
		{
			background.alpha = 1;
			iconGlow.alpha = 1;
			aniObject.alpha = 1;
		}
		else
		{
			background.alpha = 0;
			iconGlow.alpha = 0;
			aniObject.alpha = 0;
		}
	}
	
	//determine if the loading turn on or off
	public virtual bool  bIsLoadingShow (  ){	
		return background.alpha==1;
	}
	
	//determine the loading size
	public virtual void  setLoadingSize ( int  x , int  y  ){	
		Vector2 size = aniObject.size;
		size.x = x;
		aniObject.size = size;
		size = aniObject.size;
		size.y = y;
		aniObject.size = size;
	}
	
	//start the loading action
	public virtual void  actionShow (  ){
		// A request that arrives mid-fade is dropped, not queued, so a caller has to wait for the
		// finish callback.
		if ( status ==Constants.UI_STATUS_MOVING ) return;
		status = Constants.UI_STATUS_MOVING;
		fadingFinishType = Constants.CMD_LOADING_INFINISH;
		currentAlpha = 0;
		targetAlpha = 1;
		aniObject.PlayLoop();
	}
	
	//end the loading action
	public virtual void  actionHide (  ){
		if ( status ==Constants.UI_STATUS_MOVING ) return;
		status = Constants.UI_STATUS_MOVING;
		fadingFinishType = Constants.CMD_LOADING_OUTFINISH;
		currentAlpha = 1;
		targetAlpha = 0;
	}
	
	/// <summary>
	/// Update calls this on every frame once the alpha sits at its target; the status check lets
	/// only the first call change status and notify.
	/// </summary>
	private void  onFadingFinish (  ){
		if ( fadingFinishType == Constants.CMD_LOADING_INFINISH )
		{
			if ( status == Constants.UI_STATUS_MOVING )
			{
				status = Constants.UI_STATUS_STANDBY;
				if ( cbFunc != null )
					cbFunc.Call(new object[] { Constants.CMD_LOADING_INFINISH });
			}
		}
		else if ( fadingFinishType == Constants.CMD_LOADING_OUTFINISH )
		{
			if ( status == Constants.UI_STATUS_MOVING )
			{
				status = Constants.UI_STATUS_CLOSE;
				if ( cbFunc != null )
				{
					cbFunc.Call(new object[] { Constants.CMD_LOADING_OUTFINISH });
					// The animation is stopped only when a callback is set.
					aniObject.Stop();
				}
			}
		}
	}
	
	//display the loading with fading in and out
	public virtual void  Update (  ){
		// These writes use the previous frame's value; the snap below writes the final target
		// directly.
		background.alpha = currentAlpha;
		iconGlow.alpha = currentAlpha;
		aniObject.alpha = currentAlpha;
		// When the alphas are equal, this decreasing branch runs and immediately snaps back to the
		// target. Example: a show from 0 to 1 adds 0.05 per frame and snaps to 1 once the next
		// step would reach it, after about 19 frames.
		if (!(currentAlpha < targetAlpha))
		{
			currentAlpha -= 0.05f;
			if ( currentAlpha - 0.05f <= targetAlpha )
			{
				currentAlpha = targetAlpha;
				background.alpha = targetAlpha;
				aniObject.alpha = targetAlpha;
				iconGlow.alpha = targetAlpha;
				onFadingFinish();
			}
		}
		else
		{
			currentAlpha += 0.05f;
			if ( currentAlpha + 0.05f >= targetAlpha )
			{
				currentAlpha = targetAlpha;
				background.alpha = targetAlpha;
				aniObject.alpha = targetAlpha;
				iconGlow.alpha = targetAlpha;
				onFadingFinish();
			}
		}
	}
}
