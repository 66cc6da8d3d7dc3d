/*
 * Animates one cat in the cat house. setData must run first: it looks up the cat, bubble and
 * shadow sprites by name plus index, places the cat at a random point and sets catStatus to 1.
 * After that, Update walks the cat toward targetPos each frame and rocks its rotation while it
 * moves. catStatus ties the steps together: 0 stops Update, 1 wanders and picks a new random
 * target after countToDecide frames, 2 (from callFood or callWater) heads to a bowl without
 * counting, and 3, set on arrival, counts again and ends in a heart bubble and a return to 1.
 * setBubble swaps the cat frame and bubble icon, clearBubble uses bubbleCount to undo only the
 * latest bubble, and clicks on the cat go out through cbFunc.
 */
using Boo.Lang;
using System;
using System.Collections;
using UnityEngine;

public class ui_CatHouseCatUnit : MonoBehaviour
{
  /// <summary>
  /// setData appends currentIndex to these names, so index 2 looks up ICON_CatInHouse2 together
  /// with the status and shadow sprites that carry the same suffix.
  /// </summary>
  private string OBJECT_NAME_CAT_ICON;
  private string OBJECT_NAME_CAT_STATUS;
  private string OBJECT_NAME_CAT_SHADOW;
  private string RES_CAT_DIR;
  private string ICON_BUBBLE_HEART;
  private string ICON_BUBBLE_THIRSTY;
  private string ICON_BUBBLE_HUNGRY;
  private string ICON_BUBBLE_ANGRY;
  private string ICON_BUBBLE_STRONG;
  private string ICON_CAT_SHADOW;
  /// <summary>
  /// Wandering bounds used by setData and makeDecide: x from -180 to 180 and y from -120 to 240.
  /// The water and food spots at y -250 lie below this area, so a bowl call is what takes the cat
  /// outside it.
  /// </summary>
  private Vector2 areaActiveMin;
  private Vector2 areaActiveMax;
  private Vector2 areaCatWater;
  private Vector2 areaCatFood;
  private float INITIAL_SPEED;
  private float GRAVITY_SPEED;
  /// <summary>
  /// Both are applied once per Update call, not scaled by frame time; CAT_ROTATE_SPEED changes sign
  /// to make the cat rock while walking.
  /// </summary>
  private float CAT_MOVE_SPEED;
  private float CAT_ROTATE_SPEED;
  private float verticalSpeed;
  private bool bIsJumping;
  /// <summary>
  /// Defaults to 0, so Update does nothing until setData sets it to 1.
  /// </summary>
  private int catStatus;
  /// <summary>
  /// Frames counted while in status 1 or 3; when currentCount reaches countToDecide, Update resets
  /// it and picks a new target.
  /// </summary>
  public int countToDecide;
  public int currentCount;
  private Vector2 targetPos;
  private float currentPosY;
  /// <summary>
  /// Set by moveAction. An axis that is already on target leaves its flag unchanged, so each flag
  /// keeps its last value until that axis moves again.
  /// </summary>
  private bool bIsReachX;
  private bool bIsReachY;
  public int currentIndex;
  private OTSprite triggerIcon;
  private OTSprite iconBubble;
  private OTSprite iconShadow;
  /// <summary>
  /// Optional; Update calls it only when set, passing code 1 and currentIndex when the cat is
  /// clicked.
  /// </summary>
  public ICallable cbFunc;
  private UserHouseCatDataUnit currentCatData;
  /// <summary>
  /// Raised by every setBubble call; clearBubble compares against it to tell whether its bubble is
  /// still the latest.
  /// </summary>
  private int bubbleCount;

  public ui_CatHouseCatUnit()
  {
    this.OBJECT_NAME_CAT_ICON = "ICON_CatInHouse";
    this.OBJECT_NAME_CAT_STATUS = "ICON_CatInHouseStatus";
    this.OBJECT_NAME_CAT_SHADOW = "ICON_CatInHouseShadow";
    this.RES_CAT_DIR = "Cat/";
    this.ICON_BUBBLE_HEART = "UI/CatHouse/iconBubbleHeart";
    this.ICON_BUBBLE_THIRSTY = "UI/CatHouse/iconBubbleThirsty";
    this.ICON_BUBBLE_HUNGRY = "UI/CatHouse/iconBubbleHungry";
    this.ICON_BUBBLE_ANGRY = "UI/CatHouse/iconBubbleAngry";
    this.ICON_BUBBLE_STRONG = "UI/CatHouse/iconBubbleStrong";
    this.ICON_CAT_SHADOW = "UI/CatHouse/iconCatShadow";
    this.areaActiveMin = new Vector2((float) -180, (float) -120);
    this.areaActiveMax = new Vector2((float) 180, (float) 240);
    this.areaCatWater = new Vector2((float) -120, (float) -250);
    this.areaCatFood = new Vector2((float) 120, (float) -250);
    this.INITIAL_SPEED = (float) 3;
    this.GRAVITY_SPEED = 0.2f;
    this.CAT_MOVE_SPEED = 1f;
    this.CAT_ROTATE_SPEED = 0.2f;
  }

