/*
 * Lets the player pick one of three evolution items, then confirm or close. init caches the number
 * icons and sprites and sets the panel's y to minus one base screen height. setData clears the
 * selection and shows the counts of backpack slots 5, 6 and 7. Update checks for clicks every
 * frame: clicking an item icon with a positive count selects it and moves the highlight onto it,
 * and the accept and close buttons report back through cbFunc.
 */
using UnityEngine;

[System.Serializable] public class ui_CatHouseCatEvolu : MonoBehaviour
{
    public Boo.Lang.ICallable cbFunc;

    public GameObject uiHandler;
    public GameObject uiEvoluItemNumber0;
    private uiItem_NumIcon2 actorEvoluItemNumber0;
    public GameObject uiEvoluItemNumber1;
    private uiItem_NumIcon2 actorEvoluItemNumber1;
    public GameObject uiEvoluItemNumber2;
    private uiItem_NumIcon2 actorEvoluItemNumber2;

    private OTSprite btnClose;
    private OTSprite btnAccept;
    private OTSprite iconItem0;
    private OTSprite iconItem1;
    private OTSprite iconItem2;
    private OTSprite iconSelect;

    /// <summary>
    /// 0 means nothing is chosen; 1, 2 and 3 stand for backpack slots 5, 6 and 7.
    /// </summary>
    private int currentSelect;


    public virtual void init()
    {
        actorEvoluItemNumber0= (uiItem_NumIcon2)uiEvoluItemNumber0.GetComponent(typeof(uiItem_NumIcon2));;
        actorEvoluItemNumber0.init("ICON_EvoluItemNumber0");
        actorEvoluItemNumber1= (uiItem_NumIcon2)uiEvoluItemNumber1.GetComponent(typeof(uiItem_NumIcon2));;
        actorEvoluItemNumber1.init("ICON_EvoluItemNumber1");
        actorEvoluItemNumber2= (uiItem_NumIcon2)uiEvoluItemNumber2.GetComponent(typeof(uiItem_NumIcon2));;
        actorEvoluItemNumber2.init("ICON_EvoluItemNumber2");

        btnClose = (OTSprite)OT.ObjectByName("BTN_CloseCatEvolu");
        btnAccept = (OTSprite)OT.ObjectByName("BTN_AcceptCatEvolu");
        iconItem0 = (OTSprite)OT.ObjectByName("ICON_CatEvoluItem0");
        iconItem1 = (OTSprite)OT.ObjectByName("ICON_CatEvoluItem1");
        iconItem2 = (OTSprite)OT.ObjectByName("ICON_CatEvoluItem2");
        iconSelect = (OTSprite)OT.ObjectByName("ICON_ItemSelect");

        // Only y is replaced, so the panel keeps its x and z.
        float heightValue = -Constants.BASE_SCREEN_HEIGHT;
        var pos = uiHandler.transform.position;
        pos.y = heightValue;
        uiHandler.transform.position = pos;
    }

    public virtual void setData()
    {
        // Clears any earlier pick and hides the highlight, so the player must choose again before
        // accept does anything.
        currentSelect = 0;
        iconSelect.alpha = 0;
        
        actorEvoluItemNumber0.setNumber(DataStore.userBackpackData.userItemList[5].number, true);
        actorEvoluItemNumber1.setNumber(DataStore.userBackpackData.userItemList[6].number, true);
        actorEvoluItemNumber2.setNumber(DataStore.userBackpackData.userItemList[7].number, true);
    }

    public virtual void Update()
    {
        // Close sends {0, 0}; the receiver tells close from accept by the first element.
        if (OT.Clicked(btnClose))
        {
            if (cbFunc != null)
                cbFunc.Call(new object[] { 0, 0 });
        }

        if (OT.Clicked(btnAccept))
        {
            // With nothing selected the click is ignored, and the rest of this frame's click
            // checks are skipped.
            if (currentSelect == 0) return;
            
            // Accept sends {1, currentSelect}; picking the second icon gives {1, 2}.
            if (cbFunc != null)
                cbFunc.Call(new object[] { 1, currentSelect });
        }

        if(OT.Clicked(iconItem0))
        {
            // An item with no stock can't be picked, and the current selection stays as it was.
            if (DataStore.userBackpackData.userItemList[5].number <= 0) return;

            currentSelect = 1;
            iconSelect.alpha = 1;
            // The highlight is moved onto the icon in two steps, x and then y, so only those two
            // axes of its position change.
            var posX = iconItem0.position.x;
            var pos = iconSelect.position;
            pos.x = posX;
            iconSelect.position = pos;
            var posY = iconItem0.position.y;
            var _pos = iconSelect.position;
            _pos.y = posY;
            iconSelect.position = _pos;
        }

        if (OT.Clicked(iconItem1))
        {
            if (DataStore.userBackpackData.userItemList[6].number <= 0) return;

            currentSelect = 2;
            iconSelect.alpha = 1;
            var posX = iconItem1.position.x;
            var pos = iconSelect.position;
            pos.x = posX;
            iconSelect.position = pos;
            var posY = iconItem1.position.y;
            var _pos = iconSelect.position;
            _pos.y = posY;
            iconSelect.position = _pos;
        }

        if (OT.Clicked(iconItem2))
        {
            if (DataStore.userBackpackData.userItemList[7].number <= 0) return;

            currentSelect = 3;
            iconSelect.alpha = 1;
            var posX = iconItem2.position.x;
            var pos = iconSelect.position;
            pos.x = posX;
            iconSelect.position = pos;
            var posY = iconItem2.position.y;
            var _pos = iconSelect.position;
            _pos.y = posY;
            iconSelect.position = _pos;
        }
    }

    public virtual void Main()
    {

    }
}
