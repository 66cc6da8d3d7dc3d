/*
 * Drives the cat panel of the game screen: the player's cat, the enemy cat, up to three little
 * cats with counters, the skill button, and the skill-ready, skill-launch and countdown
 * animations. init must run first, because it looks up every sprite and component the other
 * methods use. setData then loads the stage background and fills the little-cat slots from the
 * level's block-clear objectives. updateData counts those slots down as blocks of a colour are
 * cleared, and the remaining methods switch the skill, countdown and bonus visuals. Events go back
 * to the owner through cbFunc as a single integer code: 1 for a skill-button click, 2 when the
 * countdown starts and 3 when the skill animation ends.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class ui_Game_CatView : MonoBehaviour {
  string RES_NAME_USE_SKILL = "UI/Game/btnUseSkill";
  string RES_ADV_DIR = "UI/Advantage/";
  int POS_BASE_Y = 100;
  int POS_MY_CAT_X = -125;
  int POS_ENEMY_CAT_X = 125;
  /// <summary>
  /// Owner's callback, invoked with a one-element array holding an event code; every call site in
  /// this class checks it for null, so leaving it unset drops the events silently.
  /// </summary>
  public ICallable cbFunc;

  public GameObject uiHandler;
  public GameObject uiMyCat;
  public GameObject uiEnemyCat;
  public GameObject uiLittleCat0;
  public GameObject uiLittleCatNumber0;
  public GameObject uiLittleCat1;
  public GameObject uiLittleCatNumber1;
  public GameObject uiLittleCat2;
  public GameObject uiLittleCatNumber2;

  OTSprite background;

  uiItem_CatMove actorMyCat;
  uiItem_CatMove actorEnemyCat;
  uiItem_CatMove actorLittleCat0;
  uiItem_NumIcon2 actorLittleCatNumber0;
  uiItem_CatMove actorLittleCat1;
  uiItem_NumIcon2 actorLittleCatNumber1;
  uiItem_CatMove actorLittleCat2;
  uiItem_NumIcon2 actorLittleCatNumber2;
  OTSprite btnUseSkill;

  OTAnimatingSprite aniCatSkillReady;
  OTAnimatingSprite aniCatSkillLaunch;
  /// <summary>
  /// Set by activeSkill and cleared by useSkillEffect; Update reports button clicks only while this
  /// is true.
  /// </summary>
  bool bIsSkillActive = false;

  OTAnimatingSprite aniCountDown;

  OTSprite iconBonusFlag;

  GameLevelData levelData;

  /// <summary>
  /// Colour code and remaining count for each little-cat slot, filled by setData and decremented by
  /// updateData; a slot whose count is 0 never matches in updateData.
  /// </summary>
  int catCode0=0;
  int catNumber0=0;

  int catCode1=0;
  int catNumber1=0;

  int catCode2=0;
  int catNumber2=0;

  /// <summary>
  /// Caches every actor component and finds the scene sprites by name, leaving all of them hidden.
  /// The little cats are placed once with id 10000 at x 65, 185 and 25 (the enemy x of 125 minus
  /// 60, plus 60 and minus 100), so they exist hidden until setData re-inits them.
  /// </summary>
  public virtual void init () {

    // Actor
    actorMyCat = (uiItem_CatMove) uiMyCat.GetComponent(typeof(uiItem_CatMove));
    actorEnemyCat = (uiItem_CatMove) uiEnemyCat.GetComponent(typeof(uiItem_CatMove));

    actorLittleCat0 = (uiItem_CatMove) uiLittleCat0.GetComponent(typeof(uiItem_CatMove));
    actorLittleCat0.init(10000,POS_ENEMY_CAT_X-60,POS_BASE_Y);
    actorLittleCat0.setHide();

    actorLittleCat1 = (uiItem_CatMove) uiLittleCat1.GetComponent(typeof(uiItem_CatMove));
    actorLittleCat1.init(10000,POS_ENEMY_CAT_X+60,POS_BASE_Y);
    actorLittleCat1.setHide();

    actorLittleCat2 = (uiItem_CatMove) uiLittleCat2.GetComponent(typeof(uiItem_CatMove));
    actorLittleCat2.init(10000,POS_ENEMY_CAT_X-100,POS_BASE_Y+40);
    actorLittleCat2.setHide();   

    actorLittleCatNumber0 = (uiItem_NumIcon2) uiLittleCatNumber0.GetComponent(typeof(uiItem_NumIcon2));
    actorLittleCatNumber0.init("ICON_LittleCatNumber0");
    actorLittleCatNumber0.setHide();

    actorLittleCatNumber1 = (uiItem_NumIcon2) uiLittleCatNumber1.GetComponent(typeof(uiItem_NumIcon2));
    actorLittleCatNumber1.init("ICON_LittleCatNumber1");
    actorLittleCatNumber1.setHide();


    actorLittleCatNumber2 = (uiItem_NumIcon2) uiLittleCatNumber2.GetComponent(typeof(uiItem_NumIcon2));
    actorLittleCatNumber2.init("ICON_LittleCatNumber2");
    actorLittleCatNumber2.setHide();

    // Background init 
    background = (OTSprite) GameObject.Find("Background_CatView").GetComponent(typeof(OTSprite));
    // The background stays invisible until setData loads the stage image.
    background.alpha = 0;

    // Buttons
    btnUseSkill = (OTSprite) GameObject.Find("BTN_UseSkill").GetComponent(typeof(OTSprite));

    // Icons
    iconBonusFlag = (OTSprite) GameObject.Find("ICON_BonusFlag").GetComponent(typeof(OTSprite));
    iconBonusFlag.alpha = 0;

    // Animations
    aniCatSkillReady = (OTAnimatingSprite) GameObject.Find("ANI_CatSkillReady").GetComponent(typeof(OTAnimatingSprite));
    aniCatSkillReady.alpha = 0;
    aniCatSkillReady.Stop();

    aniCatSkillLaunch = (OTAnimatingSprite) GameObject.Find("ANI_CatSkillLaunch").GetComponent(typeof(OTAnimatingSprite));
    aniCatSkillLaunch.alpha = 0;
    aniCatSkillLaunch.Stop();

    aniCountDown = (OTAnimatingSprite) GameObject.Find("ANI_CountDown").GetComponent(typeof(OTAnimatingSprite));
    aniCountDown.alpha = 0;
    aniCountDown.Stop();

  }

  /// <summary>
  /// Loads the current adventure stage image and fades in both main cats. It then hides all three
  /// slots, so cats from a previous level do not stay on screen before the objectives are read.
  /// </summary>
  public virtual void setData (GameLevelData data) {
    levelData = data;

    // Cat Init
    background.image = Resources.Load(RES_ADV_DIR+DataStore.currentAdvStageData.stageImage) as Texture;
    background.alpha = 1;

    actorMyCat.init(DataStore.userCollectCatData.setCatId,POS_MY_CAT_X,POS_BASE_Y);  
    actorMyCat.actionCatFadeIn(0,1,0.02f,Constants.CAT_FACE_NORMAL);

    actorEnemyCat.init(DataStore.currentEnemyCat,POS_ENEMY_CAT_X,POS_BASE_Y);  
    actorEnemyCat.actionCatFadeInThenNormal(0,1,0.02f);  

    actorLittleCat0.setHide();
    actorLittleCatNumber0.setHide();

    actorLittleCat1.setHide();
    actorLittleCatNumber1.setHide();

    actorLittleCat2.setHide();
    actorLittleCatNumber2.setHide();


    int size = levelData.objectList.length;
    // Only objectives of the block-clear type produce little cats; the j-th colour entry goes to
    // slot j, and the switch ignores entries past the third.
    for (int i=0;i<size;i++)
    {
      MissionObjectData objectUnit = levelData.objectList[i] as MissionObjectData;
      if (objectUnit.objectType == Constants.GAME_OBJECT_TYPE_BLOCK_CLEAR)
      {
        int blockCount = objectUnit.objectValue.length;
        for (int j=0;j<blockCount;j++)
        {
          BlockDictData blockUnit = objectUnit.objectValue[j] as BlockDictData;
          switch (j)
          {
            case 0:
              catCode0 = blockUnit.code;
              catNumber0 = blockUnit.number;
              // The slot's actor id is 90000 plus the block code, so code 3 gives 90003; the
              // position repeats the one used in init.
              actorLittleCat0.init(90000+catCode0,POS_ENEMY_CAT_X-60,POS_BASE_Y);
              actorLittleCat0.actionCatFadeInThenNormal(0,1,0.02f);
              actorLittleCatNumber0.setNumber(catNumber0,true);
            break;

            case 1:
              catCode1 = blockUnit.code;
              catNumber1 = blockUnit.number;
              actorLittleCat1.init(90000+catCode1,POS_ENEMY_CAT_X+60,POS_BASE_Y);
              actorLittleCat1.actionCatFadeInThenNormal(0,1,0.02f);
              actorLittleCatNumber1.setNumber(catNumber1,true);
            break;

            case 2:
              catCode2 = blockUnit.code;
              catNumber2 = blockUnit.number;
              actorLittleCat2.init(90000+catCode2,POS_ENEMY_CAT_X-100,POS_BASE_Y+40);
              actorLittleCat2.actionCatFadeInThenNormal(0,1,0.02f);
              actorLittleCatNumber2.setNumber(catNumber2,true);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Shows the button's "On" image and loops the ready animation until useSkillEffect turns both
  /// off.
  /// </summary>
  public virtual void activeSkill () {
    bIsSkillActive = true;
    btnUseSkill.image = Resources.Load(RES_NAME_USE_SKILL+"On") as Texture;
    aniCatSkillReady.alpha = 1;
    aniCatSkillReady.PlayLoop();
  }

  /// <summary>
  /// Handles one cleared block of the given colour. The first slot in the order 0, 1, 2 whose code
  /// matches and that still has a count takes the decrement, so two slots with the same colour
  /// empty one after the other. Example: slot 0 has colour 2 and count 1; a colour-2 clear drops it
  /// to 0, the cat fades out with a sad face and its counter hides, and later colour-2 clears fall
  /// through to slots 1 and 2.
  /// </summary>
  public virtual void updateData (int color) {
    if (catCode0==color && catNumber0 > 0)
    {
      catNumber0--;
      actorLittleCatNumber0.setNumber(catNumber0,true);
      actorLittleCat0.actionCatShake();
      if (catNumber0 <= 0)   
      {
        actorLittleCat0.actionCatFadeIn(1,0,-0.05f,Constants.CAT_FACE_SAD);
        actorLittleCatNumber0.setHide();
      }
    }
    else if (catCode1==color && catNumber1 > 0)
    {
      catNumber1--;
      actorLittleCatNumber1.setNumber(catNumber1,true);
      actorLittleCat1.actionCatShake();
      if (catNumber1 <= 0)  
      {
        actorLittleCat1.actionCatFadeIn(1,0,-0.05f,Constants.CAT_FACE_SAD);
        actorLittleCatNumber1.setHide();
      }
    }
    else if (catCode2==color && catNumber2 > 0)
    {
      catNumber2--;
      actorLittleCatNumber2.setNumber(catNumber2,true);
      actorLittleCat2.actionCatShake();
      if (catNumber2 <= 0)
      {
        actorLittleCat2.actionCatFadeIn(1,0,-0.05f,Constants.CAT_FACE_SAD);
        actorLittleCatNumber2.setHide();
      }
    }
  }

  public virtual void activeCountDown() {
    // Alpha serves as the running flag, so repeat calls neither restart the loop nor send event 2
    // again.
    if (aniCountDown.alpha == 1) return;
    aniCountDown.alpha = 1;
    aniCountDown.PlayLoop();
    if (cbFunc!=null) cbFunc.Call(new object[]{2});
  }

  public virtual void disableCountDown() {
    aniCountDown.alpha = 0;
    aniCountDown.Stop();
  }

  public virtual void activeBigCatDown() {
    // The bonus flag's alpha keeps the enemy cat from fading out twice.
    if (iconBonusFlag.alpha == 1) return;
    iconBonusFlag.alpha = 1;
    actorEnemyCat.actionCatFadeIn(1,0,-0.05f,Constants.CAT_FACE_SAD);
  }

  public virtual void useSkillEffect() {
    bIsSkillActive = false;
    btnUseSkill.image = Resources.Load(RES_NAME_USE_SKILL+"Off") as Texture;
    aniCatSkillReady.alpha = 0;
    aniCatSkillReady.Stop();

    actorMyCat.setCatFace(Constants.CAT_FACE_HAPPY);

    aniCatSkillLaunch.alpha = 1;
    // The handler is set before playback, so the finish restores the normal face, hides the launch
    // sprite and sends event 3.
    aniCatSkillLaunch.onAnimationFinish = owner => onSkillEffectFinish();
    aniCatSkillLaunch.animation.fps=12;
    // The hundreds digit of the player's cat id picks the colour. For example, 1203 / 100 = 12 and
    // 12 % 10 = 2, which plays green. Digits outside 1 to 5 start no animation.
    switch (DataStore.userCollectCatData.setCatId/100%10)
    {
      case 1:
        aniCatSkillLaunch.PlayOnce("CatSkill_Red");
      break;
      case 2:
        aniCatSkillLaunch.PlayOnce("CatSkill_Green");
      break;
      case 3:
        aniCatSkillLaunch.PlayOnce("CatSkill_Orange");
      break;
      case 4:
        aniCatSkillLaunch.PlayOnce("CatSkill_Purple");
      break;
      case 5:
        aniCatSkillLaunch.PlayOnce("CatSkill_Yellow");
      break;
    }

  }

  public virtual void Update() {
    // The click becomes event 1 only while the skill is active; at other times the button stays
    // visible but clicking it does nothing.
    if (OT.Clicked(btnUseSkill) && bIsSkillActive && cbFunc!=null) cbFunc.Call(new object[]{1});
  }

  /// <summary>
  /// Runs from the launch animation's finish handler and returns the panel to its idle look.
  /// </summary>
  void onSkillEffectFinish () {
    actorMyCat.setCatFace(Constants.CAT_FACE_NORMAL);
    aniCatSkillLaunch.alpha=0;
    if (cbFunc!=null) cbFunc.Call(new object[]{3});
  }

  public virtual void Main() {}

}
