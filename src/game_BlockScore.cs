/*
 * Shows a score number over one cell of a 7-by-8 grid and plays a grow effect on it. setInit
 * resets the component and places it by grid index. setData moves it to another cell and sets the
 * text. playScore scales it up, and when the tween ends, onPlayScoreFinish clears the text and
 * passes scoreId to reportFunc.
 */
using UnityEngine;
using System.Collections;
using System; // for Serializable.

[System.Serializable()]
public class game_BlockScore : MonoBehaviour {
	// --------------------------------------
	// 定数
	// --------------------------------------
	// X の座標
	int[] posX = { -198, -132, -66, 0, 66, 132, 198 };
	// Y の座標
	int[] posY = {
		-360, -294, -228, -162, -96, -30, 36, 102
	};

	// --------------------------------------
	// フィールドメンバ
	// --------------------------------------
	TextMesh textObj;
	int basePosX;	// 横の座標
	int basePosY;	// 縦の座標

	// --------------------------------------
	// プロパティメンバ
	// --------------------------------------
	public int scoreId = 0;	// 識別idです
	// コールバック用関数
	public Boo.Lang.ICallable reportFunc;

	/// <summary>
	/// 初期化
	/// </summary>
	public virtual void setInit(int _posX, int _posY) {
		// 表示してるスコアが加算途中であれば、無理やり実行する
		// The running tween is stopped first, so it does not report the same score again later.
		iTween.Stop(gameObject);
		// This runs on every setInit, so reportFunc fires with scoreId whether or not an effect
		// was playing. On the first call textObj is still null, which onPlayScoreFinish checks
		// before clearing.
		onPlayScoreFinish();

		basePosX = _posX;
		basePosY = _posY;

		textObj = (TextMesh)transform.GetComponent(typeof(TextMesh));
		textObj.anchor = TextAnchor.MiddleCenter;
		textObj.text = String.Empty;
		// The indices select from the coordinate tables, so basePosX must be 0 to 6 and basePosY 0
		// to 7. For example, (3, 0) puts the text at x 0, y -360.
		transform.position = new Vector3(posX[ basePosX ], transform.position.y, transform.position.z);
		transform.position = new Vector3(transform.position.x, posY[ basePosY ], transform.position.z);
		transform.position = new Vector3(transform.position.x, transform.position.y, 6);
	}

	/// <summary>
	/// 設定
	/// </summary>
	public virtual void setData(int x, int y, int score) {
		transform.position = new Vector3(posX[x], transform.position.y, transform.position.z);
		transform.position = new Vector3(transform.position.x, posY[y], transform.position.z);
		textObj.text = score.ToString();
	}
	/// <summary>
	/// スコア加算エフェクト再生
	/// </summary>
	public virtual void playScore() {
		Vector3 scale = gameObject.transform.localScale;
		scale.x = 2;
		gameObject.transform.localScale = scale;
		scale = gameObject.transform.localScale;
		scale.y = 2;
		gameObject.transform.localScale = scale;
		// エフェクト再生
		iTween.ScaleTo(gameObject, new Hashtable {
			{ "x", 5 },
			{ "y", 5 },
			{ "time", 0.5f },
			{ "easetype", "linear" },
			{ "oncomplete", "onPlayScoreFinish" },
			{ "oncompletetarget", gameObject }
		});
	}

	/// <summary>
	/// スコア加算終了後の処理
	/// </summary>
	void onPlayScoreFinish() {
		// 表示してるスコアを削除
		if( textObj != null )
			textObj.text = String.Empty;
		
		// 加算完了報告
		if (reportFunc != null)
			reportFunc.Call(new object[] { scoreId });
	}
}
