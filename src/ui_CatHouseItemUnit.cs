/*
 * Runs one item in the cat house. setData places the item at a random spot and gives its icon
 * either a garbage texture or a colored-block texture. cleanGarbage plays a one-shot cleaning
 * animation that ends by hiding the item. collectBlock flies the item to a spot chosen by its
 * color, then hides its icon. clearData shrinks and disables the icon so that setData can fill the
 * same unit again. setData must run first, because it stores the index and finds the icon sprite
 * that the other methods use.
 */
using System;
using UnityEngine;

[Serializable]
public class ui_CatHouseItemUnit : MonoBehaviour
{
	/// <summary>
	/// These are scene object names, and the item's index is appended to them, so index 3 finds
	/// ICON_ItemInHouse3 and ANI_CleanGarbage3.
	/// </summary>
	private String OBJECT_NAME_COLLECT_ICON = "ICON_ItemInHouse";
	private String RES_GARBAGE_NAME = "UI/CatHouse/iconGarbage";
	private String OBJECT_NAME_ANI_CLEAN = "ANI_CleanGarbage";
	private String RES_BLOCK_DIR = "Block/";
	/// <summary>
	/// These are the corners of the box the item is placed in at random: x runs from -180 to 180
	/// and y from -120 to 240.
	/// </summary>
	private Vector2 areaActiveMin = new Vector2(-180,-120);
	private Vector2 areaActiveMax = new Vector2(180,240);

	private int currentIndex;
	private OTSprite triggerIcon;
	private OTAnimatingSprite aniObj;

	public int type;
	private int color; //red=0, green=1, orange=2, purple=3, yellow=4
	
	private Vector2 targetPos;





	public virtual void  setData (int index, int itemType, int blockColor)
	{
		currentIndex = index;
		type = itemType;
		color = blockColor;
		triggerIcon = OT.ObjectByName((OBJECT_NAME_COLLECT_ICON+index)) as OTSprite;
		// The icon is hidden first and made visible again further down, once its texture has been
		// chosen.
		onCollectBlockFinish();
		
		//random active position
		Vector3 activePos = transform.position;
		// Each axis is written back to transform.position on its own, because position is a struct
		// copy.
		activePos.x = UnityEngine.Random.Range(areaActiveMin.x, areaActiveMax.x);
		transform.position = activePos;
		activePos = transform.position;
		activePos.y = UnityEngine.Random.Range(areaActiveMin.y, areaActiveMax.y);
		transform.position = activePos;
		
		if(type == 1){
			// With integer bounds, Range returns 0 to 3, so one of four garbage textures is
			// loaded. The float formats without a decimal point, which gives names like
			// iconGarbage2.
			float randomIndex = UnityEngine.Random.Range(0,4);
			triggerIcon.image = (Texture)UnityEngine.Resources.Load(RES_GARBAGE_NAME+randomIndex);
		}else if(type == 2){
			// A color outside 0 to 4, or a type other than 1 or 2, leaves the icon's previous
			// image in place.
			int colorIndex = blockColor;
			if(colorIndex == 0){
				triggerIcon.image = (Texture)UnityEngine.Resources.Load(RES_BLOCK_DIR + "red");
			}else if(colorIndex == 1){
				triggerIcon.image = (Texture)UnityEngine.Resources.Load(RES_BLOCK_DIR + "green");
			}else if(colorIndex == 2){
				triggerIcon.image = (Texture)UnityEngine.Resources.Load(RES_BLOCK_DIR + "orange");
			}else if(colorIndex == 3){
				triggerIcon.image = (Texture)UnityEngine.Resources.Load(RES_BLOCK_DIR + "purple");
			}else if(colorIndex == 4){
				triggerIcon.image = (Texture)UnityEngine.Resources.Load(RES_BLOCK_DIR + "yellow");
			}
		}
		triggerIcon.alpha = 1;
		triggerIcon.collidable = true;
		triggerIcon.depth = 44;
		// The icon is forced to 30 by 30, with size read, changed and written back one axis at a
		// time.
		int setSize = 30;
		Vector2 iconSize = triggerIcon.size;
		iconSize.y = setSize;
		triggerIcon.size = iconSize;
		iconSize = triggerIcon.size;
		iconSize.x = setSize;
		triggerIcon.size = iconSize;
	}
	
	
	
	
	
	public virtual void cleanGarbage(){
		// This relies on currentIndex from setData to find this item's own animation sprite.
		aniObj = OT.ObjectByName((OBJECT_NAME_ANI_CLEAN+currentIndex)) as OTAnimatingSprite;
		aniObj.animation = OT.AnimationByName("clearGarbage");
		// When the single play ends, both the animation and the item icon are hidden.
		aniObj.onAnimationFinish = owner => onClearGarbageFinish();
		aniObj.alpha = 1;
		aniObj.looping = false;
		aniObj.animation.fps = 12;
		aniObj.PlayOnce("clearGarbage");
	}
	
	private void  onClearGarbageFinish ()
	{
		aniObj.alpha = 0;
		triggerIcon.alpha = 0;
	}
	
	
	
	
	
	public virtual void collectBlock ()
	{
		// Target x steps about 60 units left per color index, from 212 for red down to -29 for
		// yellow, at a fixed height of 333. An unknown color keeps whatever x the previous call
		// left.
		targetPos.y = 333;
		int colorIndex = color;
		if(colorIndex == 0){
			targetPos.x = 212;
		}else if(colorIndex == 1){
			targetPos.x = 152;
		}else if(colorIndex == 2){
			targetPos.x = 92;
		}else if(colorIndex == 3){
			targetPos.x = 32;
		}else if(colorIndex == 4){
			targetPos.x = -29;
		}
		// After the two-second tween, iTween calls onCollectBlockFinish by name on this
		// gameObject, which hides the icon at its destination.
		iTween.MoveTo (gameObject, iTween.Hash("x",targetPos.x,"y",targetPos.y,"time",2,"easetype","easeOutQuart","oncomplete","onCollectBlockFinish","oncompletetarget",gameObject));
	}
	
	private void  onCollectBlockFinish ()
	{
		triggerIcon.alpha = 0;
	}
	
	
	
	
	
	
	public virtual void clearData ()
	{
		// Zero size plus no collisions make the item unclickable without destroying it, so setData
		// can reuse it; type 0 keeps cleaning and collecting off it until then.
		type = 0;
		int reSetSize = 0;
		Vector2 iconSize = triggerIcon.size;
		iconSize.y = reSetSize;
		triggerIcon.size = iconSize;
		iconSize = triggerIcon.size;
		iconSize.x = reSetSize;
		triggerIcon.size = iconSize;
		triggerIcon.collidable = false;
	}
	
	
	
	
	
	
	public virtual void Main ()
	{
	}
}
