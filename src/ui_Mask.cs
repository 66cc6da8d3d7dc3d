using UnityEngine;

// cover mask that covers the whole game
[System.Serializable]
public class ui_Mask : MonoBehaviour
{
	private OTSprite iconMask;
	
	private float currentAlpha;
	private float targetAlpha;
	
	/// <summary>
	/// init must run before Update or setFade, since both use iconMask.
	/// </summary>
	public virtual void init()
	{
		iconMask = OT.ObjectByName("ICON_CoverMask") as OTSprite;
		iconMask.alpha = 0.0f;
	}
	
	public virtual void setFade(float current, float target, int depth)
	{
		currentAlpha 	= current;
		targetAlpha  	= target;
		iconMask.depth 	= depth;
	}
	
	public Boo.Lang.ICallable cbFunc;
	
	public virtual void Update()
	{
		iconMask.alpha = currentAlpha;
		
		// Alpha moves 0.02 per frame toward the target; once it equals the target nothing more
		// happens.
		if(currentAlpha < targetAlpha)
		{
			currentAlpha += 0.02f;
			
			// The target is snapped one step early, so the callback fires once, when the next step
			// would reach or pass it.
			if(currentAlpha+0.02f >= targetAlpha)
			{
				currentAlpha = targetAlpha;
				if(cbFunc != null) cbFunc.Call(new object[0]); // call back					
			}
		}
		else if(currentAlpha > targetAlpha)
		{
			currentAlpha -= 0.02f;

			if(currentAlpha-0.02f <= targetAlpha)
			{
				currentAlpha = targetAlpha;
				if(cbFunc != null) cbFunc.Call(new object[0]); // call back					
			}	
		}	
	}

	public virtual void Main() {}
}
