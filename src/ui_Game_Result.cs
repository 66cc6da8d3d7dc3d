/*
 * Shows the end-of-game reward panel. setData stores five block counts and a bonus flag, picks a
 * win or lose text image, and starts the showData coroutine. That coroutine reveals the counts one
 * by one, from slot 4 down to 0, and adds each to the matching backpack item slot. If the bonus
 * flag is set, it then rolls one random extra reward according to the current game mode and saves
 * the backpack. bIsShowing stays true for the whole reveal, so Update ignores the accept button
 * until the reveal ends; init must run first because the later methods use the components and
 * sprites it looks up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class ui_Game_Result : MonoBehaviour
{
    /// <summary>
    /// Folder prefix for the five block textures; the bonus rolls append a colour name to it to
    /// form the load path.
    /// </summary>
    private string RES_DIR_BLOCK;

    private string RES_NAME_EVOLU_ITEM_A;

    private string RES_NAME_EVOLU_ITEM_B;

    private string RES_NAME_EVOLU_ITEM_C;

    private string RES_NAME_EVOLU_GOLD;

    private string RES_NAME_WHITE_CAT;

    private string RES_NAME_WIN_TEXT;

    private string RES_NAME_LOSE_TEXT;

    /// <summary>
    /// Callback run when the accept button is clicked after the reveal; when it is left null,
    /// clicks do nothing.
    /// </summary>
    public ICallable cbFunc;

    public GameObject uiHandler;

    public GameObject uiGetBlockNumber0;

    /// <summary>
    /// Number display taken from uiGetBlockNumber0 in init; it shows the count added to backpack
    /// slot 0, and the other four work the same for slots 1 to 4.
    /// </summary>
    private uiItem_NumIcon2 actorGetBlockNumber0;

    public GameObject uiGetBlockNumber1;

    private uiItem_NumIcon2 actorGetBlockNumber1;

    public GameObject uiGetBlockNumber2;

    private uiItem_NumIcon2 actorGetBlockNumber2;

    public GameObject uiGetBlockNumber3;

    private uiItem_NumIcon2 actorGetBlockNumber3;

    public GameObject uiGetBlockNumber4;

    private uiItem_NumIcon2 actorGetBlockNumber4;

    public GameObject uiGetBonusNumber;

    /// <summary>
    /// Number display for the bonus reward; the roll methods set it to the amount granted.
    /// </summary>
    private uiItem_NumIcon2 actorGetBonusNumber;

    /// <summary>
    /// Looked up by object name in init; stays null until init runs.
    /// </summary>
    private OTSprite btnAccept;

    private OTSprite iconBonus;

    private OTSprite iconResultText;

    /// <summary>
    /// Block counts held between setData and the coroutine; a zero argument is stored as 1.
    /// </summary>
    private int tempBlock0;

    private int tempBlock1;

    private int tempBlock2;

    private int tempBlock3;

    private int tempBlock4;

    /// <summary>
    /// Copy of hasBonus; showData reads it to decide whether a random extra reward is rolled.
    /// </summary>
    private bool tempBonus;

    /// <summary>
    /// True from setData until showData finishes; while it is set, Update ignores accept clicks.
    /// </summary>
    private bool bIsShowing;

    /// <summary>
    /// Sets the resource paths used with Resources.Load. The four icon paths are used by the bonus
    /// rolls and the two UI paths by setData.
    /// </summary>
    public ui_Game_Result()
    {
        RES_DIR_BLOCK = "Block/";
        RES_NAME_EVOLU_ITEM_A = "Icon/50501";
        RES_NAME_EVOLU_ITEM_B = "Icon/50502";
        RES_NAME_EVOLU_ITEM_C = "Icon/50503";
        RES_NAME_EVOLU_GOLD = "Icon/50000";
        RES_NAME_WHITE_CAT = "Icon/10000";
        RES_NAME_WIN_TEXT = "UI/Game/iconWinner";
        RES_NAME_LOSE_TEXT = "UI/Game/iconLoser";
    }

    /// <summary>
    /// Gets each number display component and gives it the sprite name it drives, then finds the
    /// three sprites by name. Finally it moves uiHandler left by one base screen width, so calling
    /// init twice shifts the panel twice.
    /// </summary>
    public virtual void init()
    {
        actorGetBlockNumber0 = (uiItem_NumIcon2)uiGetBlockNumber0.GetComponent(typeof(uiItem_NumIcon2));
        actorGetBlockNumber0.init("ICON_GetBlockNumber0");
        actorGetBlockNumber1 = (uiItem_NumIcon2)uiGetBlockNumber1.GetComponent(typeof(uiItem_NumIcon2));
        actorGetBlockNumber1.init("ICON_GetBlockNumber1");
        actorGetBlockNumber2 = (uiItem_NumIcon2)uiGetBlockNumber2.GetComponent(typeof(uiItem_NumIcon2));
        actorGetBlockNumber2.init("ICON_GetBlockNumber2");
        actorGetBlockNumber3 = (uiItem_NumIcon2)uiGetBlockNumber3.GetComponent(typeof(uiItem_NumIcon2));
        actorGetBlockNumber3.init("ICON_GetBlockNumber3");
        actorGetBlockNumber4 = (uiItem_NumIcon2)uiGetBlockNumber4.GetComponent(typeof(uiItem_NumIcon2));
        actorGetBlockNumber4.init("ICON_GetBlockNumber4");
        actorGetBonusNumber = (uiItem_NumIcon2)uiGetBonusNumber.GetComponent(typeof(uiItem_NumIcon2));
        actorGetBonusNumber.init("ICON_GetBonusNumber");
        btnAccept = OT.ObjectByName("BTN_AcceptResult") as OTSprite;
        iconBonus = OT.ObjectByName("ICON_GetBonus") as OTSprite;
        iconResultText = OT.ObjectByName("ICON_ResultText") as OTSprite;
        // Vector3 is a struct, so the position is copied, edited and then written back as a whole.
        var position = uiHandler.transform.position;
        position.x = position.x - Constants.BASE_SCREEN_WIDTH;
        uiHandler.transform.position = position;
    }

    /// <summary>
    /// Must follow init. Each call starts its own showData coroutine, so each call adds its counts
    /// to the backpack once more.
    /// </summary>
    public virtual void setData(int block0, int block1, int block2, int block3, int block4, bool hasBonus)
    {
        bIsShowing = true;
        tempBlock0 = block0;
        // A zero count is raised to 1, so every slot shows and adds at least one block; negative
        // values pass through unchanged. Example: block2 = 0 stores 1, and block2 = 4 stores 4.
        if (tempBlock0 == 0)
        {
            tempBlock0 = 1;
        }

        tempBlock1 = block1;
        if (tempBlock1 == 0)
        {
            tempBlock1 = 1;
        }

        tempBlock2 = block2;
        if (tempBlock2 == 0)
        {
            tempBlock2 = 1;
        }

        tempBlock3 = block3;
        if (tempBlock3 == 0)
        {
            tempBlock3 = 1;
        }

        tempBlock4 = block4;
        if (tempBlock4 == 0)
        {
            tempBlock4 = 1;
        }

        tempBonus = hasBonus;
        // The bonus flag also picks the result text: the win image when true, the lose image when
        // false.
        if (hasBonus)
        {
            iconResultText.image = (Texture)Resources.Load(RES_NAME_WIN_TEXT);
        }
        else
        {
            iconResultText.image = (Texture)Resources.Load(RES_NAME_LOSE_TEXT);
        }

        // Hides the bonus icon until a bonus roll sets alpha back to 1, so without a bonus it
        // stays hidden.
        iconBonus.alpha = 0f;
        StartCoroutine_Auto(showData());
    }

    /// <summary>
    /// Waits 1 second, then reveals slots 4 down to 0 with 0.2 seconds between them. Each stored
    /// count is added to backpack item entries 4 to 0, so the item list needs at least five
    /// entries, and the bonus rolls reach entry 7.
    /// </summary>
    private IEnumerator showData()
    {
        yield return new WaitForSeconds(1f);
        actorGetBlockNumber4.setNumber(tempBlock4, true);
        DataStore.userBackpackData.userItemList[4].number = DataStore.userBackpackData.userItemList[4].number + tempBlock4;
        yield return new WaitForSeconds(0.2f);
        actorGetBlockNumber3.setNumber(tempBlock3, true);
        DataStore.userBackpackData.userItemList[3].number = DataStore.userBackpackData.userItemList[3].number + tempBlock3;
        yield return new WaitForSeconds(0.2f);
        actorGetBlockNumber2.setNumber(tempBlock2, true);
        DataStore.userBackpackData.userItemList[2].number = DataStore.userBackpackData.userItemList[2].number + tempBlock2;
        yield return new WaitForSeconds(0.2f);
        actorGetBlockNumber1.setNumber(tempBlock1, true);
        DataStore.userBackpackData.userItemList[1].number = DataStore.userBackpackData.userItemList[1].number + tempBlock1;
        yield return new WaitForSeconds(0.2f);
        actorGetBlockNumber0.setNumber(tempBlock0, true);
        DataStore.userBackpackData.userItemList[0].number = DataStore.userBackpackData.userItemList[0].number + tempBlock0;
        yield return new WaitForSeconds(0.2f);
        // The bonus roll comes only after all five counts are added; game modes other than the
        // normal and boss constants roll nothing.
        if (tempBonus)
        {
            if (DataStore.currentGameMode == Constants.GAME_MODE_NORMAL)
            {
                randBonusBadCatReward();
            }
            else if (DataStore.currentGameMode == Constants.GAME_MODE_BOSS)
            {
                randBonusBossCatReward();
            }
        }

        // One save covers the block counts and any backpack bonus; gold and cat rewards are saved
        // by their own stores inside the roll methods. bIsShowing is cleared only after this save,
        // so accept stays blocked until it has run.
        DataStore.userBackpackData.SaveData();
        bIsShowing = false;
    }

    /// <summary>
    /// Rolls an int from 0 to 100 inclusive (Random.Range with int bounds excludes the upper bound,
    /// giving 101 values) and a block index from 0 to 4, drawn every time even when unused. Bands:
    /// 0-9 adds item A to slot 5, 10-19 item B to slot 6, 20-24 item C to slot 7, 25-49 three
    /// blocks, 50-74 five blocks, 75-94 ten blocks, and 95-100 one gold. Example: roll 60 with
    /// blockIndex 2 shows orange and adds 5 to slot 2.
    /// </summary>
    private void randBonusBadCatReward()
    {
        var roll = UnityEngine.Random.Range(0, 101);
        var blockIndex = UnityEngine.Random.Range(0, 5);
        if (roll < 10)
        {
            iconBonus.image = (Texture)Resources.Load(RES_NAME_EVOLU_ITEM_A);
            actorGetBonusNumber.setNumber(1, true);
            DataStore.userBackpackData.userItemList[5].number = DataStore.userBackpackData.userItemList[5].number + 1;
        }
        else if (roll >= 10 && roll < 20)
        {
            iconBonus.image = (Texture)Resources.Load(RES_NAME_EVOLU_ITEM_B);
            actorGetBonusNumber.setNumber(1, true);
            DataStore.userBackpackData.userItemList[6].number = DataStore.userBackpackData.userItemList[6].number + 1;
        }
        else if (roll >= 20 && roll < 25)
        {
            iconBonus.image = (Texture)Resources.Load(RES_NAME_EVOLU_ITEM_C);
            actorGetBonusNumber.setNumber(1, true);
            DataStore.userBackpackData.userItemList[7].number = DataStore.userBackpackData.userItemList[7].number + 1;
        }
        else if (roll >= 25 && roll < 50)
        {
            // blockIndex picks both the texture and the backpack slot, so the colour shown for
            // index n is the block added to slot n.
            switch (blockIndex)
            {
                case 0:
                    iconBonus.image = (Texture)Resources.Load(RES_DIR_BLOCK + "red");
                    break;
                case 1:
                    iconBonus.image = (Texture)Resources.Load(RES_DIR_BLOCK + "green");
                    break;
                case 2:
                    iconBonus.image = (Texture)Resources.Load(RES_DIR_BLOCK + "orange");
                    break;
                case 3:
                    iconBonus.image = (Texture)Resources.Load(RES_DIR_BLOCK + "purple");
                    break;
                case 4:
                    iconBonus.image = (Texture)Resources.Load(RES_DIR_BLOCK + "yellow");
                    break;
            }

            actorGetBonusNumber.setNumber(3, true);
            DataStore.userBackpackData.userItemList[blockIndex].number = DataStore.userBackpackData.userItemList[blockIndex].number + 3;
        }
        else if (roll >= 50 && roll < 75)
        {
            switch (blockIndex)
            {
                case 0:
                    iconBonus.image = (Texture)Resources.Load(RES_DIR_BLOCK + "red");
                    break;
                case 1:
                    iconBonus.image = (Texture)Resources.Load(RES_DIR_BLOCK + "green");
                    break;
                case 2:
                    iconBonus.image = (Texture)Resources.Load(RES_DIR_BLOCK + "orange");
                    break;
                case 3:
                    iconBonus.image = (Texture)Resources.Load(RES_DIR_BLOCK + "purple");
                    break;
                case 4:
                    iconBonus.image = (Texture)Resources.Load(RES_DIR_BLOCK + "yellow");
                    break;
            }

            actorGetBonusNumber.setNumber(5, true);
            DataStore.userBackpackData.userItemList[blockIndex].number = DataStore.userBackpackData.userItemList[blockIndex].number + 5;
        }
        else if (roll >= 75 && roll < 95)
        {
            switch (blockIndex)
            {
                case 0:
                    iconBonus.image = (Texture)Resources.Load(RES_DIR_BLOCK + "red");
                    break;
                case 1:
                    iconBonus.image = (Texture)Resources.Load(RES_DIR_BLOCK + "green");
                    break;
                case 2:
                    iconBonus.image = (Texture)Resources.Load(RES_DIR_BLOCK + "orange");
                    break;
                case 3:
                    iconBonus.image = (Texture)Resources.Load(RES_DIR_BLOCK + "purple");
                    break;
                case 4:
                    iconBonus.image = (Texture)Resources.Load(RES_DIR_BLOCK + "yellow");
                    break;
            }

            actorGetBonusNumber.setNumber(10, true);
            DataStore.userBackpackData.userItemList[blockIndex].number = DataStore.userBackpackData.userItemList[blockIndex].number + 10;
        }
        else if (roll >= 95)
        {
            // Gold lives in the profile store rather than the backpack, so it is saved here
            // straight away.
            iconBonus.image = (Texture)Resources.Load(RES_NAME_EVOLU_GOLD);
            actorGetBonusNumber.setNumber(1, true);
            DataStore.userProfileData.gold = DataStore.userProfileData.gold + 1;
            DataStore.userProfileData.SaveData();
        }

        // Reveals the bonus icon that setData hid; every band sets an image before this line.
        iconBonus.alpha = 1f;
    }

    /// <summary>
    /// Uses the same roll as normal mode with different bands: 0-24 gives the three items as
    /// before, 25-39 a cat, 40-59 five blocks, 60-79 ten blocks, 80-94 one gold, and 95-100 three
    /// gold. There is no three-block band.
    /// </summary>
    private void randBonusBossCatReward()
    {
        var roll = UnityEngine.Random.Range(0, 101);
        var blockIndex = UnityEngine.Random.Range(0, 5);
        if (roll < 10)
        {
            iconBonus.image = (Texture)Resources.Load(RES_NAME_EVOLU_ITEM_A);
            actorGetBonusNumber.setNumber(1, true);
            DataStore.userBackpackData.userItemList[5].number = DataStore.userBackpackData.userItemList[5].number + 1;
        }
        else if (roll >= 10 && roll < 20)
        {
            iconBonus.image = (Texture)Resources.Load(RES_NAME_EVOLU_ITEM_B);
            actorGetBonusNumber.setNumber(1, true);
            DataStore.userBackpackData.userItemList[6].number = DataStore.userBackpackData.userItemList[6].number + 1;
        }
        else if (roll >= 20 && roll < 25)
        {
            iconBonus.image = (Texture)Resources.Load(RES_NAME_EVOLU_ITEM_C);
            actorGetBonusNumber.setNumber(1, true);
            DataStore.userBackpackData.userItemList[7].number = DataStore.userBackpackData.userItemList[7].number + 1;
        }
        else if (roll >= 25 && roll < 40)
        {
            iconBonus.image = (Texture)Resources.Load(RES_NAME_WHITE_CAT);
            actorGetBonusNumber.setNumber(1, true);
            // A cat is added only while the house list holds fewer than 15 entries; the icon and a
            // count of 1 are shown either way. The new uid is the last entry's uid plus one, for
            // example last uid 7 gives 8.
            if (DataStore.userCollectCatData.userHouseCatDataList.Count < 15)
            {
                var userHouseCatDataUnit = DataStore.userCollectCatData.userHouseCatDataList[DataStore
                                                                                             .userCollectCatData
                                                                                             .userHouseCatDataList
                                                                                             .Count - 1];
                var lastCatUid = userHouseCatDataUnit.catUid;
                // The variable is reused for a fresh unit, since only catUid was needed from the
                // last entry.
                userHouseCatDataUnit = new UserHouseCatDataUnit();
                userHouseCatDataUnit.catUid = lastCatUid + 1;
                userHouseCatDataUnit.catId = 10000;
                userHouseCatDataUnit.catName = "白喵";
                DataStore.userCollectCatData.userHouseCatDataList.Add(userHouseCatDataUnit);
                DataStore.userCollectCatData.SaveData();
            }
        }
        else if (roll >= 40 && roll < 60)
        {
            switch (blockIndex)
            {
                case 0:
                    iconBonus.image = (Texture)Resources.Load(RES_DIR_BLOCK + "red");
                    break;
                case 1:
                    iconBonus.image = (Texture)Resources.Load(RES_DIR_BLOCK + "green");
                    break;
                case 2:
                    iconBonus.image = (Texture)Resources.Load(RES_DIR_BLOCK + "orange");
                    break;
                case 3:
                    iconBonus.image = (Texture)Resources.Load(RES_DIR_BLOCK + "purple");
                    break;
                case 4:
                    iconBonus.image = (Texture)Resources.Load(RES_DIR_BLOCK + "yellow");
                    break;
            }

            actorGetBonusNumber.setNumber(5, true);
            DataStore.userBackpackData.userItemList[blockIndex].number = DataStore.userBackpackData.userItemList[blockIndex].number + 5;
        }
        else if (roll >= 60 && roll < 80)
        {
            switch (blockIndex)
            {
                case 0:
                    iconBonus.image = (Texture)Resources.Load(RES_DIR_BLOCK + "red");
                    break;
                case 1:
                    iconBonus.image = (Texture)Resources.Load(RES_DIR_BLOCK + "green");
                    break;
                case 2:
                    iconBonus.image = (Texture)Resources.Load(RES_DIR_BLOCK + "orange");
                    break;
                case 3:
                    iconBonus.image = (Texture)Resources.Load(RES_DIR_BLOCK + "purple");
                    break;
                case 4:
                    iconBonus.image = (Texture)Resources.Load(RES_DIR_BLOCK + "yellow");
                    break;
            }

            actorGetBonusNumber.setNumber(10, true);
            DataStore.userBackpackData.userItemList[blockIndex].number = DataStore.userBackpackData.userItemList[blockIndex].number + 10;
        }
        else if (roll >= 80 && roll < 95)
        {
            iconBonus.image = (Texture)Resources.Load(RES_NAME_EVOLU_GOLD);
            actorGetBonusNumber.setNumber(1, true);
            DataStore.userProfileData.gold = DataStore.userProfileData.gold + 1;
            DataStore.userProfileData.SaveData();
        }
        else if (roll >= 95)
        {
            iconBonus.image = (Texture)Resources.Load(RES_NAME_EVOLU_GOLD);
            actorGetBonusNumber.setNumber(3, true);
            DataStore.userProfileData.gold = DataStore.userProfileData.gold + 3;
            DataStore.userProfileData.SaveData();
        }

        iconBonus.alpha = 1f;
    }

    /// <summary>
    /// Clicks during the reveal are dropped, not queued. After the reveal, each click calls cbFunc
    /// with {0, 0}.
    /// </summary>
    public virtual void Update()
    {
        if (OT.Clicked(btnAccept))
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
    }
}
