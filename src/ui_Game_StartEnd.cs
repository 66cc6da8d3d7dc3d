/*
 * Slides a start/end banner in from the left, holds it, then slides it out to the right, while
 * fading its background sprite between 0 and 0.3 alpha. init caches the sprites and three x
 * positions. actionShow and actionHide each start a 0.5 second iTween move, whose completion
 * handler takes status out of MOVING and reports to cbFunc: 1 about a second after a show ends, 2
 * when a hide ends. Update eases the fade every frame toward the target the last action set.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class ui_Game_StartEnd : MonoBehaviour
{
	public Boo.Lang.ICallable cbFunc;
	public GameObject uiHandler;
	private OTSprite icon;
	private OTSprite background;
	private int status;
	private float posShow;
	private float posHideStart;
	private float posHideEnd;
	public float currentAlpha;
	private float targetAlpha;
	public virtual void  init()
	{
		icon = OT.ObjectByName("ICON_StartEnd") as OTSprite;
		posShow = uiHandler.transform.position.x;
		// Hidden positions sit 1.1 screen widths left and right of the shown x; these values are
		// kept unscaled and multiplied by OT_TWEEN_SCALE_RATE whenever they are applied to the
		// transform.
		posHideStart = uiHandler.transform.position.x - Constants.BASE_SCREEN_WIDTH * 1.1f;
		posHideEnd = uiHandler.transform.position.x + Constants.BASE_SCREEN_WIDTH * 1.1f;
		background = OT.ObjectByName("Background_StartEnd") as OTSprite;
		status = Constants.UI_STATUS_STANDBY;
		Vector3 handlerPos = uiHandler.transform.position;
		handlerPos.x = posHideEnd * Constants.OT_TWEEN_SCALE_RATE;
		uiHandler.transform.position = handlerPos;
		// Both completion handlers act only when status equals UI_STATUS_MOVING.
		onStartEndShowFinish();
		onStartEndHideFinish();
	}
	
	public virtual void  setData(int type)
	{
		if (type == Constants.GAME_MAIN_TYPE_TIME)
		{
			icon.image = (UnityEngine.Texture) UnityEngine.Resources.Load("UI/Game/iconGameStartTime");
			icon.size = new Vector2(300, 260);
		}
		else if (type == Constants.GAME_MAIN_TYPE_STEP)
		{
			icon.image = (UnityEngine.Texture) UnityEngine.Resources.Load("UI/Game/iconGameStartStep");
			icon.size = new Vector2(300, 260);
		}
	}
	
	public virtual void  actionShow()
	{
		// Calls made while a slide is running are dropped, so a show and a hide never overlap.
		if (status == Constants.UI_STATUS_MOVING)
		{
			return ;
		}
		Vector3 handlerPos = uiHandler.transform.position;
		handlerPos.x = posHideStart * Constants.OT_TWEEN_SCALE_RATE;
		uiHandler.transform.position = handlerPos;
		status = Constants.UI_STATUS_MOVING;
		iTween.MoveTo(uiHandler, iTween.Hash("x", posShow * Constants.OT_TWEEN_SCALE_RATE, "time", 0.5f, "easetype", "easeOutCubic", "oncomplete", "onStartEndShowFinish", "oncompletetarget", gameObject));
		currentAlpha = 0;
		targetAlpha = 0.3f;
	}
	
	public virtual void  actionHide()
	{
		if (status == Constants.UI_STATUS_MOVING)
		{
			return ;
		}
		Vector3 handlerPos = uiHandler.transform.position;
		handlerPos.x = posShow * Constants.OT_TWEEN_SCALE_RATE;
		uiHandler.transform.position = handlerPos;
		status = Constants.UI_STATUS_MOVING;
		iTween.MoveTo(uiHandler, iTween.Hash("x", posHideEnd * Constants.OT_TWEEN_SCALE_RATE, "time", 0.5f, "easetype", "easeOutCubic", "oncomplete", "onStartEndHideFinish", "oncompletetarget", gameObject));
		currentAlpha = 0.3f;
		targetAlpha = 0;
	}
	
	private void  onStartEndShowFinish()
	{
		float waitTime = 1.5f;
		if (status == Constants.UI_STATUS_MOVING)
		{
			status = Constants.UI_STATUS_STANDBY;
			if (cbFunc != null)
			{
				// onWait takes an int, so 1.5 truncates to a one second delay before cbFunc
				// receives 1.
				StartCoroutine_Auto(onWait((int) waitTime));
			}
		}
	}

	private IEnumerator onWait(int sec) {
		yield return new WaitForSeconds (sec);
		cbFunc.Call(new object[]{1});	
	}
	
	private void  onStartEndHideFinish()
	{
		if (status == Constants.UI_STATUS_MOVING)
		{
			status = Constants.UI_STATUS_CLOSE;
			if (cbFunc != null)
			{
				cbFunc.Call(new object[]{2});
				icon.alpha = 0;
			}
		}
	}
	
	public virtual void  Update()
	{
		background.alpha = currentAlpha;
		// Alpha moves 0.005 per frame and snaps once within a step: 0.29 toward 0.3 becomes 0.295,
		// which snaps to 0.3. Once equal, the else branch subtracts a step and its check restores
		// the target, so the value holds.
		if (currentAlpha < targetAlpha)
		{
			currentAlpha += 0.005f;
			if (currentAlpha + 0.005f >= targetAlpha)
			{
				currentAlpha = targetAlpha;
			}
		}
		else
		{
			currentAlpha -= 0.005f;
			if (currentAlpha - 0.005f <= targetAlpha)
			{
				currentAlpha = targetAlpha;
			}
		}
	}
	
	public virtual void  Main()
	{
	}
}
