/*
 * Locks portrait orientation, loads local data, then waits three seconds in a coroutine before
 * switching to the home scene.
 */
using UnityEngine;
using System.Collections;

[System.SerializableAttribute()]
public class ui_Intro : MonoBehaviour
{
	public virtual void  Start () {
		Screen.orientation = ScreenOrientation.Portrait;
		DataStore.initLocalData();
		StartCoroutine(waitSecAndLoadLevel(3));
	}
	
	private IEnumerator  waitSecAndLoadLevel ( int  sec  ){
		yield return new WaitForSeconds ( sec );
		Application.LoadLevel ( Constants.GAME_SCENE_HOME );
	}
}
