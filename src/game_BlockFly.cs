/*
 * Animates a sprite block flying off in an arc. setInit finds the sprite by name, places, textures
 * and sizes it, then picks random speeds. Update moves the block by those speeds each frame.
 */
using UnityEngine;
using System; // for Serializable.

[System.Serializable()]
public class game_BlockFly : MonoBehaviour {
	// --------------------------------------
	// 定数
	// --------------------------------------
	string BLOCK_URL = "UI/Block/";	//< ブロック画像参照URL
	// 飛んでいくゴミの重力値
	float GRAVITY_VALUE = 0.5f;
	
	// --------------------------------------
	// フィールドメンバ
	// --------------------------------------
	OTSprite block;
	
	float verticleSpeed = 0;	///< 縦速度
	float horizonSpeed = 0;		///< 横速度
	
	/// <summary>
	/// 初期化
	/// </summary>
	public virtual void setInit(
		float posX, float posY,
		int index, string icon
	) {
		//-- オブジェクト名の整理
		block = (OT.ObjectByName("flyBlock" + index)) as OTSprite;
		
		//-- サイズの修正
		block.position						= new Vector2(posX, block.position.y);
		block.position						= new Vector2(block.position.x, posY);
		block.image							= (Texture)Resources.Load( BLOCK_URL + icon );
		block.size							= new Vector2(block.size.x, Constants.BLOCK_WIDTH);
		block.size							= new Vector2(Constants.BLOCK_WIDTH, block.size.y);
		
		// The integer overload of Random.Range excludes its maximum, so the upward speed is a
		// whole number from 10 to 19 and the sideways speed from -5 to 4.
		verticleSpeed						= UnityEngine.Random.Range(10, 20);
		horizonSpeed						= UnityEngine.Random.Range(-5, 5);
		
		enabled = true;
	}
	
	/// <summary>
	/// 更新
	/// </summary>
	public virtual void Update() {
		block.position = new Vector2(block.position.x + horizonSpeed, block.position.y);

		block.position = new Vector2(block.position.x, block.position.y + verticleSpeed);
		
		// Gravity is applied per frame, not scaled by time. From a start speed of 10, the block
		// rises for 20 frames until the speed reaches 0, then falls faster every frame.
		verticleSpeed -= GRAVITY_VALUE;
	}
}
