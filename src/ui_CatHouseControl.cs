/*
 * Runs the cat house control bar. init looks up the buttons and the food and water icons by name,
 * then calls setData. setData reduces DataStore.userCollectCatData's food and water by one unit
 * per whole six hours since their stored times and shows the icon for each remaining level. Update
 * turns each button click into a cbFunc call.
 */
using Boo.Lang;
using System;
using UnityEngine;

public class ui_CatHouseControl : MonoBehaviour
{
  private string CAT_FOOD_ICON;
  private string CAT_WATER_ICON;
  public ICallable cbFunc;
  public GameObject uiHandler;
  private OTSprite btnClose;
  private OTSprite btnDecorate;
  private OTSprite btnClean;
  private OTSprite btnCollect;
  private OTSprite btnCamera;
  private OTSprite btnAddCatFood;
  private OTSprite btnAddCatWater;
  private OTSprite iconCatFood;
  private OTSprite iconCatWater;

  public ui_CatHouseControl()
  {
    this.CAT_FOOD_ICON = "UI/CatHouse/iconCatFood";
    this.CAT_WATER_ICON = "UI/CatHouse/iconCatWater";
  }

  public virtual void init()
  {
    this.btnClose = OT.ObjectByName("BTN_CloseCatHouse") as OTSprite;
    this.btnDecorate = OT.ObjectByName("BTN_DecorateCatField") as OTSprite;
    this.btnClean = OT.ObjectByName("BTN_CleanCatField") as OTSprite;
    this.btnCollect = OT.ObjectByName("BTN_CollectCatField") as OTSprite;
    this.btnCamera = OT.ObjectByName("BTN_Camera") as OTSprite;
    this.btnAddCatFood = OT.ObjectByName("BTN_AddCatFood") as OTSprite;
    this.btnAddCatWater = OT.ObjectByName("BTN_AddCatWater") as OTSprite;
    this.iconCatFood = OT.ObjectByName("ICON_CatFoodStatus") as OTSprite;
    this.iconCatWater = OT.ObjectByName("ICON_CatWaterStatus") as OTSprite;
    this.setData();
  }

  public virtual void setData()
  {
    // Current time as seconds since the Unix epoch in UTC; addFoodTime and addWaterTime are
    // compared against it as epoch seconds too.
    double totalSeconds = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
    // Whole periods of 21600 seconds (six hours) since the last counted time: 50,000 seconds gives
    // 2, and the remaining 6,800 seconds count toward the next unit.
    int foodSlot = (int) ((totalSeconds - (double) DataStore.userCollectCatData.addFoodTime) / 21600.0);
    // addFoodTime moves on by the whole periods taken, so calling setData again does not count
    // the same hours a second time.
    DataStore.userCollectCatData.numFood = DataStore.userCollectCatData.numFood - foodSlot;
    // The level never drops below 0, but addFoodTime still moves on, so time spent empty is not
    // charged later.
    if (DataStore.userCollectCatData.numFood <= 0)
      DataStore.userCollectCatData.numFood = 0;
    DataStore.userCollectCatData.addFoodTime = DataStore.userCollectCatData.addFoodTime + 21600.0 * (double) foodSlot;
    // The icon name ends in the level, so a level of 2 loads UI/CatHouse/iconCatFood2.
    this.iconCatFood.image = (Texture) Resources.Load(this.CAT_FOOD_ICON + (object) DataStore.userCollectCatData.numFood);
    int waterSlot = (int) ((totalSeconds - (double) DataStore.userCollectCatData.addWaterTime) / 21600.0);
    DataStore.userCollectCatData.numWater = DataStore.userCollectCatData.numWater - waterSlot;
    if (DataStore.userCollectCatData.numWater <= 0)
      DataStore.userCollectCatData.numWater = 0;
    DataStore.userCollectCatData.addWaterTime = DataStore.userCollectCatData.addWaterTime + 21600.0 * (double) waterSlot;
    this.iconCatWater.image = (Texture) Resources.Load(this.CAT_WATER_ICON + (object) DataStore.userCollectCatData.numWater);
  }

  /// <summary>
  /// Codes, each sent with a second value of 0: close 0, add food 1, add water 2, clean 3, collect
  /// 4, decorate 5, camera 6. Each button is checked on its own, so one frame can send several
  /// calls.
  /// </summary>
  public virtual void Update()
  {
    if (OT.Clicked((OTObject) this.btnClose) && this.cbFunc != null)
      this.cbFunc.Call(new object[] { (object) 0, (object) 0 });
    if (OT.Clicked((OTObject) this.btnDecorate) && this.cbFunc != null)
      this.cbFunc.Call(new object[] { (object) 5, (object) 0 });
    if (OT.Clicked((OTObject) this.btnClean) && this.cbFunc != null)
      this.cbFunc.Call(new object[] { (object) 3, (object) 0 });
    if (OT.Clicked((OTObject) this.btnCollect) && this.cbFunc != null)
      this.cbFunc.Call(new object[] { (object) 4, (object) 0 });
    if (OT.Clicked((OTObject) this.btnCamera) && this.cbFunc != null)
      this.cbFunc.Call(new object[] { (object) 6, (object) 0 });
    if (OT.Clicked((OTObject) this.btnAddCatFood) && this.cbFunc != null)
      this.cbFunc.Call(new object[] { (object) 1, (object) 0 });
    if (OT.Clicked((OTObject) this.btnAddCatWater) && this.cbFunc != null)
      this.cbFunc.Call(new object[] { (object) 2, (object) 0 });
  }
}
