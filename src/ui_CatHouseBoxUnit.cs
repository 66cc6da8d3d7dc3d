/*
 * Drives one box in the cat house. setData places the box at a random spot, then either shows it
 * ready at once or starts a countdown to the cat's upgrade time. Update recomputes the seconds
 * left on every frame and draws them as minutes and seconds through two number widgets. Once the
 * count drops below zero, it switches the box to its ready look. A click on the box icon passes
 * the stored cat record back through cbFunc.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class ui_CatHouseBoxUnit : MonoBehaviour {
	
	public ICallable cbFunc;
	public GameObject objBoxIcon;
	public GameObject objBoxShadow;
	public GameObject objBoxStatus;
	public GameObject objBoxClockTextM;				// 'M' character
	
	public uiItem_NumIcon2 actorBoxClockMinute;
	public uiItem_NumIcon2 actorBoxClockSecond;
	
	/// <summary>
	/// needTime is the gap between upgradeTime and the system time, counted down against the
	/// seconds of Time.time that have passed since startTime.
	/// </summary>
	private double needTime;
	private double startTime;
	private UserHouseCatDataUnit catData;
	
	// random the position of the box
	private Vector2 areaActiveMin;
	private Vector2 areaActiveMax;
	
	//==============================
	// custom methods
	//==============================
	
	public ui_CatHouseBoxUnit() {
		// These are the random placement bounds: x from -180 to 180, y from -120 to 180.
		areaActiveMin = new Vector2(-180,-120);
		areaActiveMax = new Vector2(180,180);
	}
	
	public virtual void setData(UserHouseCatDataUnit data) {
		
		(objBoxIcon.GetComponent(typeof(OTSprite)) as OTSprite).depth = 43;
		(objBoxShadow.GetComponent(typeof(OTSprite)) as OTSprite).depth = 44;
		(objBoxStatus.GetComponent(typeof(OTSprite)) as OTSprite).depth = 42;
		
		// These digits are fixed starting values, which Update replaces on each frame while the
		// count is not negative.
		actorBoxClockMinute.setNumber(10, false);
		actorBoxClockSecond.setNumber(23, false);
		
		Vector3 pos3 = transform.position;
		pos3.x = UnityEngine.Random.Range(areaActiveMin.x, areaActiveMax.x);
		pos3.y = UnityEngine.Random.Range(areaActiveMin.y, areaActiveMax.y);
		transform.position = pos3;
		
		double now = (double)DataAPI.getSystemTime();
		// A box whose upgrade time has already passed skips the countdown. An equal time counts
		// down from zero and turns ready once a full second has elapsed, when ceil gives -1.
		if ((double)data.upgradeTime < now) {
			
			(objBoxIcon.GetComponent(typeof(OTSprite)) as OTSprite).image = Resources.Load("UI/CatHouse/iconCatBox_On") as Texture;
			Vector2 boxSize = (objBoxIcon.GetComponent(typeof(OTSprite)) as OTSprite).size;
			boxSize.x = 130;
			boxSize.y = 130;
			(objBoxIcon.GetComponent(typeof(OTSprite)) as OTSprite).size = boxSize;
			
			(objBoxStatus.GetComponent(typeof(OTSprite)) as OTSprite).alpha = 1;
			
			enabled = true;
			
			actorBoxClockMinute.setHide();
			actorBoxClockSecond.setHide();
			(objBoxClockTextM.GetComponent(typeof(OTSprite)) as OTSprite).alpha = 0;
			(objBoxIcon.GetComponent(typeof(OTSprite)) as OTSprite).registerInput = true;
			
		}else{
			
			(objBoxIcon.GetComponent(typeof(OTSprite)) as OTSprite).image = Resources.Load("UI/CatHouse/iconCatBox_Off") as Texture;
			Vector2 boxSize = (objBoxIcon.GetComponent(typeof(OTSprite)) as OTSprite).size;
			boxSize.x = 130;
			boxSize.y = 130;
			(objBoxIcon.GetComponent(typeof(OTSprite)) as OTSprite).size = boxSize;
			
			(objBoxStatus.GetComponent(typeof(OTSprite)) as OTSprite).alpha = 0;
			
			enabled = true;
			
			startTime = Time.time;
			needTime = (double)(data.upgradeTime - now);
			(objBoxIcon.GetComponent(typeof(OTSprite)) as OTSprite).registerInput = false;
			
		}
		
		catData = data;
		
	}
	
	public virtual void Update() {
		
		// Example: needTime 125 with 0.4 s elapsed gives ceil(124.6) = 125, so m = 2 and s = 5; at
		// timeLeft -1, s is -1 because C#'s % keeps the dividend's sign.
		int timeLeft = Mathf.CeilToInt((float)(needTime - (Time.time - startTime)));
		processTimerCounting(timeLeft);
		
		// registerInput on the icon is switched on only for a ready box, either in setData or when
		// processTimerCounting finds the count below zero.
		if (OT.Clicked(objBoxIcon)) {
			if (cbFunc != null) cbFunc.Call(new object[]{catData});
		}
		
	}
	
	private void processTimerCounting(int timeLeft) {
		
		// convert into m:s
		int s = timeLeft % 60;
		// Whole hours are dropped, so 3700 seconds gives m = 1 and s = 40.
		int m = (timeLeft / 60) % 60;
		
		// A negative remainder means the countdown is over, so the box switches to its finished
		// look and takes input; this runs again on every later frame.
		if (m<0 || s<0) {
			
			// hide digital clock, change color of box, stop couting
			actorBoxClockMinute.setHide();
			actorBoxClockSecond.setHide();
			(objBoxClockTextM.GetComponent(typeof(OTSprite)) as OTSprite).alpha = 0;
			(objBoxIcon.GetComponent(typeof(OTSprite)) as OTSprite).image = Resources.Load("UI/CatHouse/iconCatBox_On") as Texture;
			Vector2 boxSize = (objBoxIcon.GetComponent(typeof(OTSprite)) as OTSprite).size;
			boxSize.x = 130;
			boxSize.y = 130;
			(objBoxIcon.GetComponent(typeof(OTSprite)) as OTSprite).size = boxSize;
			(objBoxStatus.GetComponent(typeof(OTSprite)) as OTSprite).alpha = 1;
			(objBoxIcon.GetComponent(typeof(OTSprite)) as OTSprite).registerInput = true;
			
		}else{
			actorBoxClockMinute.setNumber(m, true);		// signMode = true
			actorBoxClockSecond.setNumber(s, false);
		}
		
	}
	
}