  public virtual void setData(int index, UserHouseCatDataUnit data)
  {
    this.currentIndex = index;
    this.currentCatData = data;
    this.triggerIcon = (OTSprite) OT.ObjectByName(this.OBJECT_NAME_CAT_ICON + this.currentIndex.ToString());
    // Frame 0 is the resting image; the path is Cat/cat plus catId plus a frame digit, so catId 5
    // gives Cat/cat50. setBubble uses digits 1 and 2 for the other poses.
    Texture texture = (Texture) Resources.Load(this.RES_CAT_DIR + "cat" + (object) this.currentCatData.catId + "0");
    this.triggerIcon.image = texture;
    ((OTObject) this.triggerIcon).size = new Vector2(125f, ((OTObject) this.triggerIcon).size.y);
    ((OTObject) this.triggerIcon).size = new Vector2(((OTObject) this.triggerIcon).size.x, 150f);
    ((OTObject) this.triggerIcon).registerInput = true;
    ((OTObject) this.triggerIcon).pivot = OTObject.Pivot.BottomLeft;
    // The bubble starts at size 0, so it stays hidden until setBubble gives it 75 by 75.
    this.iconBubble = (OTSprite) OT.ObjectByName(this.OBJECT_NAME_CAT_STATUS + this.currentIndex.ToString());
    ((OTObject) this.iconBubble).size = new Vector2(((OTObject) this.iconBubble).size.x, 0.0f);
    ((OTObject) this.iconBubble).size = new Vector2(0.0f, ((OTObject) this.iconBubble).size.y);
    ((OTObject) this.iconBubble).position = new Vector2(30f, ((OTObject) this.iconBubble).position.y);
    ((OTObject) this.iconBubble).position = new Vector2(((OTObject) this.iconBubble).position.x, 55f);
    this.iconShadow = (OTSprite) OT.ObjectByName(this.OBJECT_NAME_CAT_SHADOW + this.currentIndex.ToString());
    this.iconShadow.image = (Texture) Resources.Load(this.ICON_CAT_SHADOW);
    ((OTObject) this.iconShadow).size = new Vector2(82f, ((OTObject) this.iconShadow).size.y);
    ((OTObject) this.iconShadow).size = new Vector2(((OTObject) this.iconShadow).size.x, 15f);
    ((OTObject) this.iconShadow).position = new Vector2(0.0f, ((OTObject) this.iconShadow).position.y);
    ((OTObject) this.iconShadow).position = new Vector2(((OTObject) this.iconShadow).position.x, -70f);
    ((Component) this).transform.position = new Vector3(UnityEngine.Random.Range(this.areaActiveMin.x, this.areaActiveMax.x), ((Component) this).transform.position.y, ((Component) this).transform.position.z);
    ((Component) this).transform.position = new Vector3(((Component) this).transform.position.x, UnityEngine.Random.Range(this.areaActiveMin.y, this.areaActiveMax.y), ((Component) this).transform.position.z);
    this.currentPosY = ((Component) this).transform.position.y;
    // The first target is drawn separately from the start point, so the cat normally starts
    // walking on the first Update.
    this.targetPos.x = UnityEngine.Random.Range(this.areaActiveMin.x, this.areaActiveMax.x);
    this.targetPos.y = UnityEngine.Random.Range(this.areaActiveMin.y, this.areaActiveMax.y);
    // Random.Range on ints excludes the upper bound, so the threshold is 350 to 449 counted
    // frames.
    this.countToDecide = 400 + UnityEngine.Random.Range(-50, 50);
    this.catStatus = 1;
  }

