using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

public class ui_CatHouseDecorateBanner : MonoBehaviour
{
  public ICallable cbFunc;
  public GameObject uiHandler;
  private OTSprite btnSave;
  private TextMesh textDecorateTimeLimit;

  public virtual void init()
  {
    this.btnSave = OT.ObjectByName("BTN_CatHouseDecorateSave") as OTSprite;
    this.textDecorateTimeLimit = (TextMesh) GameObject.Find("TEXT_DecorateTimeLimit").GetComponent(typeof (TextMesh));
    // Moves the banner up by one full screen height each time init runs.
    float y1 = this.uiHandler.transform.position.y + (float) Constants.BASE_SCREEN_HEIGHT;
    Vector3 position1 = this.uiHandler.transform.position;
    position1.y = y1;
    Vector3 vector3 = position1;
    this.uiHandler.transform.position = vector3;
  }

  public virtual void setTime(string timeStr) => this.textDecorateTimeLimit.text = timeStr;

  public virtual void setSaveBtn(bool show)
  {
    if (show)
      this.btnSave.alpha = 1f;
    else
      this.btnSave.alpha = 0.0f;
  }

  public virtual void Update()
  {
    // A hidden save button (alpha 0) ignores clicks. The exact 1.0 check holds because setSaveBtn
    // only ever writes 1 or 0.
    if (!OT.Clicked((OTObject) this.btnSave) || !((double) this.btnSave.alpha == 1.0) || RuntimeServices.EqualityOperator((object) this.cbFunc, (object) null))
      return;
    this.cbFunc.Call(new object[] { (object) 1 });
  }
}
