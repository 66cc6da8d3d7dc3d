/*
 * Keeps a growing pool of flying block sprites under the dialog container. fireBlockToPos and
 * earnBlockToCat both launch a block of the given color from start to target. Each reuses the
 * first pooled block whose bIsFlying is false and instantiates a new one only when every pooled
 * block is busy. Blocks are never removed from the pool.
 */
using UnityEngine;
using System.Collections.Generic;
using Boo.Lang;

[System.Serializable]
public class ui_Game_BlockBattle : MonoBehaviour {

	public ICallable cbFunc;				// callback function of this dialog
	public GameObject uiHandler;							// the dialog's container obj
	
	public GameObject blockPrefab;
	
	// block gameplay
	private List<GameObject> flyBlockPool;
	
	public ui_Game_BlockBattle() {
		flyBlockPool = new List<GameObject>();
	}
	
	//-----------------------------------------
	// Block gameplay for catBattle
	//-----------------------------------------
	public virtual void fireBlockToPos(Vector2 start, Vector2 target, int color) {
		
		GameObject getObj = null;
		int count = flyBlockPool.Count;
		bool bFound = false;
		
		// The first idle block wins, so with blocks 0 and 2 idle, block 0 is relaunched.
		for (int i = 0, limit = count; i < limit; i++) {
			getObj = flyBlockPool[i];
			if ((getObj.GetComponent(typeof(uiItem_FlyBlock)) as uiItem_FlyBlock).bIsFlying == true) {
				continue;
			}else{
				(getObj.GetComponent(typeof(uiItem_FlyBlock)) as uiItem_FlyBlock).init(color);
				(getObj.GetComponent(typeof(uiItem_FlyBlock)) as uiItem_FlyBlock).actionFlyToPos_saDec(start, target);
				bFound = true;
				break;
			}
		}
		
		if (!bFound) {
			// createBlock appends, so the new block is always the list's last element.
			createBlock();
			getObj = flyBlockPool[flyBlockPool.Count-1];
			(getObj.GetComponent(typeof(uiItem_FlyBlock)) as uiItem_FlyBlock).init(color);
			(getObj.GetComponent(typeof(uiItem_FlyBlock)) as uiItem_FlyBlock).actionFlyToPos_saDec(start, target);
		}
		
	}
	
	public virtual void earnBlockToCat(Vector2 start, Vector2 target, int color) {

		GameObject getObj = null;
		int count = flyBlockPool.Count;
		bool bFound = false;
		
		// This repeats fireBlockToPos step for step: the same search, then creation, with
		// identical calls.
		for (int i = 0, limit = count; i < limit; i++) {
			getObj = flyBlockPool[i];
			if ((getObj.GetComponent(typeof(uiItem_FlyBlock)) as uiItem_FlyBlock).bIsFlying == true) {
				continue;
			}else{
				(getObj.GetComponent(typeof(uiItem_FlyBlock)) as uiItem_FlyBlock).init(color);
				(getObj.GetComponent(typeof(uiItem_FlyBlock)) as uiItem_FlyBlock).actionFlyToPos_saDec(start, target);
				bFound = true;
				break;
			}
		}
		
		if (!bFound) {
			createBlock();
			getObj = flyBlockPool[flyBlockPool.Count-1];
			(getObj.GetComponent(typeof(uiItem_FlyBlock)) as uiItem_FlyBlock).init(color);
			(getObj.GetComponent(typeof(uiItem_FlyBlock)) as uiItem_FlyBlock).actionFlyToPos_saDec(start, target);
		}

	}
	
	private void createBlock() {
		
		// Blocks spawn at the origin, and the depth assignment below depends on the prefab
		// carrying an OTSprite.
		GameObject newObj = (GameObject)Object.Instantiate(blockPrefab, Vector3.zero, Quaternion.identity);
		newObj.transform.parent = uiHandler.transform;
		
		(newObj.GetComponent(typeof(OTSprite)) as OTSprite).depth = 8;
		
		// The uiItem_FlyBlock that the launch methods look up is added here at runtime.
		newObj.AddComponent(typeof(uiItem_FlyBlock));
		
		flyBlockPool.Add(newObj);
		
	}
}
