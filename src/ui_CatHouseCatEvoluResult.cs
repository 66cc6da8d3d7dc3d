/*
 * Plays an evolution animation, reports the outcome, and on success shows the new cat. setResult
 * stores the outcome, sets the panel's y to 0, and starts both the looping effect and a
 * three-second timer. onPlayFinish then calls cbFunc with 1 for success or 4 for failure.
 * setResultData loads and shows the result screen, and after that Update turns close and share
 * clicks into callbacks 2 and 3.
 */
using System.Collections;
using UnityEngine;

[System.Serializable] public class ui_CatHouseCatEvoluResult : MonoBehaviour
{
    private string RES_EVOLU_SUCCESS = "UI/CatHouseInfo/iconEvoluSuccess";
    private string RES_EVOLU_FAILURE = "UI/CatHouseInfo/iconEvoluFailure";
    private string RES_CAT_DIR = "CAT/";

    public Boo.Lang.ICallable cbFunc;

    public GameObject uiHandler;

    private OTSprite iconResult;
    private OTAnimatingSprite effect;
    private int result;
    private OTSprite background;
    private OTSprite iconNewCat;
    private OTSprite btnCloseNewCat;
    private OTSprite btnShare;
    private bool bIsFading;
    /// <summary>
    /// Set by setResultData and cleared by setResult; the close and share buttons react only while
    /// it is true.
    /// </summary>
    private bool bIsShowing;
    private bool bIsPlaying;

    public virtual void init()
    {
        effect = OT.ObjectByName("ANI_CatEvoluing") as OTAnimatingSprite;
        // The effect is a loop, so the finish callback and the three second timer can both call
        // onPlayFinish; bIsPlaying lets only the first of them report.
        effect.numberOfPlays = 5;
        effect.onAnimationFinish = owner => onPlayFinish();

        iconResult = OT.ObjectByName("ICON_CatEvoluResult") as OTSprite;
        iconResult.alpha = 0;

        bIsPlaying = false;
        effect.alpha = 0;

        background = OT.ObjectByName("ANI_CatEvoluResultBackground") as OTAnimatingSprite;
        iconNewCat = OT.ObjectByName("ICON_NewCat") as OTSprite;
        btnCloseNewCat = OT.ObjectByName("BTN_CloseCatGet") as OTSprite;
        btnShare = OT.ObjectByName("BTN_ShareCatGet") as OTSprite;

        background.alpha = 0;
        iconNewCat.alpha = 0;
        btnCloseNewCat.alpha = 0;
        btnShare.alpha = 0;
    }

    public virtual void setResult(int showResult)
    {
        // Hides anything left over from an earlier result before the new animation starts.
        background.alpha = 0;
        iconNewCat.alpha = 0;
        iconResult.alpha = 0;
        btnCloseNewCat.alpha = 0;
        btnShare.alpha = 0;
        bIsShowing = false;

        var heightValue = 0;
        var pos = uiHandler.transform.position;
        pos.y = heightValue;
        uiHandler.transform.position = pos;

        result = showResult;

        effect.alpha = 1;
        bIsPlaying = true;
        effect.PlayLoop();
        StartCoroutine(waitSecThenResult());
    }

    IEnumerator waitSecThenResult()
    {
        yield return new WaitForSeconds(3);
        onPlayFinish();
    }

    void onPlayFinish()
    {
        if (!bIsPlaying) return;
        bIsPlaying = false;
        effect.alpha = 0;

        // Any result other than 0 or 1 ends the animation without a callback.
        if (result == 1)
        {
            if (cbFunc != null)
                cbFunc.Call(new object[] { result });
        }
        else if (result == 0)
        {
            if (cbFunc != null)
                cbFunc.Call(new object[] { 4 });
        }
    }

    public virtual void setResultData(int catId)
    {
        background.alpha = 1;
        iconResult.alpha = 1;
        iconNewCat.alpha = 1;
        btnCloseNewCat.alpha = 1;
        btnShare.alpha = 1;

        // The texture path is the cat id followed by a trailing 0, so catId 12 loads "CAT/cat120".
        iconNewCat.image = (Texture)Resources.Load(RES_CAT_DIR + "cat" + catId + "0");

        bIsShowing = true;
    }

    public virtual void Update()
    {
        // Clicks count only while the result screen is shown; close sends {2} and share sends {3}.
        if (OT.Clicked(btnCloseNewCat) && bIsShowing)
        {
            if (cbFunc != null)
                cbFunc.Call(new object[] { 2 });
        }

       if (OT.Clicked(btnShare) && bIsShowing)
        {
            if (cbFunc != null)
                cbFunc.Call(new object[] { 3 });
        }
    }

    public virtual void Main()
    {

    }
}