  /// <summary>
  /// Hides all three sprites by giving them zero size and turns off input. Status 0 then makes
  /// Update return at once until setData runs again.
  /// </summary>
  public virtual void clearData()
  {
    ((OTObject) this.triggerIcon).size = new Vector2(((OTObject) this.triggerIcon).size.x, 0.0f);
    ((OTObject) this.triggerIcon).size = new Vector2(0.0f, ((OTObject) this.triggerIcon).size.y);
    ((OTObject) this.iconBubble).size = new Vector2(((OTObject) this.iconBubble).size.x, 0.0f);
    ((OTObject) this.iconBubble).size = new Vector2(0.0f, ((OTObject) this.iconBubble).size.y);
    ((OTObject) this.iconShadow).size = new Vector2(((OTObject) this.iconShadow).size.x, 0.0f);
    ((OTObject) this.iconShadow).size = new Vector2(0.0f, ((OTObject) this.iconShadow).size.y);
    ((OTObject) this.triggerIcon).registerInput = false;
    this.catStatus = 0;
  }

  /// <summary>
  /// Unknown types return before anything is shown. Only heart and strong schedule clearBubble, so
  /// thirsty, hungry and angry bubbles stay until another call replaces them.
  /// </summary>
  public virtual void setBubble(int type)
  {
    // This is raised before the type is checked, so even an unknown type cancels any pending
    // clearBubble and leaves the current bubble on screen.
    ++this.bubbleCount;
    if (type == Constants.CAT_BUBBLE_HEART)
    {
      // Frame 1 goes with the heart bubble; thirsty and hungry use frame 2, and angry and strong
      // stay on frame 0.
      Texture texture = (Texture) Resources.Load(this.RES_CAT_DIR + "cat" + (object) this.currentCatData.catId + "1");
      this.triggerIcon.image = texture;
      Texture image = (Texture) Resources.Load(this.ICON_BUBBLE_HEART);
      this.iconBubble.image = image;
      ((OTObject) this.iconBubble).size = new Vector2(((OTObject) this.iconBubble).size.x, 75f);
      ((OTObject) this.iconBubble).size = new Vector2(75f, ((OTObject) this.iconBubble).size.y);
      // Each call starts its own coroutine; a bubble set after it cancels this clear.
      this.StartCoroutine_Auto(this.clearBubble(2));
    }
    else if (type == Constants.CAT_BUBBLE_THIRSTY)
    {
      Texture texture = (Texture) Resources.Load(this.RES_CAT_DIR + "cat" + (object) this.currentCatData.catId + "2");
      this.triggerIcon.image = texture;
      Texture image = (Texture) Resources.Load(this.ICON_BUBBLE_THIRSTY);
      this.iconBubble.image = image;
      ((OTObject) this.iconBubble).size = new Vector2(((OTObject) this.iconBubble).size.x, 75f);
      ((OTObject) this.iconBubble).size = new Vector2(75f, ((OTObject) this.iconBubble).size.y);
    }
    else if (type == Constants.CAT_BUBBLE_HUNGRY)
    {
      Texture texture = (Texture) Resources.Load(this.RES_CAT_DIR + "cat" + (object) this.currentCatData.catId + "2");
      this.triggerIcon.image = texture;
      Texture image = (Texture) Resources.Load(this.ICON_BUBBLE_HUNGRY);
      this.iconBubble.image = image;
      ((OTObject) this.iconBubble).size = new Vector2(((OTObject) this.iconBubble).size.x, 75f);
      ((OTObject) this.iconBubble).size = new Vector2(75f, ((OTObject) this.iconBubble).size.y);
    }
    else if (type == Constants.CAT_BUBBLE_ANGRY)
    {
      Texture texture = (Texture) Resources.Load(this.RES_CAT_DIR + "cat" + (object) this.currentCatData.catId + "0");
      this.triggerIcon.image = texture;
      Texture image = (Texture) Resources.Load(this.ICON_BUBBLE_ANGRY);
      this.iconBubble.image = image;
      ((OTObject) this.iconBubble).size = new Vector2(((OTObject) this.iconBubble).size.x, 75f);
      ((OTObject) this.iconBubble).size = new Vector2(75f, ((OTObject) this.iconBubble).size.y);
    }
    else
    {
      if (type != Constants.CAT_BUBBLE_STRONG)
        return;
      Texture texture = (Texture) Resources.Load(this.RES_CAT_DIR + "cat" + (object) this.currentCatData.catId + "0");
      this.triggerIcon.image = texture;
      Texture image = (Texture) Resources.Load(this.ICON_BUBBLE_STRONG);
      this.iconBubble.image = image;
      ((OTObject) this.iconBubble).size = new Vector2(((OTObject) this.iconBubble).size.x, 75f);
      ((OTObject) this.iconBubble).size = new Vector2(75f, ((OTObject) this.iconBubble).size.y);
      this.StartCoroutine_Auto(this.clearBubble(2));
    }
  }

