/*
 * Drives the decorate banner. init finds the save button and the time text and moves uiHandler up
 * by BASE_SCREEN_HEIGHT; setTime fills in the text and setSaveBtn shows or hides the save button
 * through its alpha.
 */
using Boo.Lang;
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
    Vector3 position1 = this.uiHandler.transform.position;
    position1.y += Constants.BASE_SCREEN_HEIGHT;
    this.uiHandler.transform.position = position1;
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
    // Hiding the button only sets alpha to 0, so this alpha check is what ignores clicks on it
    // while hidden.
    if (!OT.Clicked((OTObject) this.btnSave) || !((double) this.btnSave.alpha == 1.0) || this.cbFunc == null)
      return;
    this.cbFunc.Call(new object[] { (object) 1 });
  }
}
