/*
 * Shows the battle score panel. setData stores the earned and bonus scores and starts a coroutine
 * that waits 1 second, then shows earned, bonus and their sum at 0.2 second steps. bIsShowing
 * blocks both buttons until the sum appears, and init must run before setData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class ui_Game_ResultBattle : MonoBehaviour
{
    public ICallable cbFunc;

    public GameObject uiHandler;

    public GameObject uiBattleScroeEarn;

    private uiItem_NumIcon6 actorBattleScroeEarn;

    public GameObject uiBattleScroeBonus;

    private uiItem_NumIcon6 actorBattleScroeBonus;

    public GameObject uiBattleScroeTotal;

    private uiItem_NumIcon6 actorBattleScroeTotal;

    private OTSprite btnClose;

    private OTSprite btnShare;

    private int tempScoreEarn;

    private int tempScoreBonus;

    private bool bIsShowing;

    /// <summary>
    /// Moves uiHandler left by one base screen width, so calling init twice shifts the panel twice.
    /// </summary>
    public virtual void init()
    {
        actorBattleScroeEarn = (uiItem_NumIcon6)uiBattleScroeEarn.GetComponent(typeof(uiItem_NumIcon6));
        actorBattleScroeEarn.init("ICON_BattleScoreEarn");
        actorBattleScroeBonus = (uiItem_NumIcon6)uiBattleScroeBonus.GetComponent(typeof(uiItem_NumIcon6));
        actorBattleScroeBonus.init("ICON_BattleScoreBonus");
        actorBattleScroeTotal = (uiItem_NumIcon6)uiBattleScroeTotal.GetComponent(typeof(uiItem_NumIcon6));
        actorBattleScroeTotal.init("ICON_BattleScoreTotal");
        btnClose = OT.ObjectByName("BTN_CloseResultBattle") as OTSprite;
        btnShare = OT.ObjectByName("BTN_ShareResultBattle") as OTSprite;
        var position = uiHandler.transform.position;
        position.x = position.x - Constants.BASE_SCREEN_WIDTH;
        uiHandler.transform.position = position;
    }

    public virtual void setData(int scoreEarn, int scoreBonus)
    {
        bIsShowing = true;
        tempScoreEarn = scoreEarn;
        tempScoreBonus = scoreBonus;
        StartCoroutine_Auto(showData());
    }

    private IEnumerator showData()
    {
        yield return new WaitForSeconds(1f);
        actorBattleScroeEarn.setNumber(tempScoreEarn, false);
        yield return new WaitForSeconds(0.2f);
        actorBattleScroeBonus.setNumber(tempScoreBonus, false);
        yield return new WaitForSeconds(0.2f);
        // The total is computed here rather than passed in; for example, earn 120 and bonus 30
        // show 150.
        actorBattleScroeTotal.setNumber(tempScoreEarn + tempScoreBonus, false);
        bIsShowing = false;
    }

    /// <summary>
    /// Close calls cbFunc with {0, 0} and share with {1, 0}. A close click during the reveal
    /// returns early, so a share click in the same frame is not checked.
    /// </summary>
    public virtual void Update()
    {
        if (OT.Clicked(btnClose))
        {
            if (bIsShowing)
            {
                return;
            }

            if (cbFunc != null)
            {
                cbFunc.Call(new object[2] { 0, 0 });
            }
        }

        if (OT.Clicked(btnShare))
        {
            if (bIsShowing)
            {
                return;
            }

            if (cbFunc != null)
            {
                cbFunc.Call(new object[2] { 1, 0 });
            }
        }
    }
}