  /// <summary>
  /// After the wait it resets to frame 0 and hides the bubble, unless another bubble was set since.
  /// </summary>
  private IEnumerator clearBubble(int time)
  {
    int count = this.bubbleCount;
    yield return (object) new WaitForSeconds((float) time);
    // Example: a heart call raises bubbleCount to 4, and this run keeps 4. A hungry call within
    // the two seconds raises it to 5, so this run ends here and the hungry bubble stays.
    if (count != this.bubbleCount)
      yield break;
    // Going back to frame 0 also ends the frame 1 pose that the heart bubble set.
    Texture texture = (Texture) Resources.Load(this.RES_CAT_DIR + "cat" + (object) this.currentCatData.catId + "0");
    this.triggerIcon.image = texture;
    ((OTObject) this.iconBubble).size = new Vector2(((OTObject) this.iconBubble).size.x, 0.0f);
    ((OTObject) this.iconBubble).size = new Vector2(0.0f, ((OTObject) this.iconBubble).size.y);
  }

  /// <summary>
  /// Status 2 stops currentCount from growing and the count restarts, so no random decision can
  /// steer the cat away from the bowl. The ±20 spread, from -20 to 19, keeps several cats from
  /// stacking on one spot.
  /// </summary>
  public virtual void callFood()
  {
    this.catStatus = 2;
    this.currentCount = 0;
    this.targetPos.x = this.areaCatFood.x + (float) UnityEngine.Random.Range(-20, 20);
    this.targetPos.y = this.areaCatFood.y;
  }

  /// <summary>
  /// Works like callFood, but aims at the water bowl near x -120, y -250, with the same random x
  /// spread.
  /// </summary>
  public virtual void callWater()
  {
    this.catStatus = 2;
    this.currentCount = 0;
    this.targetPos.x = this.areaCatWater.x + (float) UnityEngine.Random.Range(-20, 20);
    this.targetPos.y = this.areaCatWater.y;
  }

  /// <summary>
  /// Reads the live transform, so the value tracks the cat as it walks.
  /// </summary>
  public virtual float getCurrentPosY() => ((Component) this).transform.position.y;

  /// <summary>
  /// The bubble gets one less and the shadow one more than the cat, which keeps the three in the
  /// same order against each other whatever depth is passed.
  /// </summary>
  public virtual void setDepth(int depth)
  {
    ((OTObject) this.triggerIcon).depth = depth;
    ((OTObject) this.iconBubble).depth = depth - 1;
    ((OTObject) this.iconShadow).depth = depth + 1;
  }

  public virtual void Update()
  {
    // Status 0 is set by default and by clearData; both click handling and movement stop.
    if (this.catStatus == 0)
      return;
    // A click is reported in any nonzero status, even during a bowl trip.
    if (OT.Clicked((OTObject) this.triggerIcon) && this.cbFunc != null)
      this.cbFunc.Call(new object[] { (object) 1, (object) this.currentIndex });
    // moveAction is skipped on the frame a decision fires; walking toward the new target starts on
    // the next frame.
    if (this.currentCount >= this.countToDecide)
    {
      this.currentCount = 0;
      this.makeDecide();
      // Status 3 means the cat reached a bowl and then waited a full count. It goes back to
      // wandering and shows a heart, which clears after two seconds.
      if (this.catStatus == 3)
      {
        this.catStatus = 1;
        this.setBubble(Constants.CAT_BUBBLE_HEART);
      }
    }
    else
    {
      // Status 2 does not count, so the bowl trip can't be cut short; moveAction still runs in
      // every nonzero status.
      if (this.catStatus == 1 || this.catStatus == 3)
        ++this.currentCount;
      this.moveAction();
    }
    // While either axis is off target the cat rocks. Starting at rotation 0 and moving 0.2 per
    // frame, rotation reaches about 4 after 20 frames and the speed turns to -0.2. A negative
    // speed turns back once rotation lies between 300 and 356.
    if (!this.bIsReachX || !this.bIsReachY)
    {
      ((OTObject) this.triggerIcon).rotation = ((OTObject) this.triggerIcon).rotation + this.CAT_ROTATE_SPEED;
      if (!((double) ((OTObject) this.triggerIcon).rotation >= 100.0) && !((double) ((OTObject) this.triggerIcon).rotation < 4.0) && !((double) this.CAT_ROTATE_SPEED <= 0.0))
        this.CAT_ROTATE_SPEED *= -1f;
      else if (!((double) ((OTObject) this.triggerIcon).rotation <= 300.0) && !((double) ((OTObject) this.triggerIcon).rotation > 356.0) && !((double) this.CAT_ROTATE_SPEED >= 0.0))
        this.CAT_ROTATE_SPEED *= -1f;
    }
    else
    {
      ((OTObject) this.triggerIcon).rotation = 0.0f;
      // Arrival matters only in status 2, which becomes 3 so counting starts again. In status 1 or
      // 3, reaching the target just leaves the cat still until the next decision.
      if (this.catStatus != 2)
        return;
      this.catStatus = 3;
    }
  }

