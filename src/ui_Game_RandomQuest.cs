/*
 * Shows a random-quest panel: the game's limit (time or steps) with its value, plus a request to
 * reach a score or clear blocks of one colour, with a progress counter. init caches the sprites
 * and text meshes and must run first. setData shows the background and an intro text; two seconds
 * later a coroutine fills in the icons and reports event 1 through cbFunc. updateData refreshes
 * the limit or progress text while the panel is visible. showResult hides everything except a
 * success or fail image, animates it, and reports event 2 after five seconds.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;

[System.Serializable]
public class ui_Game_RandomQuest : MonoBehaviour {

  /// <summary>
  /// Pixel size applied to the result image in showResult.
  /// </summary>
  int RESULT_SIZE_X = 284;
  int RESULT_SIZE_Y = 177;
  
  string RES_DIR = "UI/RandomQuest/";
  string BLOCK_RES_DIR = "UI/Block/";
  string ICON_STEP = "iconTypeStep";
  string ICON_TIME = "iconTypeTime";
  string ICON_SCORE = "iconScore";
  string ICON_SUCCESS = "iconRandomQuestSuccess";
  string ICON_FAIL = "iconRandomQuestFail";

  public ICallable cbFunc;

  public GameObject uiHandler;
  public GameObject objResult;

  OTSprite background;
  OTSprite iconRequest;
  OTSprite iconType;
  OTSprite iconResult;

  TextMesh textDescription;
  TextMesh textProgress;
  TextMesh textType;

  /// <summary>
  /// Quest values kept by setData for the delayed coroutine and for building the progress text.
  /// </summary>
  int mainType=0;
  int mainValue=0;
  int requestType=0;
  int requestColor=0;
  int requestValue=0;

  /// <summary>
  /// Finds the sprites through OT by name and the text meshes as children of uiHandler.
  /// </summary>
  public virtual void init (bool scaleBase) {
    background = OT.ObjectByName("Background_RandomQuest") as OTSprite;
    iconRequest = OT.ObjectByName("ICON_QuestRequestRequest") as OTSprite;
    iconType = OT.ObjectByName("ICON_QuestRequestType") as OTSprite;
    iconResult = OT.ObjectByName("ICON_RandomQuestResult") as OTSprite;
    textDescription = (TextMesh) uiHandler.transform.Find("TEXT_RandomQuestDescription").GetComponent(typeof(TextMesh));
    textProgress = (TextMesh) uiHandler.transform.Find("TEXT_RandomQuestProgress").GetComponent(typeof(TextMesh));
    textType = (TextMesh) uiHandler.transform.Find("TEXT_RandomQuestType").GetComponent(typeof(TextMesh));
  }

  /// <summary>
  /// Setting the background alpha to 0 also makes updateData ignore any later updates.
  /// </summary>
  public virtual void setHide () {
    background.alpha = 0;
    iconRequest.alpha = 0;
    iconType.alpha = 0;
    iconResult.alpha = 0;

    textDescription.text = string.Empty;
    textProgress.text= string.Empty;
    textType.text= string.Empty;

  }

  public virtual void setData (int type,int typeValue, int questType,int questValue,int questColor) {

    background.alpha = 1;

    mainType = type;
    mainValue = typeValue;
    requestType = questType;
    requestValue = questValue;
    requestColor = questColor;

    // The intro text sits at y 240 during the two-second wait and moves to 265 once the request is
    // shown.
    textDescription.transform.position = new Vector3(textDescription.transform.position.x, 240, textDescription.transform.position.z);
    textDescription.text = "喵~只要滿足喵喵我的\n需求, 喵就幫你消除一\n些方塊~喵~";

    // setHide does not stop this coroutine, so the icons still appear if the panel is hidden
    // within the two seconds.
    StartCoroutine(waitSecAndResponse());

  }

  private IEnumerator waitSecAndResponse()
  {

    yield return new WaitForSeconds(2);

    textType.text = mainValue.ToString();
    iconType.alpha = 1;

    // Only time and step limits set an icon image; any other type keeps the previous image but
    // still shows the icon and the value.
    if (mainType == Constants.GAME_MAIN_TYPE_TIME){
      iconType.image = Resources.Load(RES_DIR+ICON_TIME) as Texture;
      // Width and height are set in two separate assignments, giving 60 by 50.
      iconType.size = new Vector2(60, iconType.size.y);
      iconType.size = new Vector2(iconType.size.x, 50);
    }
    else if (mainType == Constants.GAME_MAIN_TYPE_STEP){
      iconType.image = Resources.Load(RES_DIR+ICON_STEP) as Texture;
      iconType.size = new Vector2(60, iconType.size.y);
      iconType.size = new Vector2(iconType.size.x, 50);
    }

    iconRequest.alpha = 1;
    if (requestType == Constants.GAME_OBJECT_TYPE_SCORE){

      iconRequest.image = Resources.Load(RES_DIR+ICON_SCORE) as Texture;
      iconRequest.size = new Vector2(iconRequest.size.x, 40);
      iconRequest.size = new Vector2(40, iconRequest.size.y);

      textProgress.text = "0/"+requestValue.ToString();
      textDescription.text = "獲取指定分數";

    }else if (requestType == Constants.GAME_OBJECT_TYPE_BLOCK_CLEAR){

      // Colours 1 to 5 map to block images; any other value keeps the previous image.
      switch (requestColor)
      {
        case 1:
          iconRequest.image = Resources.Load(BLOCK_RES_DIR+"red") as Texture;
        break;
        case 2:
          iconRequest.image = Resources.Load(BLOCK_RES_DIR+"green") as Texture;
        break;
        case 3:
          iconRequest.image = Resources.Load(BLOCK_RES_DIR+"orange") as Texture;
        break;
        case 4:
          iconRequest.image = Resources.Load(BLOCK_RES_DIR+"purple") as Texture;
        break;
        case 5:
          iconRequest.image = Resources.Load(BLOCK_RES_DIR+"yellow") as Texture;
        break;
      }

      iconRequest.size = new Vector2(iconRequest.size.x, 40);
      iconRequest.size = new Vector2(40, iconRequest.size.y);

      textProgress.text = "0/"+requestValue.ToString();
      textDescription.text = "收集指定方塊";

    }

    textDescription.transform.position = new Vector3(textDescription.transform.position.x, 265, textDescription.transform.position.z);

    if (cbFunc!=null) cbFunc.Call(new object[]{1});

  }

  /// <summary>
  /// Type 1 replaces the limit value. Type 2 treats data as the amount still needed, so
  /// requestValue 20 with data 15 shows 5/20. Type 3 shows data as the amount reached, for example
  /// 12/20. Any other type changes nothing.
  /// </summary>
  public virtual void updateData (int type,int data) {
    if (background.alpha == 0) return;
    if (type==1){

      textType.text = data.ToString();

    }else if (type==2){

      textProgress.text = (requestValue - data).ToString()+"/"+requestValue.ToString();

    }else if (type==3){

      textProgress.text = data.ToString()+"/"+requestValue.ToString();


    }
  }

  public virtual void showResult (bool result) {

    this.setHide();

    iconResult.alpha = 1;

    if (result) 
      iconResult.image = Resources.Load(RES_DIR+ICON_SUCCESS) as Texture;
    else
      iconResult.image = Resources.Load(RES_DIR+ICON_FAIL) as Texture;

    iconResult.size = new Vector2(RESULT_SIZE_X, iconResult.size.y);
    iconResult.size = new Vector2(iconResult.size.x, RESULT_SIZE_Y);

    // The image starts at 1.5 scale on x and y and tweens back to 1 over one second.
    objResult.transform.localScale = new Vector3(1.5f, objResult.transform.localScale.y, objResult.transform.localScale.z);
    objResult.transform.localScale = new Vector3(objResult.transform.localScale.x, 1.5f, objResult.transform.localScale.z);

    iTween.ScaleTo(objResult,new Hashtable{{"x",1},{"y",1},{"time",1}});

    StartCoroutine(waitResultSecAndResponse());

  }

  private IEnumerator waitResultSecAndResponse(){
    yield return new WaitForSeconds(5);
    // Event 2 after five seconds tells the owner the result has been displayed.
    cbFunc.Call(new object[]{2});
  }

  public virtual void Main(){}

}
