/*
 * Builds the game's in-memory lookup tables from XML text assets loaded through Resources. It
 * covers blocks, cats, stage list, rules, cat collection, items, skills, market, gifts and one
 * adventure stage, and each table gets its own public static loader. Every loader follows the same
 * path: parse the asset into the shared document, find the record elements by tag name, copy known
 * child elements into a fresh data object, drop records that fail a validity check, and push the
 * rest onto a DataStore list. A loader that got past its empty check then invokes the shared
 * callback with its own numeric code. The adventure loader relies on the block dictionary already
 * being filled, because it resolves block codes through DataStore.getBlockDictByCode.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ResourceLoader : MonoBehaviour
{
    /// <summary>
    /// Scratch document shared by all loaders; each loader replaces it with a new XmlDocument
    /// before parsing, so nothing read from it survives into the next load.
    /// </summary>
    [NonSerialized]
    private static System.Xml.XmlDocument xDoc;

    /// <summary>
    /// Optional completion hook shared by every loader; when set it is called with one int argument
    /// identifying which table just finished: 1 block, 2 cat, 3 stage list, 4 rule, 5 adventure
    /// stage, 6 cat collection, 7 item, 8 skill, 9 market, 10 gift.
    /// </summary>
    [NonSerialized]
    public static Boo.Lang.ICallable cbFunc;

    /// <summary>
    /// Holds the advId passed to the most recent startLoadAdvStageData call.
    /// </summary>
    [NonSerialized]
    private static int currentStageId;

    /// <summary>
    /// Running counter for level ids within one adventure load; reset to 0 by startLoadAdvStageData
    /// and advanced only when a level passes every check in processLevelData.
    /// </summary>
    [NonSerialized]
    private static int currentLevelId;

    /// <summary>
    /// Running counter for mission object ids within one adventure load; reset to 0 by
    /// startLoadAdvStageData and advanced each time processObjectData accepts an object.
    /// </summary>
    [NonSerialized]
    private static int currentObjectId;

    [NonSerialized]
    private static int currentMissionId;

    public void Main() {}

    /// <summary>
    /// Fills DataStore.blockDictDataList from every "block" element, reading code, icon and note.
    /// It must run before startLoadAdvStageData, whose block lookups search this list.
    /// </summary>
    public static void startLoadBlockDict()
    {
        xDoc = new System.Xml.XmlDocument();
        // The loaded asset is turned into text with ToString and parsed in one step; a malformed
        // document makes LoadXml throw, and nothing is pushed.
        xDoc.LoadXml(Resources.Load(Constants.URL_BLOCK_DICT).ToString());
        System.Xml.XmlNodeList xNodeList = xDoc.GetElementsByTagName("block");
        // With no "block" elements the method returns here, so cbFunc is not called with 1 and a
        // caller waiting on the callback never hears back.
        if (xNodeList.Count <= 0)
        {
            UnityEngine.Debug.Log("[RESOURCE-ERROR] block num is 0");
            return;
        }
        int xNumberOfBlock = xNodeList.Count;
        for (int i = 0; i < xNumberOfBlock; i++)
        {
            System.Xml.XmlNode xNode = xNodeList.Item(i);
            // An element with no children produces no record at all, not an empty one.
            if (xNode.ChildNodes.Count <= 0)
            {
                UnityEngine.Debug.Log("[RESOURCE-ERROR] block data is null");
                continue;
            }
            BlockDictData xData = new BlockDictData();
            int xNumberOfNodeChilds = xNode.ChildNodes.Count;
            for (int j = 0; j < xNumberOfNodeChilds; j++)
            {
                System.Xml.XmlNode xChildNode = xNode.ChildNodes.Item(j);
                string xNodeName = xChildNode.Name;
                // Child names are matched case-sensitively and any unrecognised child is ignored,
                // so a misspelt tag leaves that field at the data object's default.
                switch (xNodeName)
                {
                    case "code":
                        xData.code = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "icon":
                        xData.icon = xChildNode.InnerText;
                        break;
                    case "note":
                        xData.note = xChildNode.InnerText;
                        break;
                }
            }
            // A record is kept only when code is not negative and both icon and note were present,
            // even if empty; for example a block with code and icon but no note element is logged
            // and skipped.
            if (xData.code < 0 || xData.icon == null || xData.note == null)
            {
                UnityEngine.Debug.Log("[RESOURCE-WARNING] loaded invalid Block Resource Data");
                continue;
            }
            // Only appends; the shown code never clears the list, so calling this loader twice
            // yields each block twice.
            DataStore.blockDictDataList.push(xData);
        }
        // The callback fires after the whole list is built, so a listener can read the list
        // immediately.
        if (cbFunc != null)
        {
            cbFunc.Call(new object[] {1});
        }
    }

    /// <summary>
    /// Fills DataStore.catDictDataList from every "cat" element, parsing scalar fields directly and
    /// two list fields from delimited strings, then reports code 2 through cbFunc.
    /// </summary>
    public static void startLoadCatDict()
    {
        xDoc = new System.Xml.XmlDocument();
        xDoc.LoadXml(Resources.Load(Constants.URL_CAT_DICT).ToString());
        System.Xml.XmlNodeList xNodeList = xDoc.GetElementsByTagName("cat");
        if (xNodeList.Count <= 0)
        {
            UnityEngine.Debug.Log("[RESOURCE-ERROR] cat num is 0");
            return;
        }
        int xNumberOfCat = xNodeList.Count;
        for (int i = 0; i < xNumberOfCat; i++)
        {
            System.Xml.XmlNode xNode = xNodeList.Item(i);
            if (xNode.ChildNodes.Count <= 0)
            {
                UnityEngine.Debug.Log("[RESOURCE-ERROR] cat data is null");
                continue;
            }
            string xTempString = null;
            CatDictData xData = new CatDictData();
            // feedList is pre-sized to five zeros so the "feedList" case below can assign by
            // index; slots not named in the XML stay 0.
            xData.feedList = new UnityScript.Lang.Array();
            for (int j = 0; j < 5; j++)
            {
                xData.feedList.push(0);
            }
            // growList starts empty and receives values only from a "growList" child.
            xData.growList = new UnityScript.Lang.Array();
            int xNumberOfNodeChilds = xNode.ChildNodes.Count;
            for (int j = 0; j < xNumberOfNodeChilds; j++)
            {
                System.Xml.XmlNode xChildNode = xNode.ChildNodes.Item(j);
                string xNodeName = xChildNode.Name;
                switch (xNodeName)
                {
                    case "id":
                        xData.catId = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "name":
                        xData.name = xChildNode.InnerText;
                        break;
                    case "desc":
                        xData.desc = xChildNode.InnerText;
                        break;
                    case "price":
                        xData.price = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "weather":
                        xData.weather = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "skill":
                        xData.skill = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "star":
                        xData.star = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "constellation":
                        xData.constellation = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "growList":
                        xTempString = xChildNode.InnerText;
                        // Splits a comma-separated list in order, e.g. "3,7,12" pushes 3 and 7
                        // inside the loop and 12 after it, giving [3,7,12]; a value with no comma
                        // pushes one number.
                        while (xTempString.IndexOf(",") != -1)
                        {
                            xData.growList.push(UnityBuiltins.parseInt(xTempString.Substring(0, xTempString.IndexOf(","))));
                            xTempString = xTempString.Substring(xTempString.IndexOf(",") + 1);
                        }
                        // The text after the last comma, or the whole text when there is none, is
                        // always pushed, so an empty growList element still adds one entry.
                        xData.growList.push(UnityBuiltins.parseInt(xTempString));
                        break;
                    case "feedList":
                        int xTempIndex = 0;
                        xTempString = xChildNode.InnerText;
                        // An empty feedList element skips to the next child, leaving all five
                        // slots at 0.
                        if (xTempString == System.String.Empty || xTempString == null)
                        {
                            continue;
                        }
                        // The format is index,value pairs separated by semicolons. For "0,3;2,5"
                        // the loop reads index 0 and sets feedList[0]=3, leaving "2,5"; the loop
                        // then stops because no semicolon remains.
                        while (xTempString.IndexOf(";") != -1)
                        {
                            xTempIndex = UnityBuiltins.parseInt(xTempString.Substring(0, xTempString.IndexOf(",")));
                            xTempString = xTempString.Substring(xTempString.IndexOf(",") + 1);
                            xData.feedList[xTempIndex] = UnityBuiltins.parseInt(xTempString.Substring(0, xTempString.IndexOf(";")));
                            xTempString = xTempString.Substring(xTempString.IndexOf(";") + 1);
                        }
                        // The final pair has no trailing semicolon and is handled here; continuing
                        // the "0,3;2,5" example this sets feedList[2]=5, giving [3,0,5,0,0].
                        xTempIndex = UnityBuiltins.parseInt(xTempString.Substring(0, xTempString.IndexOf(",")));
                        xTempString = xTempString.Substring(xTempString.IndexOf(",") + 1);
                        xData.feedList[xTempIndex] = UnityBuiltins.parseInt(xTempString);
                        break;
                }
            }
            // Only catId and name are checked; a cat with a negative id or no name element is
            // logged and skipped, while other missing fields keep their defaults.
            if (xData.catId < 0 || xData.name == null)
            {
                UnityEngine.Debug.Log("[RESOURCE-WARNING] loaded invalid Cat Resource Data");
                continue;
            }
            DataStore.catDictDataList.push(xData);
        }
        if (cbFunc != null)
        {
            cbFunc.Call(new object[] {2});
        }
    }

    /// <summary>
    /// Fills DataStore.gameStageDataList from every "Stage" element, including nested "Level"
    /// children as description entries, then reports code 3 through cbFunc.
    /// </summary>
    public static void startLoadStageList()
    {
        xDoc = new System.Xml.XmlDocument();
        xDoc.LoadXml(Resources.Load(Constants.URL_STAGELIST_DICT).ToString());
        System.Xml.XmlNodeList xNodeList = xDoc.GetElementsByTagName("Stage");
        if (xNodeList.Count <= 0)
        {
            UnityEngine.Debug.Log("[RESOURCE-ERROR] stage num is 0");
            return;
        }
        int xNumberOfStages = xNodeList.Count;
        for (int i = 0; i < xNumberOfStages; i++)
        {
            System.Xml.XmlNode xNode = xNodeList.Item(i);
            if (xNode.ChildNodes.Count <= 0)
            {
                UnityEngine.Debug.Log("[RESOURCE-ERROR] stage data is null");
                continue;
            }
            GameStageListData xData = new GameStageListData();
            int xNumberOfNodeChilds = xNode.ChildNodes.Count;
            for (int j = 0; j < xNumberOfNodeChilds; j++)
            {
                System.Xml.XmlNode xChildNode = xNode.ChildNodes.Item(j);
                string xNodeName = xChildNode.Name;
                switch (xNodeName)
                {
                    case "id":
                        xData.stageId = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "type":
                        xData.type = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "posX":
                        xData.posX = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "posY":
                        xData.posY = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "cloud_frame":
                        xData.cloudFrame = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "cloud_cover":
                        xData.cloudCover = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "percent":
                        xData.percent = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "Level":
                        // Each "Level" child becomes one description entry in document order; a
                        // Level with no children yields null and is left out.
                        GameStageListDescriptionData xDescriptionData = processLevelDescription(xChildNode);
                        if (xDescriptionData != null)
                        {
                            xData.descriptionList.push(xDescriptionData);
                        }
                        break;
                }
            }
            // Only stageId is validated here; a stage with a negative id is dropped along with any
            // descriptions already collected for it.
            if (xData.stageId < 0)
            {
                UnityEngine.Debug.Log("[RESOURCE-WARNING] invalid Stage List Data : stageId");
                continue;
            }
            DataStore.gameStageDataList.push(xData);
        }
        if (cbFunc != null)
        {
            cbFunc.Call(new object[] {3});
        }
    }

    /// <summary>
    /// Reads objectRule and specialRule from one Level node of the stage list. It returns null only
    /// when the node has no children; otherwise it returns the object even if neither field was
    /// found.
    /// </summary>
    private static GameStageListDescriptionData processLevelDescription(System.Xml.XmlNode nodeData)
    {
        GameStageListDescriptionData xData = new GameStageListDescriptionData();
        int xNumberOfNodeChilds = nodeData.ChildNodes.Count;
        GameStageListDescriptionData xResultData;
        if (xNumberOfNodeChilds <= 0)
        {
            UnityEngine.Debug.Log("[RESOURCE-ERROR] level data is null");
            xResultData = null;
        }
        else
        {
            for (int i = 0; i < xNumberOfNodeChilds; i++)
            {
                System.Xml.XmlNode xChildNode = nodeData.ChildNodes.Item(i);
                string xNodeName = xChildNode.Name;
                switch (xNodeName)
                {
                    case "objectRule":
                        xData.objectRule = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "specialRule":
                        xData.specialRule = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                }
            }
            xResultData = xData;
        }
        return xResultData;
    }

    /// <summary>
    /// Fills DataStore.ruleDictDataList from every "rule" element with code, title, text and icon,
    /// then reports code 4 through cbFunc.
    /// </summary>
    public static void startLoadRuleDict()
    {
        xDoc = new System.Xml.XmlDocument();
        xDoc.LoadXml(Resources.Load(Constants.URL_RULE_DICT).ToString());
        System.Xml.XmlNodeList xNodeList = xDoc.GetElementsByTagName("rule");
        if (xNodeList.Count <= 0)
        {
            UnityEngine.Debug.Log("[RESOURCE-ERROR] rule num is 0");
            return;
        }
        int xNumberOfRule = xNodeList.Count;
        for (int i = 0; i < xNumberOfRule; i++)
        {
            System.Xml.XmlNode xNode = xNodeList.Item(i);
            if (xNode.ChildNodes.Count <= 0)
            {
                UnityEngine.Debug.Log("[RESOURCE-ERROR] rule data is null");
                continue;
            }
            RuleDictData xData = new RuleDictData();
            int xNumberOfNodeChilds = xNode.ChildNodes.Count;
            for (int j = 0; j < xNumberOfNodeChilds; j++)
            {
                System.Xml.XmlNode xChildNode = xNode.ChildNodes.Item(j);
                string xNodeName = xChildNode.Name;
                switch (xNodeName)
                {
                    case "code":
                        xData.code = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "title":
                        xData.title = xChildNode.InnerText;
                        break;
                    case "text":
                        xData.text = xChildNode.InnerText;
                        break;
                    case "icon":
                        xData.icon = xChildNode.InnerText;
                        break;
                }
            }
            // A rule is rejected only for a negative code; missing title, text or icon do not
            // reject it.
            if (xData.code < 0)
            {
                UnityEngine.Debug.Log("[RESOURCE-WARNING] loaded invalid Rule Resource Data");
                continue;
            }
            DataStore.ruleDictDataList.push(xData);
        }
        if (cbFunc != null)
        {
            // Rule loading reports 4 here.
            cbFunc.Call(new object[] {4});
        }
    }

    /// <summary>
    /// Fills DataStore.collectCatListData from every "CollectCat" element with id, name and a
    /// screen position, then reports code 6 through cbFunc.
    /// </summary>
    public static void startLoadCatCollection()
    {
        xDoc = new System.Xml.XmlDocument();
        xDoc.LoadXml(Resources.Load(Constants.URL_COLLECT_CAT_DICT).ToString());
        System.Xml.XmlNodeList xNodeList = xDoc.GetElementsByTagName("CollectCat");
        if (xNodeList.Count <= 0)
        {
            UnityEngine.Debug.Log("[RESOURCE-ERROR] CollectCat num is 0");
            return;
        }
        int xNumberOfCats = xNodeList.Count;
        for (int i = 0; i < xNumberOfCats; i++)
        {
            System.Xml.XmlNode xNode = xNodeList.Item(i);
            if (xNode.ChildNodes.Count <= 0)
            {
                UnityEngine.Debug.Log("[RESOURCE-ERROR] CollectCat data is null");
                continue;
            }
            CollectionCatListData xData = new CollectionCatListData();
            int xNumberOfNodeChilds = xNode.ChildNodes.Count;
            for (int j = 0; j < xNumberOfNodeChilds; j++)
            {
                System.Xml.XmlNode xChildNode = xNode.ChildNodes.Item(j);
                string xNodeName = xChildNode.Name;
                switch (xNodeName)
                {
                    case "catId":
                        xData.catId = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "name":
                        xData.catName = xChildNode.InnerText;
                        break;
                    case "posX":
                        xData.posX = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "posY":
                        xData.posY = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                }
            }
            // Both a non-negative catId and a name element are required; posX and posY are
            // optional.
            if (xData.catId < 0 || xData.catName == null)
            {
                UnityEngine.Debug.Log("[RESOURCE-WARNING] loaded invalid Collect Cat Resource Data");
                continue;
            }
            DataStore.collectCatListData.push(xData);
        }
        if (cbFunc != null)
        {
            // Code 6 is used here, not the next number after the rule loader's 4, because 5
            // belongs to the adventure stage load.
            cbFunc.Call(new object[] {6});
        }
    }

    /// <summary>
    /// Fills DataStore.itemDictListData from every "ItemUnit" element, then reports code 7 through
    /// cbFunc.
    /// </summary>
    public static void startLoadItemDictData()
    {
        xDoc = new System.Xml.XmlDocument();
        xDoc.LoadXml(Resources.Load(Constants.URL_ITEM_UNIT_DICT).ToString());
        System.Xml.XmlNodeList xNodeList = xDoc.GetElementsByTagName("ItemUnit");
        if (xNodeList.Count <= 0)
        {
            UnityEngine.Debug.Log("[RESOURCE-ERROR] ItemUnit num is 0");
            return;
        }
        int xNumberOfItem = xNodeList.Count;
        for (int i = 0; i < xNumberOfItem; i++)
        {
            System.Xml.XmlNode xNode = xNodeList.Item(i);
            if (xNode.ChildNodes.Count <= 0)
            {
                UnityEngine.Debug.Log("[RESOURCE-ERROR] ItemUnit data is null");
                continue;
            }
            ItemDictData xData = new ItemDictData();
            int xNumberOfNodeChilds = xNode.ChildNodes.Count;
            for (int j = 0; j < xNumberOfNodeChilds; j++)
            {
                System.Xml.XmlNode xChildNode = xNode.ChildNodes.Item(j);
                string xNodeName = xChildNode.Name;
                switch (xNodeName)
                {
                    case "id":
                        xData.itemId = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "name":
                        xData.itemName = xChildNode.InnerText;
                        break;
                    case "desc":
                        xData.itemDesc = xChildNode.InnerText;
                        break;
                    case "type":
                        xData.type = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                }
            }
            // An item needs a non-negative id, a name element and a non-negative type; the
            // description is optional.
            if (xData.itemId < 0 || xData.itemName == null || xData.type < 0)
            {
                UnityEngine.Debug.Log("[RESOURCE-WARNING] loaded invalid Item Unit Resource Data");
                continue;
            }
            DataStore.itemDictListData.push(xData);
        }
        if (cbFunc != null)
        {
            cbFunc.Call(new object[] {7});
        }
    }

    /// <summary>
    /// Fills DataStore.catSkillListData from every "skill" element, including up to three numeric
    /// skill values, then reports code 8 through cbFunc.
    /// </summary>
    public static void startLoadCatSkill()
    {
        xDoc = new System.Xml.XmlDocument();
        xDoc.LoadXml(Resources.Load(Constants.URL_SKILL_DICT).ToString());
        System.Xml.XmlNodeList xNodeList = xDoc.GetElementsByTagName("skill");
        if (xNodeList.Count <= 0)
        {
            UnityEngine.Debug.Log("[RESOURCE-ERROR] skill num is 0");
            return;
        }
        int xNumberOfSkills = xNodeList.Count;
        for (int i = 0; i < xNumberOfSkills; i++)
        {
            System.Xml.XmlNode xNode = xNodeList.Item(i);
            if (xNode.ChildNodes.Count <= 0)
            {
                UnityEngine.Debug.Log("[RESOURCE-ERROR] skill data is null");
                continue;
            }
            CatSkillData xData = new CatSkillData();
            int xNumberOfNodeChilds = xNode.ChildNodes.Count;
            for (int j = 0; j < xNumberOfNodeChilds; j++)
            {
                System.Xml.XmlNode xChildNode = xNode.ChildNodes.Item(j);
                string xNodeName = xChildNode.Name;
                switch (xNodeName)
                {
                    case "id":
                        xData.skillId = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "desc":
                        xData.description = xChildNode.InnerText;
                        break;
                    case "type":
                        xData.type = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "activeColor":
                        xData.activeColor = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "activeNumber":
                        xData.activeNumber = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "skillValue1":
                        xData.skillValue1 = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "skillValue2":
                        xData.skillValue2 = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "skillValue3":
                        xData.skillValue3 = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                }
            }
            // Unlike the other dictionaries this check rejects zero as well: skillId and type must
            // both be at least 1.
            if (xData.skillId <= 0 || xData.type <= 0)
            {
                UnityEngine.Debug.Log("[RESOURCE-WARNING] loaded invalid Cat Skill Resource Data");
                continue;
            }
            DataStore.catSkillListData.push(xData);
        }
        if (cbFunc != null)
        {
            cbFunc.Call(new object[] {8});
        }
    }

    /// <summary>
    /// Fills DataStore.marketDictListData from every "market" element, then reports code 9 through
    /// cbFunc.
    /// </summary>
    public static void startLoadMarket()
    {
        xDoc = new System.Xml.XmlDocument();
        xDoc.LoadXml(Resources.Load(Constants.URL_MARKET_DICT).ToString());
        System.Xml.XmlNodeList xNodeList = xDoc.GetElementsByTagName("market");
        if (xNodeList.Count <= 0)
        {
            UnityEngine.Debug.Log("[RESOURCE-ERROR] market num is 0");
            return;
        }
        int xNumberOfmarket = xNodeList.Count;
        for (int i = 0; i < xNumberOfmarket; i++)
        {
            System.Xml.XmlNode xNode = xNodeList.Item(i);
            if (xNode.ChildNodes.Count <= 0)
            {
                UnityEngine.Debug.Log("[RESOURCE-ERROR] market data is null");
                continue;
            }
            MarketDictData xData = new MarketDictData();
            int xNumberOfNodeChilds = xNode.ChildNodes.Count;
            for (int j = 0; j < xNumberOfNodeChilds; j++)
            {
                System.Xml.XmlNode xChildNode = xNode.ChildNodes.Item(j);
                string xNodeName = xChildNode.Name;
                switch (xNodeName)
                {
                    case "marketId":
                        xData.marketId = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "marketName":
                        xData.marketName = xChildNode.InnerText;
                        break;
                    case "marketDesc":
                        xData.marketDesc = xChildNode.InnerText;
                        break;
                    case "itemId":
                        xData.itemId = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "itemType":
                        xData.itemType = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "quantity":
                        xData.quantity = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "priceType":
                        xData.priceType = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "price":
                        // price is stored as the raw text, unlike every other numeric-looking
                        // market field, so no number parsing happens for it here.
                        xData.price = xChildNode.InnerText;
                        break;
                }
            }
            // marketId and itemId must both be at least 1; other fields are not checked.
            if (xData.marketId <= 0 || xData.itemId <= 0)
            {
                UnityEngine.Debug.Log("[RESOURCE-WARNING] loaded invalid market Resource Data");
                continue;
            }
            DataStore.marketDictListData.push(xData);
        }
        if (cbFunc != null)
        {
            cbFunc.Call(new object[] {9});
        }
    }

    /// <summary>
    /// Fills DataStore.giftDictListData from every "gift" element, then reports code 10 through
    /// cbFunc.
    /// </summary>
    public static void startLoadGift()
    {
        xDoc = new System.Xml.XmlDocument();
        xDoc.LoadXml(Resources.Load(Constants.URL_GIFT_DICT).ToString());
        System.Xml.XmlNodeList xNodeList = xDoc.GetElementsByTagName("gift");
        if (xNodeList.Count <= 0)
        {
            UnityEngine.Debug.Log("[RESOURCE-ERROR] gift num is 0");
            return;
        }
        int xNumberOfGift = xNodeList.Count;
        for (int i = 0; i < xNumberOfGift; i++)
        {
            System.Xml.XmlNode xNode = xNodeList.Item(i);
            if (xNode.ChildNodes.Count <= 0)
            {
                UnityEngine.Debug.Log("[RESOURCE-ERROR] gift data is null");
                continue;
            }
            GiftDictData xData = new GiftDictData();
            int xNumberOfNodeChilds = xNode.ChildNodes.Count;
            for (int j = 0; j < xNumberOfNodeChilds; j++)
            {
                System.Xml.XmlNode xChildNode = xNode.ChildNodes.Item(j);
                string xNodeName = xChildNode.Name;
                switch (xNodeName)
                {
                    case "giftId":
                        xData.giftId = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "giftName":
                        xData.giftName = xChildNode.InnerText;
                        break;
                    case "itemId":
                        xData.itemId = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "quantity":
                        xData.quantity = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                }
            }
            // giftId and itemId must both be at least 1; quantity and name are not checked.
            if (xData.giftId <= 0 || xData.itemId <= 0)
            {
                UnityEngine.Debug.Log("[RESOURCE-WARNING] loaded invalid gift Resource Data");
                continue;
            }
            DataStore.giftDictListData.push(xData);
        }
        if (cbFunc != null)
        {
            cbFunc.Call(new object[] {10});
        }
    }

    /// <summary>
    /// Loads the adventure asset whose path is URL_ADV_DATA followed by advId, builds a
    /// GameAdvStageData with its bad-cat and boss levels, and stores it as
    /// DataStore.currentAdvStageData before reporting code 5. Block codes are resolved through the
    /// block dictionary, so startLoadBlockDict must already have run.
    /// </summary>
    public static void startLoadAdvStageData(int advId)
    {
        xDoc = new System.Xml.XmlDocument();
        xDoc.LoadXml(Resources.Load(Constants.URL_ADV_DATA + advId.ToString()).ToString());
        // The id counters are reset before parsing so level and object ids start at 0 for every
        // adventure load.
        currentStageId = advId;
        currentLevelId = 0;
        currentObjectId = 0;
        System.Xml.XmlNode xNode = null;
        int xTotalStage = 0;
        int xTotalNodeChild = 0;
        int xStageIndex = 0;
        int xNodeIndex = 0;
        System.Xml.XmlNodeList xNodeList = xDoc.GetElementsByTagName("Stage");
        GameAdvStageData xData = null;
        if (xNodeList.Count <= 0)
        {
            UnityEngine.Debug.Log("[RESOURCE-ERROR] stage num is 0");
            return;
        }
        xTotalStage = xNodeList.Count;
        // Every Stage element is parsed, but xData is replaced on each pass, so only the last
        // Stage with children ends up stored; earlier ones are built and discarded.
        for (xStageIndex = 0; xStageIndex < xTotalStage; xStageIndex++)
        {
            xNode = xNodeList.Item(xStageIndex);
            if (xNode.ChildNodes.Count <= 0)
            {
                UnityEngine.Debug.Log("[RESOURCE-ERROR] stage data is null");
                continue;
            }
            // No stageId or name check is applied to adventure stages, unlike the stage list
            // loader.
            xData = new GameAdvStageData();
            xTotalNodeChild = xNode.ChildNodes.Count;
            for (xNodeIndex = 0; xNodeIndex < xTotalNodeChild; xNodeIndex++)
            {
                System.Xml.XmlNode xChildNode = xNode.ChildNodes.Item(xNodeIndex);
                string xNodeName = xChildNode.Name;
                switch (xNodeName)
                {
                    case "stageId":
                        xData.stageId = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "stageName":
                        xData.stageName = xChildNode.InnerText;
                        break;
                    case "stageImage":
                        xData.stageImage = xChildNode.InnerText;
                        break;
                    case "stageWord":
                        xData.stageWord = xChildNode.InnerText;
                        break;
                    // badLevel and bossLevel nodes share processLevelData and one level-id
                    // counter, so ids run on across both lists in document order.
                    case "badLevel":
                        GameLevelData xLevelData = processLevelData(xChildNode);
                        if (xLevelData != null)
                        {
                            xData.badCatLevelList.push(xLevelData);
                        }
                        break;
                    case "bossLevel":
                        GameLevelData xBossLevelData = processLevelData(xChildNode);
                        if (xBossLevelData != null)
                        {
                            xData.bossLevelList.push(xBossLevelData);
                        }
                        break;
                }
            }
        }
        // If every Stage element was empty, xData is still null here and null is stored.
        DataStore.currentAdvStageData = xData;
        if (cbFunc != null)
        {
            cbFunc.Call(new object[] {5});
        }
    }

    /// <summary>
    /// Builds one level from a badLevel or bossLevel node: the cat id, a grid of block codes,
    /// weighted drop blocks, the level goal, and mission objects. It returns null if the node has
    /// no children or if any of three checks fails, and it assigns a level id only on success.
    /// </summary>
    private static GameLevelData processLevelData(System.Xml.XmlNode nodeData)
    {
        GameLevelData xData = new GameLevelData();
        BlockDictData xBlockData = null;
        int xNumberOfNodeChilds = nodeData.ChildNodes.Count;
        string xTempString = null;
        GameLevelData xResultData;
        if (xNumberOfNodeChilds <= 0)
        {
            UnityEngine.Debug.Log("[RESOURCE-ERROR] level data is null");
            xResultData = null;
        }
        else
        {
            for (int i = 0; i < xNumberOfNodeChilds; i++)
            {
                System.Xml.XmlNode xChildNode = nodeData.ChildNodes.Item(i);
                string xNodeName = xChildNode.Name;
                switch (xNodeName)
                {
                    case "cat":
                        xData.catId = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    // BlockData is a comma-separated list of block codes, e.g. "1,1,2" looks up
                    // code 1 twice and code 2 once; codes not found in the block dictionary are
                    // skipped, which shortens the list.
                    case "BlockData":
                        xTempString = xChildNode.InnerText;
                        while (xTempString.IndexOf(",") != -1)
                        {
                            xBlockData = DataStore.getBlockDictByCode(UnityBuiltins.parseInt(xTempString.Substring(0, xTempString.IndexOf(",")))) as BlockDictData;
                            xTempString = xTempString.Substring(xTempString.IndexOf(",") + 1);
                            if (xBlockData != null)
                            {
                                xData.blockData.push(xBlockData);
                            }
                        }
                        // The last code, after the final comma, is handled outside the loop.
                        xBlockData = DataStore.getBlockDictByCode(UnityBuiltins.parseInt(xTempString)) as BlockDictData;
                        if (xBlockData != null)
                        {
                            xData.blockData.push(xBlockData);
                        }
                        break;
                    // DropData alternates block code and percent, e.g. "3,40,5,60". Unlike
                    // BlockData there is no step after the loop, because the percent is read
                    // inside it.
                    case "DropData":
                        xTempString = xChildNode.InnerText;
                        // Tracing "3,40,5,60": code 3 is read, leaving "40,5,60"; a comma remains,
                        // so percent 40 is set and "5,60" is left. Code 5 is read, leaving "60";
                        // no comma remains, so percent 60 is set and the loop ends.
                        while (xTempString.IndexOf(",") != -1)
                        {
                            xBlockData = DataStore.getBlockDictByCode(UnityBuiltins.parseInt(xTempString.Substring(0, xTempString.IndexOf(",")))) as BlockDictData;
                            xTempString = xTempString.Substring(xTempString.IndexOf(",") + 1);
                            if (xBlockData != null)
                            {
                                // When no comma is left after the code, the remaining text is the
                                // last percent and the text is not shortened; the while condition
                                // then ends the loop.
                                if (xTempString.IndexOf(",") == -1)
                                {
                                    xBlockData.percent = UnityBuiltins.parseInt(xTempString);
                                }
                                else
                                {
                                    xBlockData.percent = UnityBuiltins.parseInt(xTempString.Substring(0, xTempString.IndexOf(",")));
                                    xTempString = xTempString.Substring(xTempString.IndexOf(",") + 1);
                                }
                                xData.dropData.push(xBlockData);
                            }
                        }
                        break;
                    case "LevelType":
                        xData.levelType = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    case "LevelTypeValue":
                        xData.levelTypeValue = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    // Objects are numbered as they are parsed, so their ids advance even if this
                    // level is later rejected by the checks below.
                    case "Object":
                        MissionObjectData xObjectData = processObjectData(xChildNode);
                        if (xObjectData != null)
                        {
                            xData.objectList.push(xObjectData);
                        }
                        break;
                }
            }
            // The grid must hold exactly NUM_BLOCK_HORIZON times NUM_BLOCK_VERTICLE resolved
            // blocks; any missing or unknown code makes the count fall short and rejects the
            // level.
            if (xData.blockData.length != Constants.NUM_BLOCK_HORIZON * Constants.NUM_BLOCK_VERTICLE)
            {
                UnityEngine.Debug.Log("[WARNING] invalid Level Data : blockData, lenght = " + xData.blockData.length);
                xResultData = null;
            }
            else
            {
                // Drop weights must total exactly 100, so a level with no DropData, whose total is
                // 0, is rejected.
                if (!checkDropDataPercent(xData.dropData))
                {
                    UnityEngine.Debug.Log("[WARNING] invalid Level Data : dropData");
                    xResultData = null;
                }
                else
                {
                    // levelType and levelTypeValue must both be at least 1.
                    if (xData.levelType <= 0 || xData.levelTypeValue <= 0)
                    {
                        UnityEngine.Debug.Log("[WARNING] invalid Level Data : levelType, levelTypeValue");
                        xResultData = null;
                    }
                    else
                    {
                        // Only a level that passed every check takes the next id, so accepted
                        // levels are numbered 0, 1, 2 with no gaps.
                        xData.levelId = currentLevelId;
                        currentLevelId++;
                        xResultData = xData;
                    }
                }
            }
        }
        return xResultData;
    }

    /// <summary>
    /// Builds one mission object from an Object node. A score-type object keeps a single target
    /// score; any other type keeps a list of blocks, each carrying a required number. It returns
    /// null when the node is empty or a check fails.
    /// </summary>
    private static MissionObjectData processObjectData(System.Xml.XmlNode nodeData)
    {
        MissionObjectData xData = new MissionObjectData();
        BlockDictData xBlockData = null;
        int xNumberOfNodeChilds = nodeData.ChildNodes.Count;
        string xTempString = null;
        MissionObjectData xResultData;
        if (xNumberOfNodeChilds <= 0)
        {
            UnityEngine.Debug.Log("[RESOURCE-ERROR] object data is null");
            xResultData = null;
        }
        else
        {
            for (int i = 0; i < xNumberOfNodeChilds; i++)
            {
                System.Xml.XmlNode xChildNode = nodeData.ChildNodes.Item(i);
                string xNodeName = xChildNode.Name;
                switch (xNodeName)
                {
                    case "objectType":
                        xData.objectType = UnityBuiltins.parseInt(xChildNode.InnerText);
                        break;
                    // The branch depends on objectType as already read, so the objectType element
                    // must come before objectValue in the XML; otherwise the type is still its
                    // default when this runs.
                    case "objectValue":
                        if (xData.objectType == Constants.GAME_OBJECT_TYPE_SCORE)
                        {
                            xData.objectScore = UnityBuiltins.parseInt(xChildNode.InnerText);
                        }
                        else
                        {
                            xTempString = xChildNode.InnerText;
                            // objectValue alternates block code and count, e.g. "4,10,6,5" gives
                            // block 4 with number 10 and block 6 with number 5, parsed the same
                            // way as DropData. Codes not in the block dictionary are skipped.
                            while (xTempString.IndexOf(",") != -1)
                            {
                                xBlockData = DataStore.getBlockDictByCode(UnityBuiltins.parseInt(xTempString.Substring(0, xTempString.IndexOf(",")))) as BlockDictData;
                                xTempString = xTempString.Substring(xTempString.IndexOf(",") + 1);
                                if (xBlockData != null)
                                {
                                    // With no comma after the code, the rest of the text is the
                                    // final count and the loop ends on its next check.
                                    if (xTempString.IndexOf(",") == -1)
                                    {
                                        xBlockData.number = UnityBuiltins.parseInt(xTempString);
                                    }
                                    else
                                    {
                                        xBlockData.number = UnityBuiltins.parseInt(xTempString.Substring(0, xTempString.IndexOf(",")));
                                        xTempString = xTempString.Substring(xTempString.IndexOf(",") + 1);
                                    }
                                    xData.objectValue.push(xBlockData);
                                }
                            }
                        }
                        break;
                }
            }
            // Checks run in order: the type must be at least 1, a score object needs a score above
            // 0, and any other type needs at least one block.
            if (xData.objectType <= 0)
            {
                UnityEngine.Debug.Log("[WARNING] invalid Object Data : objectType");
                xResultData = null;
            }
            else
            {
                // A score-type object with a missing or zero score is rejected.
                if (xData.objectType == Constants.GAME_OBJECT_TYPE_SCORE && xData.objectScore <= 0)
                {
                    UnityEngine.Debug.Log("[WARNING] invalid Object Data : type 1, score 0");
                    xResultData = null;
                }
                else
                {
                    // A non-score object whose value list is empty, for example because every code
                    // failed lookup, is rejected.
                    if (xData.objectType != Constants.GAME_OBJECT_TYPE_SCORE && xData.objectValue.length <= 0)
                    {
                        UnityEngine.Debug.Log("[WARNING] invalid Object Data : type 2 or 3, no block data");
                        xResultData = null;
                    }
                    else
                    {
                        // The object id is taken from the shared counter only after all checks
                        // pass.
                        xData.objectId = currentObjectId;
                        currentObjectId++;
                        xResultData = xData;
                    }
                }
            }
        }
        return xResultData;
    }

    /// <summary>
    /// Sums the percent field of every BlockDictData in the list and succeeds only on an exact
    /// total of 100, e.g. 40+60 passes while 40+50 or 70+40 fail.
    /// </summary>
    private static bool checkDropDataPercent(UnityScript.Lang.Array data)
    {
        int xTotalPercent = 0;
        int xNumber = data.length;
        for (int i = 0; i < xNumber; i++)
        {
            BlockDictData xInfo = data[i] as BlockDictData;
            xTotalPercent += xInfo.percent;
        }
        // An empty list sums to 0 and so returns false.
        return xTotalPercent == 100;
    }
}
