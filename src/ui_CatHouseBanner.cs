/*
 * Shows five backpack item counts and the player's gold on a banner, reading them from DataStore.
 * init finds a number-icon component on each assigned GameObject, gives it an icon name and then
 * calls setData to fill in the values. setData can be called again later to refresh the numbers,
 * but only after init has cached the components.
 */
using UnityEngine;

[System.Serializable] public class ui_CatHouseBanner : MonoBehaviour
{
    public Boo.Lang.ICallable cbFunc;

    public GameObject uiHandler;
    public GameObject uiBlockBanner0;
    private uiItem_NumIcon3 actorBlockBanner0;
    public GameObject uiBlockBanner1;
    private uiItem_NumIcon3 actorBlockBanner1;
    public GameObject uiBlockBanner2;
    private uiItem_NumIcon3 actorBlockBanner2;
    public GameObject uiBlockBanner3;
    private uiItem_NumIcon3 actorBlockBanner3;
    public GameObject uiBlockBanner4;
    private uiItem_NumIcon3 actorBlockBanner4;
    public GameObject uiCatGold;
    private uiItem_NumIcon6 actorCatGold;


    /// <summary>
    /// Each banner GameObject must carry the matching number-icon component, or GetComponent yields
    /// null and the init call that follows it fails.
    /// </summary>
    public virtual void init()
    {
        actorBlockBanner0 = (uiItem_NumIcon3)uiBlockBanner0.GetComponent(typeof(uiItem_NumIcon3));;
        actorBlockBanner0.init("ICON_BlockBanner0");
        actorBlockBanner1 = (uiItem_NumIcon3)uiBlockBanner1.GetComponent(typeof(uiItem_NumIcon3));;
        actorBlockBanner1.init("ICON_BlockBanner1");
        actorBlockBanner2 = (uiItem_NumIcon3)uiBlockBanner2.GetComponent(typeof(uiItem_NumIcon3));;
        actorBlockBanner2.init("ICON_BlockBanner2");
        actorBlockBanner3 = (uiItem_NumIcon3)uiBlockBanner3.GetComponent(typeof(uiItem_NumIcon3));;
        actorBlockBanner3.init("ICON_BlockBanner3");
        actorBlockBanner4 = (uiItem_NumIcon3)uiBlockBanner4.GetComponent(typeof(uiItem_NumIcon3));;
        actorBlockBanner4.init("ICON_BlockBanner4");

        actorCatGold = (uiItem_NumIcon6)uiCatGold.GetComponent(typeof(uiItem_NumIcon6));;
        actorCatGold.init("ICON_CatGold");

        setData();
    }

    /// <summary>
    /// Banner slots 0 to 4 map directly to userItemList indices 0 to 4, so the list needs at least
    /// five entries before this runs.
    /// </summary>
    public virtual void setData()
    {
        actorBlockBanner0.setNumber(DataStore.userBackpackData.userItemList[0].number, true);
        actorBlockBanner1.setNumber(DataStore.userBackpackData.userItemList[1].number, true);
        actorBlockBanner2.setNumber(DataStore.userBackpackData.userItemList[2].number, true);
        actorBlockBanner3.setNumber(DataStore.userBackpackData.userItemList[3].number, true);
        actorBlockBanner4.setNumber(DataStore.userBackpackData.userItemList[4].number, true);

        actorCatGold.setNumber(DataStore.userProfileData.gold, true);
    }

    public virtual void Main()
    {

    }
}
