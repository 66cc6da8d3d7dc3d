/*
 * Fills one row of a battle list from a BattleListItemData record, then animates and watches that
 * row every frame. setData finds the row's sprites and text meshes by base name plus row index,
 * lays them out, and picks images by a type of 1, 2 or 3. It stores the index, the action sprite,
 * the friend icon sprite and the sender image ID in fields that Update and loadFBImage later read.
 * The friend icon comes from DataStore when it is there; otherwise loadFBImage downloads it from
 * the Facebook Graph API while Update spins the placeholder. Update also passes clicks on the
 * action sprite to cbFunc, so setData has to run before those fields are used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
[Serializable()]
public class ui_BattleUnit : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Base object names. Each gets the row index appended before lookup, so row 3 uses names such
    /// as "BTN_BattleItemAction3", and those objects must already exist in the scene.
    /// </summary>
    private string OBJECT_NAME_MAIN = "BattleListItem";
    private string OBJECT_NAME_ICON_BACKGROUND = "ICON_BattleItemBackground";
    private string OBJECT_NAME_ICON_IMAGE = "ICON_BattleItemImage";
    private string OBJECT_NAME_ICON_RANK = "ICON_BattleItemRankIcon";
    private string OBJECT_NAME_ICON_RANK_BG = "ICON_BattleItemRankIconBG";
    private string OBJECT_NAME_ICON_POINT = "ICON_BattleItemPointType";
    private string OBJECT_NAME_BTN_ACTION = "BTN_BattleItemAction";
    private string OBJECT_NAME_TEXT_MESSAGE = "TEXT_BattleDescription";
    private string OBJECT_NAME_TEXT_SENDER = "TEXT_BattleName";
    private string OBJECT_NAME_TEXT_TIME = "TEXT_BattleTime";
    /// <summary>
    /// Folders passed to Resources.Load; each image path is one of these plus a file name, such as
    /// "UI/Battle/btnDoBattle".
    /// </summary>
    private string RES_BATTLE_DIR = "UI/Battle/";
    private string RES_COMMON_DIR = "UI/Common/";
    private string ICON_ITEM_BACKGROUND = "backgroundListItem";
    private string ICON_ITEM_BATTLE = "btnDoBattle";
    private string ICON_WIN_ICON = "iconResultWin";
    private string ICON_LOSE_ICON = "iconResultLose";
    private string ICON_DRAW_ICON = "iconResultDraw";
    private string ICON_IMAGE_LOADING = "iconLoading";
    private string ICON_POINT_TYPE = "iconPointType";
    /// <summary>
    /// Row index last passed to setData. It builds every object name and is the second value sent
    /// to cbFunc on a click.
    /// </summary>
    private int currentIndex;
    private OTSprite triggerIcon;
    /// <summary>
    /// True while the friend icon still shows the loading placeholder. Update rotates the icon
    /// while this is set.
    /// </summary>
    private bool bIsLoading;
    private OTSprite iconFriend;
    /// <summary>
    /// Sender image ID of the row's current data. loadFBImage compares against it so a late
    /// download cannot overwrite a newer sender's icon.
    /// </summary>
    private string currentImage;
    /// <summary>
    /// Click callback, called by Update with the values 1 and currentIndex.
    /// </summary>
    public Boo.Lang.ICallable cbFunc = null;
    /// <summary>
    /// Each part of the row is handled in its own switch on type. A type other than 1, 2 or 3
    /// matches no case, so those parts keep whatever image, size, alpha and depth they had before.
    /// </summary>
    public virtual void setData(int index, BattleListItemData data, int type)
    {
        currentIndex = index;
        // The rank sprite and its background are found on every call, even for types that only
        // hide them.
        OTSprite rankicon = (OTSprite)OT.ObjectByName(OBJECT_NAME_ICON_RANK + currentIndex.ToString());
        OTSprite rankicon_bg = (OTSprite)OT.ObjectByName(OBJECT_NAME_ICON_RANK_BG + currentIndex.ToString());
        // x and y are set in two steps, each rebuilding the Vector2 from the other's current
        // value; the result is the position (-180, 0).
        rankicon.position = new UnityEngine.Vector2(-180, rankicon.position.y);
        rankicon.position = new UnityEngine.Vector2(rankicon.position.x, 0);
        switch(type)
        {
        case 1:
            rankicon.depth = 4;
            // Only a rank below 10 is drawn. The texture is picked from the number, so rank 7
            // loads "UI/Battle/rank7". A rank of 10 or more hides both the rank and its
            // background.
            if (data.rank < 10)
            {
                rankicon.image = (UnityEngine.Texture)UnityEngine.Resources.Load(RES_BATTLE_DIR + "rank" + data.rank.ToString());
                rankicon.size = new UnityEngine.Vector2(18.5f, rankicon.size.y);
                rankicon.size = new UnityEngine.Vector2(rankicon.size.x, 27.5f);
                rankicon.alpha = 1;
                // Ranks 3 and below also get a background texture with the same number plus "bg",
                // such as "rank2bg", drawn at (-180, -7) and sized 45 by 61.5.
                if (data.rank <= 3)
                {
                    rankicon_bg.image = (UnityEngine.Texture)UnityEngine.Resources.Load(RES_BATTLE_DIR + "rank" + data.rank.ToString() + "bg");
                    rankicon_bg.position = new UnityEngine.Vector2(-180, rankicon_bg.position.y);
                    rankicon_bg.position = new UnityEngine.Vector2(rankicon_bg.position.x, -7);
                    rankicon_bg.size = new UnityEngine.Vector2(45, rankicon_bg.size.y);
                    rankicon_bg.size = new UnityEngine.Vector2(rankicon_bg.size.x, 61.5f);
                    rankicon_bg.alpha = 1;
                    rankicon_bg.depth = 5;
                }
                else
                {
                    rankicon_bg.alpha = 0;
                }
            }
            else
            {
                rankicon_bg.alpha = 0;
                rankicon.alpha = 0;
            }
            break;
        // Types 2 and 3 both hide the rank and its background and set the rank depth to -5.
        case 2:
            rankicon_bg.alpha = 0;
            rankicon.alpha = 0;
            rankicon.depth = -5;
            break;
        case 3:
            rankicon_bg.alpha = 0;
            rankicon.alpha = 0;
            rankicon.depth = -5;
            break;
        }
        // The action sprite is kept in a field because Update checks it for clicks every frame.
        triggerIcon = (OTSprite)OT.ObjectByName(OBJECT_NAME_BTN_ACTION + currentIndex.ToString());
        triggerIcon.position = new UnityEngine.Vector2(165, triggerIcon.position.y);
        triggerIcon.position = new UnityEngine.Vector2(triggerIcon.position.x, 0);
        switch(type)
        {
        case 1:
            triggerIcon.image = (UnityEngine.Texture)UnityEngine.Resources.Load(RES_BATTLE_DIR + ICON_ITEM_BATTLE);
            triggerIcon.size = new UnityEngine.Vector2(triggerIcon.size.x, 74);
            // The second step copies the height into the width, so the button ends up 74 by 74.
            // The same pattern gives square icons in the other branches.
            triggerIcon.size = new UnityEngine.Vector2(triggerIcon.size.y, triggerIcon.size.y);
            triggerIcon.depth = 5;
            triggerIcon.registerInput = true;
            break;
        case 2:
            triggerIcon.image = (UnityEngine.Texture)UnityEngine.Resources.Load(RES_BATTLE_DIR + ICON_ITEM_BATTLE);
            triggerIcon.size = new UnityEngine.Vector2(triggerIcon.size.x, 74);
            triggerIcon.size = new UnityEngine.Vector2(triggerIcon.size.y, triggerIcon.size.y);
            triggerIcon.depth = -4;
            triggerIcon.registerInput = true;
            break;
        case 3:
            // Type 3 shows a result icon instead of the battle button: result 0 loads the draw
            // icon, 1 the win icon and 2 the lose icon. Any other result leaves the previous image
            // in place.
            switch(data.result)
            {
            case 0:
                triggerIcon.image = (UnityEngine.Texture)UnityEngine.Resources.Load(RES_BATTLE_DIR + ICON_DRAW_ICON);
                break;
            case 1:
                triggerIcon.image = (UnityEngine.Texture)UnityEngine.Resources.Load(RES_BATTLE_DIR + ICON_WIN_ICON);
                break;
            case 2:
                triggerIcon.image = (UnityEngine.Texture)UnityEngine.Resources.Load(RES_BATTLE_DIR + ICON_LOSE_ICON);
                break;
            }
            triggerIcon.size = new UnityEngine.Vector2(triggerIcon.size.x, 74);
            triggerIcon.size = new UnityEngine.Vector2(triggerIcon.size.y, triggerIcon.size.y);
            triggerIcon.depth = -4;
            // Input is turned off for result rows, so types 1 and 2 are the only ones with a
            // clickable action sprite.
            triggerIcon.registerInput = false;
            break;
        }
        // The row background is always the same common texture, placed at (0, 0) and sized 418.5
        // by 102.5. Only its depth depends on type.
        OTSprite back = (OTSprite)OT.ObjectByName(OBJECT_NAME_ICON_BACKGROUND + currentIndex.ToString());
        back.image = (UnityEngine.Texture)UnityEngine.Resources.Load(RES_COMMON_DIR + ICON_ITEM_BACKGROUND);
        back.position = new UnityEngine.Vector2(back.position.x, 0);
        back.position = new UnityEngine.Vector2(0, back.position.y);
        back.size = new UnityEngine.Vector2(418.5f, back.size.y);
        back.size = new UnityEngine.Vector2(back.size.x, 102.5f);
        switch(type)
        {
        case 1:
            back.depth = 6;
            break;
        case 2:
            back.depth = -3;
            break;
        case 3:
            back.depth = -3;
            break;
        }
        iconFriend = (OTSprite)OT.ObjectByName(OBJECT_NAME_ICON_IMAGE + currentIndex.ToString());
        iconFriend.image = (UnityEngine.Texture)UnityEngine.Resources.Load(RES_COMMON_DIR + ICON_IMAGE_LOADING);
        // The friend icon starts as the loading image at 40 by 40. It is replaced further down,
        // either from the cache or when the download finishes.
        iconFriend.size = new UnityEngine.Vector2(iconFriend.size.x, 40);
        iconFriend.size = new UnityEngine.Vector2(iconFriend.size.y, iconFriend.size.y);
        // Type 1 moves the friend icon right to -118 to make room for the rank at -180. Types 2
        // and 3 have no rank, so the icon sits at -170.
        switch(type)
        {
        case 1:
            iconFriend.position = new UnityEngine.Vector2(-118, iconFriend.position.y);
            iconFriend.position = new UnityEngine.Vector2(iconFriend.position.x, 0);
            iconFriend.depth = 4;
            break;
        case 2:
            iconFriend.position = new UnityEngine.Vector2(-170, iconFriend.position.y);
            iconFriend.position = new UnityEngine.Vector2(iconFriend.position.x, 0);
            iconFriend.depth = -5;
            break;
        case 3:
            iconFriend.position = new UnityEngine.Vector2(-170, iconFriend.position.y);
            iconFriend.position = new UnityEngine.Vector2(iconFriend.position.x, 0);
            iconFriend.depth = -5;
            break;
        }
        // The point type icon is drawn at 32 by 32 only for type 1, next to the point value
        // written into the time text below.
        OTSprite icon_point = (OTSprite)OT.ObjectByName(OBJECT_NAME_ICON_POINT + currentIndex.ToString());
        icon_point.position = new UnityEngine.Vector2(-56, icon_point.position.y);
        icon_point.position = new UnityEngine.Vector2(icon_point.position.x, -24);
        switch(type)
        {
        case 1:
            icon_point.image = (UnityEngine.Texture)UnityEngine.Resources.Load(RES_BATTLE_DIR + ICON_POINT_TYPE);
            icon_point.size = new UnityEngine.Vector2(icon_point.size.x, 32);
            icon_point.size = new UnityEngine.Vector2(icon_point.size.y, icon_point.size.y);
            icon_point.alpha = 1;
            icon_point.depth = 5;
            break;
        case 2:
            icon_point.alpha = 0;
            icon_point.depth = -4;
            break;
        case 3:
            icon_point.alpha = 0;
            icon_point.depth = -4;
            break;
        }
        // Each text object is looked up by name and its TextMesh component is read. A missing
        // object would make the GetComponent call fail.
        UnityEngine.TextMesh textSenderName = (UnityEngine.TextMesh)UnityEngine.GameObject.Find(OBJECT_NAME_TEXT_SENDER + currentIndex.ToString()).GetComponent(typeof(UnityEngine.TextMesh));
        UnityEngine.TextMesh textMessage = (UnityEngine.TextMesh)UnityEngine.GameObject.Find(OBJECT_NAME_TEXT_MESSAGE + currentIndex.ToString()).GetComponent(typeof(UnityEngine.TextMesh));
        UnityEngine.TextMesh textTime = (UnityEngine.TextMesh)UnityEngine.GameObject.Find(OBJECT_NAME_TEXT_TIME + currentIndex.ToString()).GetComponent(typeof(UnityEngine.TextMesh));
        switch(type)
        {
        case 1:
            // Text positions are set in world coordinates through the helpers below. Type 1 shifts
            // the text right of the rank and friend icon, and types 2 and 3 line all three texts
            // up at -136.
            setPositionX(UnityEngine.GameObject.Find(OBJECT_NAME_TEXT_SENDER + currentIndex.ToString()).transform, -70);
            setPositionX(UnityEngine.GameObject.Find(OBJECT_NAME_TEXT_MESSAGE + currentIndex.ToString()).transform, -70);
            setPositionX(UnityEngine.GameObject.Find(OBJECT_NAME_TEXT_TIME + currentIndex.ToString()).transform, -40);
            setPositionZ(UnityEngine.GameObject.Find(OBJECT_NAME_TEXT_SENDER + currentIndex.ToString()).transform, 5);
            setPositionZ(UnityEngine.GameObject.Find(OBJECT_NAME_TEXT_MESSAGE + currentIndex.ToString()).transform, 5);
            setPositionZ(UnityEngine.GameObject.Find(OBJECT_NAME_TEXT_TIME + currentIndex.ToString()).transform, 5);
            break;
        case 2:
            setPositionX(UnityEngine.GameObject.Find(OBJECT_NAME_TEXT_SENDER + currentIndex.ToString()).transform, -136);
            setPositionX(UnityEngine.GameObject.Find(OBJECT_NAME_TEXT_MESSAGE + currentIndex.ToString()).transform, -136);
            setPositionX(UnityEngine.GameObject.Find(OBJECT_NAME_TEXT_TIME + currentIndex.ToString()).transform, -136);
            setPositionZ(UnityEngine.GameObject.Find(OBJECT_NAME_TEXT_SENDER + currentIndex.ToString()).transform, -4);
            setPositionZ(UnityEngine.GameObject.Find(OBJECT_NAME_TEXT_MESSAGE + currentIndex.ToString()).transform, -4);
            setPositionZ(UnityEngine.GameObject.Find(OBJECT_NAME_TEXT_TIME + currentIndex.ToString()).transform, -4);
            break;
        case 3:
            setPositionX(UnityEngine.GameObject.Find(OBJECT_NAME_TEXT_SENDER + currentIndex.ToString()).transform, -136);
            setPositionX(UnityEngine.GameObject.Find(OBJECT_NAME_TEXT_MESSAGE + currentIndex.ToString()).transform, -136);
            setPositionX(UnityEngine.GameObject.Find(OBJECT_NAME_TEXT_TIME + currentIndex.ToString()).transform, -136);
            setPositionZ(UnityEngine.GameObject.Find(OBJECT_NAME_TEXT_SENDER + currentIndex.ToString()).transform, -4);
            setPositionZ(UnityEngine.GameObject.Find(OBJECT_NAME_TEXT_MESSAGE + currentIndex.ToString()).transform, -4);
            setPositionZ(UnityEngine.GameObject.Find(OBJECT_NAME_TEXT_TIME + currentIndex.ToString()).transform, -4);
            break;
        }
        textSenderName.text = data.senderName;
        // The time text shows data.point for type 1 and data.time for types 2 and 3. Type 2 alone
        // fills the message text, with a fixed challenge line.
        switch(type)
        {
        case 1:
            textMessage.text = string.Empty;
            textTime.text = data.point.ToString();
            break;
        case 2:
            textMessage.text = "向你發出挑戰!";
            textTime.text = data.time;
            break;
        case 3:
            textMessage.text = string.Empty;
            textTime.text = data.time;
            break;
        }
        // Recorded before any download starts, so a download still running for an earlier sender
        // sees the ID change and drops its result.
        currentImage = data.senderImage;
        UnityEngine.Texture2D friendImage = DataStore.getFriendIconByID(data.senderImage);
        // A cached icon is shown at once at 60 by 60 with its rotation reset, undoing the spin of
        // any earlier loading state.
        if (friendImage != null)
        {
            bIsLoading = false;
            iconFriend.image = friendImage;
            iconFriend.rotation = 0;
            int jpgSize = 60;
            iconFriend.size = new UnityEngine.Vector2(iconFriend.size.x, jpgSize);
            iconFriend.size = new UnityEngine.Vector2(jpgSize, iconFriend.size.y);
        }
        else
        {
            // With no cached icon, the loading flag makes Update spin the placeholder until
            // loadFBImage replaces it.
            bIsLoading = true;
            StartCoroutine_Auto(loadFBImage(data.senderImage));
        }
    }

    /// <summary>
    /// Transform.position returns a Vector3 copy, so the changed copy has to be assigned back for
    /// the move to take effect. setPositionZ works the same way for z.
    /// </summary>
    private static void setPositionX(UnityEngine.Transform target, float value)
    {
        UnityEngine.Vector3 position = target.position;
        position.x = value;
        target.position = position;
    }

    private static void setPositionZ(UnityEngine.Transform target, float value)
    {
        UnityEngine.Vector3 position = target.position;
        position.z = value;
        target.position = position;
    }

    private System.Collections.IEnumerator loadFBImage(string uid)
    {
        // Asks the Graph API for the user's picture at 80 by 80. The texture is still shown at 60
        // by 60, the same size as cached icons.
        string url = "https://graph.facebook.com/" + uid + "/picture?width=80&height=80";
        UnityEngine.WWW www = new UnityEngine.WWW(url);
        yield return www;
        // On error only a log line is written. bIsLoading stays true, so the loading icon keeps
        // spinning.
        // A download for a sender the row no longer shows is dropped.
        if (www.error != null)
        {
            UnityEngine.Debug.Log("[WEB-ERROR] www return ERROR");
        }
        else if (uid == currentImage)
        {
            // Shows the downloaded texture exactly as the cache path in setData does, which stops
            // the spinning in Update.
            bIsLoading = false;
            iconFriend.image = www.texture;
            iconFriend.rotation = 0;
            int jpgSize = 60;
            iconFriend.size = new UnityEngine.Vector2(iconFriend.size.x, jpgSize);
            iconFriend.size = new UnityEngine.Vector2(jpgSize, iconFriend.size.y);
            // The downloaded texture is pushed onto DataStore.friendIconData under this user ID.
            FriendIconData tempFriendIconData = new FriendIconData();
            tempFriendIconData.fbId = uid;
            tempFriendIconData.icon = www.texture;
            DataStore.friendIconData.push(tempFriendIconData);
        }
    }

    /// <summary>
    /// Runs every frame, whether or not setData has filled the row yet.
    /// </summary>
    public virtual void Update()
    {
        if (bIsLoading)
        {
            // Turns the placeholder by one unit per frame, so the spin speed follows the frame
            // rate.
            iconFriend.rotation += 1;
        }
        // For result rows (type 3), registerInput was turned off in setData.
        if (OT.Clicked(triggerIcon))
        {
            cbFunc.Call(new object[]{1, currentIndex});
        }
    }

    /// <summary>
    /// Empty; it has no effect on the row.
    /// </summary>
    public virtual void Main()
    {
    }

}
