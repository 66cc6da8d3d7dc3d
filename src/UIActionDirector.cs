/*
 * Moves UI objects on or off screen with iTween, using the base screen size from Constants as the
 * off-screen distance. bIsAction is kept true while a slide runs, so other code can check it.
 * Slide-in snaps the object to an off-screen edge and tweens that axis to 0. Slide-out tweens from
 * the current position to the edge. Each call starts a coroutine that clears the flag after the
 * same duration as the tween.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class UIActionDirector : MonoBehaviour {
	
	int SCREEN_WIDTH;
	int SCREEN_HEIGHT;

	/// <summary>
	/// Set true at the start of every slide and set back to false by waitAndReset once the given
	/// time has passed.
	/// </summary>
	public bool bIsAction;
	
	public UIActionDirector(){
		// Base sizes are used instead of the live screen size, so slide distances are in
		// base-layout units, truncated to int.
		SCREEN_WIDTH = (int)Constants.BASE_SCREEN_WIDTH;
		SCREEN_HEIGHT = (int)Constants.BASE_SCREEN_HEIGHT;
	}
	
    /// <summary>
    /// The reset is purely timer-based and does not wait for the tween's own completion callback.
    /// </summary>
    IEnumerator waitAndReset(float time) {
    	yield return new WaitForSeconds (time);
    	bIsAction = false;
    }

    public virtual void action_SlideIn (int mode, GameObject gameObj, string cbStr, float time, string easeStr) {
    	bIsAction = true;

    	switch (mode) {
		// Mode 1 places the object one full base width left (for a width of 640, x = -640) and
		// tweens x to 0. Modes 2, 3 and 4 do the same from the right, the top (y = +height) and
		// the bottom.
		case 1:
			var left = -SCREEN_WIDTH;
			var tempVal1 = gameObj.transform.position;
			tempVal1.x = left;
			gameObj.transform.position = tempVal1;
			// oncompletetarget is this director's GameObject, so cbStr must name a method on a
			// component attached here, not on gameObj.
			iTween.MoveTo(gameObj, iTween.Hash("x", 0, "time", time, "easetype", easeStr, "oncomplete", cbStr, "oncompletetarget", gameObject));
			break;
		case 2:
			var right = SCREEN_WIDTH;
			var tempVal2 = gameObj.transform.position;
			tempVal2.x = right;
			gameObj.transform.position = tempVal2;
			iTween.MoveTo(gameObj, iTween.Hash("x", 0, "time", time, "easetype", easeStr, "oncomplete", cbStr, "oncompletetarget", gameObject));
			break;
		case 3:
			var up = SCREEN_HEIGHT;
			var tempVal3 = gameObj.transform.position;
			tempVal3.y = up;
			gameObj.transform.position = tempVal3;
			iTween.MoveTo(gameObj, iTween.Hash("y", 0, "time", time, "easetype", easeStr, "oncomplete", cbStr, "oncompletetarget", gameObject));
			break;
		case 4:
			var down = -SCREEN_HEIGHT;
			var tempVal4 = gameObj.transform.position;
			tempVal4.y = down;
			gameObj.transform.position = tempVal4;
			iTween.MoveTo(gameObj, iTween.Hash("y", 0, "time", time, "easetype", easeStr, "oncomplete", cbStr, "oncompletetarget", gameObject));
			break;
		}

    	// A mode outside 1 to 4 moves nothing but still holds bIsAction true for time seconds.
    	StartCoroutine(waitAndReset (time));
    }	


    public virtual void action_SlideOut (int mode, GameObject gameObj, string cbStr, float time, string easeStr) {
    	bIsAction = true;
		
        // Uses the same mode numbering as slide-in; the tween starts from wherever the object
        // currently sits.
        switch (mode) {
		case 1:
			iTween.MoveTo(gameObj, iTween.Hash("x", -SCREEN_WIDTH, "time", time, "easetype", easeStr, "oncomplete", cbStr, "oncompletetarget", gameObject));
			break;
		case 2:
			iTween.MoveTo(gameObj, iTween.Hash("x", SCREEN_WIDTH, "time", time, "easetype", easeStr, "oncomplete", cbStr, "oncompletetarget", gameObject));
			break;
		case 3:
			iTween.MoveTo(gameObj, iTween.Hash("y", SCREEN_HEIGHT, "time", time, "easetype", easeStr, "oncomplete", cbStr, "oncompletetarget", gameObject));
			break;
		case 4:
			iTween.MoveTo(gameObj, iTween.Hash("y", -SCREEN_HEIGHT, "time", time, "easetype", easeStr, "oncomplete", cbStr, "oncompletetarget", gameObject));
			break;
		}

    	StartCoroutine(waitAndReset (time));
    }	
	
}