  /// <summary>
  /// Picks any point in the wandering area and leaves catStatus alone; Update handles the status
  /// change.
  /// </summary>
  private void makeDecide()
  {
    this.targetPos.x = UnityEngine.Random.Range(this.areaActiveMin.x, this.areaActiveMax.x);
    this.targetPos.y = UnityEngine.Random.Range(this.areaActiveMin.y, this.areaActiveMax.y);
  }

  private void moveAction()
  {
    // Each axis moves one unit per call and snaps to the target once one more step would reach or
    // pass it. From x 10.5 toward 9, the cat steps to 9.5, and since 8.5 is at or below 9 it snaps
    // to 9.
    if ((double) this.targetPos.x != (double) ((Component) this).transform.position.x)
    {
      this.bIsReachX = false;
      if ((double) this.targetPos.x < (double) ((Component) this).transform.position.x)
      {
        // Facing follows the x direction only; vertical movement never changes it.
        this.triggerIcon.flipHorizontal = true;
        ((Component) this).transform.position = new Vector3(((Component) this).transform.position.x - this.CAT_MOVE_SPEED, ((Component) this).transform.position.y, ((Component) this).transform.position.z);
        if ((double) ((Component) this).transform.position.x - (double) this.CAT_MOVE_SPEED <= (double) this.targetPos.x)
        {
          ((Component) this).transform.position = new Vector3((float) this.targetPos.x, ((Component) this).transform.position.y, ((Component) this).transform.position.z);
          this.bIsReachX = true;
        }
      }
      else if ((double) this.targetPos.x > (double) ((Component) this).transform.position.x)
      {
        this.triggerIcon.flipHorizontal = false;
        ((Component) this).transform.position = new Vector3(((Component) this).transform.position.x + this.CAT_MOVE_SPEED, ((Component) this).transform.position.y, ((Component) this).transform.position.z);
        if ((double) ((Component) this).transform.position.x + (double) this.CAT_MOVE_SPEED >= (double) this.targetPos.x)
        {
          ((Component) this).transform.position = new Vector3((float) this.targetPos.x, ((Component) this).transform.position.y, ((Component) this).transform.position.z);
          this.bIsReachX = true;
        }
      }
    }
    // If y is already on target, the method returns here and bIsReachY keeps its previous value.
    if ((double) this.targetPos.y == (double) ((Component) this).transform.position.y)
      return;
    this.bIsReachY = false;
    if ((double) this.targetPos.y < (double) ((Component) this).transform.position.y)
    {
      ((Component) this).transform.position = new Vector3(((Component) this).transform.position.x, ((Component) this).transform.position.y - this.CAT_MOVE_SPEED, ((Component) this).transform.position.z);
      if ((double) ((Component) this).transform.position.y - (double) this.CAT_MOVE_SPEED > (double) this.targetPos.y)
        return;
      ((Component) this).transform.position = new Vector3(((Component) this).transform.position.x, (float) this.targetPos.y, ((Component) this).transform.position.z);
      this.bIsReachY = true;
    }
    else
    {
      if ((double) this.targetPos.y <= (double) ((Component) this).transform.position.y)
        return;
      ((Component) this).transform.position = new Vector3(((Component) this).transform.position.x, ((Component) this).transform.position.y + this.CAT_MOVE_SPEED, ((Component) this).transform.position.z);
      if ((double) ((Component) this).transform.position.y + (double) this.CAT_MOVE_SPEED < (double) this.targetPos.y)
        return;
      ((Component) this).transform.position = new Vector3(((Component) this).transform.position.x, (float) this.targetPos.y, ((Component) this).transform.position.z);
      this.bIsReachY = true;
    }
  }
}
