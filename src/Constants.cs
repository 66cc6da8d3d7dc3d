/*
 * Holds the game's shared codes and settings as static fields and constants of one component
 * class, so callers read them as Constants.NAME without any instance. Values are grouped by prefix
 * into families: board layout, board and block statuses, block types and trigger kinds, clear
 * types, effects and scores, game statuses, modes and skills, cat states, web and message
 * commands, sound codes, item types and ids, data paths, and UI panel codes. The same number
 * recurs across families, so a value only has meaning next to the family it came from. The const
 * members are fixed when callers compile, while the static ones are ordinary fields that any code
 * may reassign while the game runs.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Every member is static or const, so an instance of this component carries no data of its own and
/// nothing in it is saved per object.
/// </summary>
[System.Serializable]
public class Constants : MonoBehaviour { 



    //────────────────────────
    //  遊戲設定常數
    //────────────────────────
    [System.NonSerialized]
    public static int BASE_POSITION_X = 10;
    [System.NonSerialized]
    public static int BASE_POSITION_Y = 136;
    [System.NonSerialized]
    public static string FACEBOOK_APP_ID = "YOUR_FACEBOOK_APP_ID";
    [System.NonSerialized]
    public static string APP_URL = "https://play.google.com/store/apps/details?id=com.example.fruitcats";
    [System.NonSerialized]
    public static string FEED_IMAGE_URL_CAT = "http://www.studio.example/fruitcats/images/facebook/FEED-C-03.jpg";
    [System.NonSerialized]
    public static string FEED_IMAGE_URL_BATTLE = "http://www.studio.example/fruitcats/images/facebook/FEED-B-03.jpg";
    [System.NonSerialized]
    public static string FEED_IMAGE_URL_ADV = "http://www.studio.example/fruitcats/images/facebook/FEED-A-03.jpg";
    [System.NonSerialized]
    public static bool SCREEN_SCALE_BASE = false;
    [System.NonSerialized]
    public static float OT_TWEEN_SCALE_RATE = 2.14f;
    /// <summary>
    /// The base screen size, 480 by 800, is declared as float so the block position formulas below
    /// work in float arithmetic.
    /// </summary>
    [System.NonSerialized]
    public static float BASE_SCREEN_WIDTH = 480;
    [System.NonSerialized]
    public static float BASE_SCREEN_HEIGHT = 800;
    /// <summary>
    /// One block cell is 76 base units wide, so the seven cells of a row span 7 × 76 = 532 units.
    /// </summary>
    [System.NonSerialized]
    public static float BLOCK_WIDTH = 76.0f;
    /// <summary>
    /// Both rates start at 0, and nothing in this class assigns them.
    /// </summary>
    [System.NonSerialized]
    public static float BLOCK_WIDTH_RATE = 0;
    [System.NonSerialized]
    public static float BLOCK_HEIGHT_RATE = 0;
    /// <summary>
    /// Static initializers run in textual order, so BASE_SCREEN_WIDTH must stay declared above this
    /// line; if it were moved below, it would still read 0 here and the result would be −266. With
    /// the current values: 480 / 2 − 3.5 × 76 = 240 − 266 = −26. The 3.5 is half of the seven
    /// columns. The literal 76 is used here rather than BLOCK_WIDTH, so changing BLOCK_WIDTH alone
    /// does not move this base.
    /// </summary>
    [System.NonSerialized]
    public static float BLOCK_BASE_POS_X = BASE_SCREEN_WIDTH/2 - 3.5f*76;
    /// <summary>
    /// Worked through: (800 − 480 + 20) / 2 − 3.5 × 76 = 340 / 2 − 266 = 170 − 266 = −96. Like the
    /// x base, it depends on the screen sizes declared above and on the literal 76.
    /// </summary>
    [System.NonSerialized]
    public static float BLOCK_BASE_POS_Y = (BASE_SCREEN_HEIGHT - BASE_SCREEN_WIDTH + 20)/ 2 - 3.5f*76;
    /// <summary>
    /// Screen.width and Screen.height are read once, when the class's static fields are first
    /// initialized. Later changes to the resolution or orientation are not reflected in these two
    /// fields.
    /// </summary>
    [System.NonSerialized]
    public static int SCREEN_WIDTH = Screen.width;
    [System.NonSerialized]
    public static int SCREEN_HEIGHT = Screen.height;
    /// <summary>
    /// The board is 7 by 7, 49 cells in all. The 3.5 in the base positions above assumes this 7, so
    /// changing the count alone leaves those offsets unchanged.
    /// </summary>
    [System.NonSerialized]
    public static int NUM_BLOCK_HORIZON = 7;
    [System.NonSerialized]
    public static int NUM_BLOCK_VERTICLE = 7;
    /// <summary>
    /// The board statuses are −1, then 1 to 4, with nothing at 0. A newly created int field, which
    /// starts at 0, therefore matches none of them until it is assigned.
    /// </summary>
    [System.NonSerialized]
    public static int CHESS_STATUS_GAME_READY              = -1;
    [System.NonSerialized]
    public static int CHESS_STATUS_GAME_PROCESSING         = 1;
    /// <summary>
    /// From here on the board statuses are const, so they can serve as switch case labels.
    /// GAME_READY and GAME_PROCESSING above are static, so C# allows them only in if-style
    /// comparisons.
    /// </summary>
    [System.NonSerialized]
    public const int CHESS_STATUS_CLEAR_AND_FALLING       = 2;
	[System.NonSerialized]
	public const int CHESS_STATUS_SWITCHING = 3;
	[System.NonSerialized]
	public const int CHESS_STATUS_SWITCHING_BACK = 4;
    /// <summary>
    /// Block statuses form clusters: 0 to 7, then 10 to 15, then 20 and 30. No status here uses 8,
    /// 9 or 16 to 19. STANDBY is 0, the value an unset int field already holds.
    /// </summary>
    [System.NonSerialized]
    public static int BLOCK_STATUS_STANDBY = 0;
    [System.NonSerialized]
    public static int BLOCK_STATUS_FALLING = 1;
    [System.NonSerialized]
    public static int BLOCK_STATUS_FALLING_DONE = 2;
    [System.NonSerialized]
    public static int BLOCK_STATUS_FALLING_REPLACE = 3;
    [System.NonSerialized]
    public static int BLOCK_STATUS_MOVING = 4;
    [System.NonSerialized]
    public static int BLOCK_STATUS_SWITCHING = 5;
	[System.NonSerialized]
	public static int BLOCK_STATUS_REFRESH_MOVE_START = 6;
	[System.NonSerialized]
	public static int BLOCK_STATUS_REFRESH_MOVE_END = 7;
	[System.NonSerialized]
    public static int BLOCK_STATUS_CLEAR = 10;
    /// <summary>
    /// The five CLEAR_THEN_*_CAN statuses (11 to 15) follow the same order as
    /// CLEAR_EFFECT_TRANSFER_TO_CAN_01 to 05 (10 to 14) and SOUND_CODE_CAN_1 to 5 (6 to 10).
    /// Matching entries sit at different numbers, so going from one family to another needs an
    /// offset: for example, effect 10 and status 11 are both first in their lists.
    /// </summary>
    [System.NonSerialized]
    public static int BLOCK_STATUS_CLEAR_THEN_SMALL_CAN   = 11;
    [System.NonSerialized]
    public static int BLOCK_STATUS_CLEAR_THEN_MEDIUM_CAN  = 12;
    [System.NonSerialized]
    public static int BLOCK_STATUS_CLEAR_THEN_LARGE_CAN   = 13;
    [System.NonSerialized]
    public static int BLOCK_STATUS_CLEAR_THEN_SUPER_CAN   = 14;
    [System.NonSerialized]
    public static int BLOCK_STATUS_CLEAR_THEN_EXTRA_SUPER_CAN = 15;
    [System.NonSerialized]
    public static int BLOCK_STATUS_CLEAR_SPECIAL = 20;
    [System.NonSerialized]
    public static int BLOCK_STATUS_TRANSFER =   30;
    /// <summary>
    /// CLOSE is 0, so an unset UI status field reads as closed.
    /// </summary>
    [System.NonSerialized]
    public static int UI_STATUS_CLOSE = 0;
    [System.NonSerialized]
    public static int UI_STATUS_STANDBY = 1;
    [System.NonSerialized]
    public static int UI_STATUS_MOVING = 2;
    /// <summary>
    /// The response codes run from 1 to 4 with no 0, so an unset field matches none of them.
    /// </summary>
    [System.NonSerialized]
    public static int BLOCK_RESPONSE_MOUSEDOWN  = 1;
    [System.NonSerialized]
    public static int BLOCK_RESPONSE_MOVE_FINISH  = 2;
    [System.NonSerialized]
    public static int BLOCK_RESPONSE_CLEAR_FINISH = 3;
    [System.NonSerialized]
    public static int BLOCK_RESPONSE_REFRESH_FINISH = 4;
    [System.NonSerialized]
    public static int BLOCK_COLOR_RANDOM = -5;
    /// <summary>
    /// The block type codes are not in numeric order as declared: 100, 999, 110, 410, 310, 200,
    /// 500, 600, 700. STUCK's 999 is the same number as the NONE trigger codes below, so a type
    /// value must never be compared against a trigger-kind code.
    /// </summary>
    [System.NonSerialized]
    public static int BLOCK_TYPE_NORMAL = 100;
    [System.NonSerialized]
    public static int BLOCK_TYPE_STUCK = 999;
    [System.NonSerialized]
    public static int BLOCK_TYPE_CAN = 110;
    [System.NonSerialized]
    public static int BLOCK_TYPE_ICE = 410;
    [System.NonSerialized]
    public static int BLOCK_TYPE_STONE =  310;
    [System.NonSerialized]
    public static int BLOCK_TYPE_IRON = 200;
    [System.NonSerialized]
    public static int BLOCK_TYPE_CATITEM = 500;
    [System.NonSerialized]
    public static int BLOCK_TYPE_ROADBLOCK = 600;
    [System.NonSerialized]
    public static int BLOCK_TYPE_CLOCK = 700;
    [System.NonSerialized]
    public static int BLOCK_GRAVITY_TYPE_NORMAL = 1;
    [System.NonSerialized]
    public static int BLOCK_GRAVITY_TYPE_ROOT = 2;
    /// <summary>
    /// The self-trigger kinds are NORMAL 1, NORMAL_ONLY 2 and SPECIAL_ONLY 3, with 3 declared after
    /// NONE. The near-trigger family below repeats the same four numbers, and the turn-trigger
    /// family uses 1, 2 and 999.
    /// </summary>
    [System.NonSerialized]
    public static int BLOCK_SELF_TRIGGER_TYPE_NORMAL = 1;
    [System.NonSerialized]
    public static int BLOCK_SELF_TRIGGER_TYPE_NORMAL_ONLY = 2;
    /// <summary>
    /// NONE is 999, not 0, so it stays clear of the numbered types; a field left at 0 matches none
    /// of them.
    /// </summary>
    [System.NonSerialized]
    public static int BLOCK_SELF_TRIGGER_TYPE_NONE = 999;
    [System.NonSerialized]
    public static int BLOCK_SELF_TRIGGER_TYPE_SPECIAL_ONLY = 3;
    [System.NonSerialized]
    public static int BLOCK_NEAR_TRIGGER_TYPE_NORMAL = 1;
    [System.NonSerialized]
    public static int BLOCK_NEAR_TRIGGER_TYPE_NORMAL_ONLY = 2;
    [System.NonSerialized]
    public static int BLOCK_NEAR_TRIGGER_TYPE_NONE = 999;
    [System.NonSerialized]
    public static int BLOCK_NEAR_TRIGGER_TYPE_SPECIAL_ONLY = 3;
    [System.NonSerialized]
    public static int BLOCK_TURN_TRIGGER_TYPE_TURN_ALWAYS = 1;
    [System.NonSerialized]
    public static int BLOCK_TURN_TRIGGER_TYPE_TURN_BY_BOARD = 2;
    [System.NonSerialized]
    public static int BLOCK_TURN_TRIGGER_TYPE_NONE = 999;
    /// <summary>
    /// NONE is 0 and the three actions are 100 to 102, so an unset action field means no action.
    /// </summary>
    [System.NonSerialized]
    public static int BLOCK_ACTION_TYPE_NONE = 0;
    [System.NonSerialized]
    public static int BLOCK_ACTION_TYPE_COLOR_CHANGE = 100;
    [System.NonSerialized]
    public static int BLOCK_ACTION_TYPE_CROSS_1 = 101;
    [System.NonSerialized]
    public static int BLOCK_ACTION_TYPE_BOOM_COUNTDOWN = 102;
    /// <summary>
    /// The clear types are numbered 0 to 6, then 10, 20 and 21. LINE_BOOM (2) is declared after
    /// BOX_BOOM (3), so declaration order does not match numeric order.
    /// </summary>
    [System.NonSerialized]
    public static int BLOCK_CLEAR_TYPE_NONE = 0;
    [System.NonSerialized]
    public static int BLOCK_CLEAR_TYPE_NORMAL = 1;
    [System.NonSerialized]
    public static int BLOCK_CLEAR_TYPE_BOX_BOOM = 3;
    [System.NonSerialized]
    public static int BLOCK_CLEAR_TYPE_LINE_BOOM = 2;
    [System.NonSerialized]
    public static int BLOCK_CLEAR_TYPE_CROSS_BOOM = 4;
    [System.NonSerialized]
    public static int BLOCK_CLEAR_TYPE_TRIPLE_LINE_BOOM = 5;
    [System.NonSerialized]
    public static int BLOCK_CLEAR_TYPE_FULL_BOOM = 6;
    [System.NonSerialized]
    public static int BLOCK_CLEAR_TYPE_COLOR_BOOM = 10;
    [System.NonSerialized]
    public static int BLOCK_CLEAR_TYPE_TRANSFER_TYPE = 20;
    [System.NonSerialized]
    public static int BLOCK_CLEAR_TYPE_ADD_TIME = 21;
    /// <summary>
    /// The 3-, 4- and 5-match scores are 100, 200 and 300, rising by 100 for each extra block.
    /// SPECIAL is also 100, the same as SCORE_3.
    /// </summary>
    [System.NonSerialized]
    public static int BLOCK_CLEAR_SCORE_3 = 100;
    [System.NonSerialized]
    public static int BLOCK_CLEAR_SCORE_4 = 200;
    [System.NonSerialized]
    public static int BLOCK_CLEAR_SCORE_5 = 300;
    [System.NonSerialized]
    public static int BLOCK_CLEAR_SCORE_SPECIAL = 100;
    /// <summary>
    /// Zero: no clear effect.
    /// </summary>
    [System.NonSerialized]
    public const int BLOCK_CLEAR_EFFECT_NONE = 0;
    /// <summary>
    /// NOT_SET is −1, which is outside the effect range 0 to 14, so it cannot be mistaken for NONE
    /// or any real effect. Unlike its neighbours it is static rather than const, so it cannot be a
    /// case label.
    /// </summary>
    [System.NonSerialized]
    public static int BLOCK_CLEAR_EFFECT_NOT_SET = -1;
    [System.NonSerialized]
    public const int BLOCK_CLEAR_EFFECT_NORMAL = 1;
    /// <summary>
    /// Each vertical effect is one below its horizontal partner: 2 and 3, 5 and 6, 7 and 8.
    /// </summary>
    [System.NonSerialized]
    public const int BLOCK_CLEAR_EFFECT_VERTICLE_LINE = 2;
    [System.NonSerialized]
    public const int BLOCK_CLEAR_EFFECT_HORIZON_LINE = 3;
    [System.NonSerialized]
    public const int BLOCK_CLEAR_EFFECT_BOX_BOMB = 4;
    [System.NonSerialized]
    public const int BLOCK_CLEAR_EFFECT_BOX_BOMB_AND_VERTICLE = 5;
    [System.NonSerialized]
    public const int BLOCK_CLEAR_EFFECT_BOX_BOMB_AND_HORIZON = 6;
    [System.NonSerialized]
    public const int BLOCK_CLEAR_EFFECT_VERTICLE_LINE_TRIPLE = 7;
    [System.NonSerialized]
    public const int BLOCK_CLEAR_EFFECT_HORIZON_LINE_TRIPLE = 8;
    [System.NonSerialized]
    public const int BLOCK_CLEAR_EFFECT_FULL_BOMB = 9;
    /// <summary>
    /// TRANSFER_TO_CAN_01 to 05 are the consecutive values 10 to 14, so the n-th entry is 9 + n.
    /// </summary>
    [System.NonSerialized]
    public const int BLOCK_CLEAR_EFFECT_TRANSFER_TO_CAN_01 = 10; 
    [System.NonSerialized]
    public const int BLOCK_CLEAR_EFFECT_TRANSFER_TO_CAN_02 = 11;
    [System.NonSerialized]
    public const int BLOCK_CLEAR_EFFECT_TRANSFER_TO_CAN_03 = 12; 
    [System.NonSerialized]
    public const int BLOCK_CLEAR_EFFECT_TRANSFER_TO_CAN_04 = 13;
    [System.NonSerialized]
    public const int BLOCK_CLEAR_EFFECT_TRANSFER_TO_CAN_05 = 14;
    
    //────────────────────────
    //  遊戲狀態常數
    //────────────────────────
    [System.NonSerialized]
    public static int GAME_STATUS_INIT = 0;
    /// <summary>
    /// The game statuses run without gaps from INIT = 0 to CONTINUE = 7. Because INIT is 0, an
    /// unset status field already reads as INIT.
    /// </summary>
    [System.NonSerialized]
    public static int GAME_STATUS_START = 1;
    [System.NonSerialized]
    public static int GAME_STATUS_STANDBY = 2;
    [System.NonSerialized]
    public static int GAME_STATUS_PROCESS = 3;
    [System.NonSerialized]
    public static int GAME_STATUS_END = 4;
    [System.NonSerialized]
    public static int GAME_STATUS_RESULT = 5;
    [System.NonSerialized]
    public static int GAME_STATUS_LEAVE = 6;
    [System.NonSerialized]
    public static int GAME_STATUS_CONTINUE = 7;
    
    //遊戲方式
    [System.NonSerialized]
    public static int GAME_MAIN_TYPE_TIME = 1;
    [System.NonSerialized]
    public static int GAME_MAIN_TYPE_STEP = 2;
    
    //觸發遊戲條件的類型
    [System.NonSerialized]
    public static int GAME_OBJECT_TYPE_SCORE = 1;
    /// <summary>
    /// The object types run from 1 to 4 with no 0, so an unset field matches none of them.
    /// </summary>
    [System.NonSerialized]
    public static int GAME_OBJECT_TYPE_BLOCK_CLEAR = 2;
    [System.NonSerialized]
    public static int GAME_OBJECT_TYPE_CREATE_BLOCK = 3;
    [System.NonSerialized]
    public static int GAME_OBJECT_TYPE_NO_BLOCK = 4;
    
    //三種遊戲模式
    [System.NonSerialized]
    public static int GAME_MODE_NORMAL = 1;
    [System.NonSerialized]
    public static int GAME_MODE_CHALLENGE = 2;
    [System.NonSerialized]
    public static int GAME_MODE_BOSS = 3;
    
    //技能發動的項目
    [System.NonSerialized]
    public const int GAME_SKILL_CLEAR_1_HORIZON_LINE = 1;
    /// <summary>
    /// The first three skill actions are const; the cat-colour skills 4 to 8 are static. The cat
    /// skills go red, green, orange, purple, yellow, the same colour order as ITEM_ID_BLOCK_RED to
    /// ITEM_ID_BLOCK_YELLOW (50101 to 50105).
    /// </summary>
    [System.NonSerialized]
    public const int GAME_SKILL_CLEAR_ONE_BLOCK = 2;
    [System.NonSerialized]
    public const int GAME_SKILL_REFRESH_BOARD = 3;
    [System.NonSerialized]
    public static int GAME_SKILL_CAT_SKILL_RED = 4;
    [System.NonSerialized]
    public static int GAME_SKILL_CAT_SKILL_GREEN = 5;
    [System.NonSerialized]
    public static int GAME_SKILL_CAT_SKILL_ORANGE= 6;
    [System.NonSerialized]
    public static int GAME_SKILL_CAT_SKILL_PURPLE = 7;
    [System.NonSerialized]
    public static int GAME_SKILL_CAT_SKILL_YELLOW= 8;
    
    
    //技能項目
    [System.NonSerialized]
    public static int GAME_SKILL_TYPE_CLEAR_NUMBER_NORMAL_BLOCK = 1;
    /// <summary>
    /// These skill types are numbered 1 to 8 in the same order as the skillType list beside
    /// CatSkillData.type.
    /// </summary>
    [System.NonSerialized]
    public static int GAME_SKILL_TYPE_CLEAR_HORIZON_FROM_BOTTON = 2;
    [System.NonSerialized]
    public static int GAME_SKILL_TYPE_CLEAR_VERTICLE_LEFT_RIGHT = 3;  
    [System.NonSerialized]
    public static int GAME_SKILL_TYPE_CLEAR_NUMBER_TARGET_BLOCK = 4;
    [System.NonSerialized]
    public static int GAME_SKILL_TYPE_CLEAR_ALL_BLOCK = 5;
    [System.NonSerialized]
    public static int GAME_SKILL_TYPE_CLEAR_ALL_TARGET_BLOCK = 6;
    [System.NonSerialized]
    public static int GAME_SKILL_TYPE_CLEAR_ALL_NORMAL_BLOCK = 7;
    [System.NonSerialized]
    public static int GAME_SKILL_TYPE_TRANSFER_BLOCK = 8;

    //────────────────────────
    //  貓狀態常數
    //────────────────────────
    [System.NonSerialized]
    public static int CAT_FACE_NORMAL = 0;
    /// <summary>
    /// The face, move and view families all start at 0, so an unset field reads as NORMAL, HOLD and
    /// HOLD respectively.
    /// </summary>
    [System.NonSerialized]
    public static int CAT_FACE_HAPPY = 1;
    [System.NonSerialized]
    public static int CAT_FACE_SAD = 2;
    [System.NonSerialized]
    public static int CAT_MOVE_TYPE_HOLD = 0;
    [System.NonSerialized]
    public static int CAT_MOVE_TYPE_STANDBY = 1;
    [System.NonSerialized]
    public static int CAT_MOVE_TYPE_SWING = 2;
    [System.NonSerialized]
    public static int CAT_MOVE_TYPE_SWING_JUMP = 3;
    [System.NonSerialized]
    public static int CAT_MOVE_TYPE_JUMP = 4;
    [System.NonSerialized]
    public static int CAT_MOVE_TYPE_SAD_AND_SIGH = 5;
    [System.NonSerialized]
    public static int CAT_VIEW_HOLD = 0;
    [System.NonSerialized]
    public static int CAT_VIEW_MOVING = 1;
    /// <summary>
    /// The bubble codes start at 1, so 0 matches no bubble. The weather codes below start with NONE
    /// = 0, the default of an int field such as CatDictData.weather.
    /// </summary>
    [System.NonSerialized]
    public static int CAT_BUBBLE_HEART = 1;
    [System.NonSerialized]
    public static int CAT_BUBBLE_THIRSTY = 2;
    [System.NonSerialized]
    public static int CAT_BUBBLE_HUNGRY = 3;
    [System.NonSerialized]
    public static int CAT_BUBBLE_ANGRY = 4;
    [System.NonSerialized]
    public static int CAT_BUBBLE_STRONG = 5;
    [System.NonSerialized]
    public static int CAT_WEATHER_NONE = 0;
    [System.NonSerialized]
    public static int CAT_WEATHER_SUNNY = 1;
    [System.NonSerialized]
    public static int CAT_WEATHER_SHADOW = 2;
    [System.NonSerialized]
    public static int CAT_WEATHER_RAIN = 3;
    [System.NonSerialized]
    public static int CAT_WEATHER_SNOW = 4;
    
    
    //────────────────────────
    //  UserData 資料表
    //────────────────────────
    
    
    [System.NonSerialized]
    public static int CAT_DECORATE_SHEET_BACKGROUND = 1;
    /// <summary>
    /// Both the decorate sheets (1 to 3) and the decoration commands (1 to 5) leave 0 unused.
    /// </summary>
    [System.NonSerialized]
    public static int CAT_DECORATE_SHEET_BACKPACK = 2;
    [System.NonSerialized]
    public static int CAT_DECORATE_SHEET_CURRENT = 3;
    
    [System.NonSerialized]
    public static int CAT_TEMP_DECORATE_CMD_SET_ON = 1;
    [System.NonSerialized]
    public static int CAT_TEMP_DECORATE_CMD_TAKE_OFF = 2;
    [System.NonSerialized]
    public static int CAT_TEMP_DECORATE_CMD_MOVE = 3;
    [System.NonSerialized]
    public static int CAT_TEMP_DECORATE_CMD_DELETE = 4;
    [System.NonSerialized]
    public static int CAT_TEMP_DECORATE_CMD_BACKGROUND = 5;
    
    
    
    //────────────────────────
    //  工作指令常數
    //────────────────────────
    [System.NonSerialized]
    public static int WEB_CMD_REQUEST_TIME = 1;
    /// <summary>
    /// REQUEST_TIME (1) stands alone; after it, the commands come in pairs n and n + 1, where each
    /// *_TIME code is one below its command. For example, LOCAL_LOGIN_TIME is 2 and LOCAL_LOGIN is
    /// 3; from 16 on, every *_TIME code is even and every command odd, as in READ_MESSAGE_LIST_TIME
    /// 16 and READ_MESSAGE_LIST 17. Codes 6 to 15 are not used here.
    /// </summary>
    [System.NonSerialized]
    public static int WEB_CMD_REQUEST_LOCAL_LOGIN_TIME = 2;
    [System.NonSerialized]
    public static int WEB_CMD_REQUEST_LOCAL_LOGIN = 3;
    [System.NonSerialized]
    public static int WEB_CMD_REQUEST_FB_LOGIN_TIME = 4;
    [System.NonSerialized]
    public static int WEB_CMD_REQUEST_FB_LOGIN = 5;
    [System.NonSerialized]
    public static int WEB_CMD_READ_MESSAGE_LIST_TIME = 16;
    [System.NonSerialized]
    public static int WEB_CMD_READ_MESSAGE_LIST = 17;   //讀取信件索引  
    [System.NonSerialized]
    public static int WEB_CMD_WRITE_MESSAGE_TIME = 18;
    [System.NonSerialized]
    public static int WEB_CMD_WRITE_MESSAGE = 19;       //寫入一個信件
    [System.NonSerialized]
    public static int WEB_CMD_REQUEST_MY_OWN_GOLD_TIME = 20;
    [System.NonSerialized]
    public static int WEB_CMD_REQUEST_MY_OWN_GOLD = 21;  
    [System.NonSerialized]
    public static int WEB_CMD_REQUEST_MARKET_LIST_TIME = 22;
    [System.NonSerialized]
    public static int WEB_CMD_REQUEST_MARKET_LIST = 23; //讀取市集的道具清單    
    [System.NonSerialized]
    public static int WEB_CMD_REQUEST_PVP_RANK_LIST_TIME = 24;
    [System.NonSerialized]
    public static int WEB_CMD_REQUEST_PVP_RANK_LIST = 25;//讀取PVP前十名清單 
    [System.NonSerialized]
    public static int WEB_CMD_REQUEST_PVP_MY_POINT_TIME = 26;  
    [System.NonSerialized]
    public static int WEB_CMD_REQUEST_PVP_MY_POINT = 27; //讀出我的 PVP積分  
    [System.NonSerialized]
    public static int WEB_CMD_WRITE_PVP_RESULT_TIME = 28;
    [System.NonSerialized]
    public static int WEB_CMD_WRITE_PVP_RESULT= 29; //寫入 PVP比賽結果
    [System.NonSerialized]
    public static int WEB_CMD_READ_PVP_RESULT_TIME = 30;
    [System.NonSerialized]
    public static int WEB_CMD_READ_PVP_RESULT = 31; //讀出 PVP比賽對手的所有記錄
    [System.NonSerialized]
    public static int WEB_CMD_RADEON_CODE_TIME = 32;
    [System.NonSerialized]
    public static int WEB_CMD_RADEON_CODE = 33; //驗證 Payment ---> Radeon Code
    [System.NonSerialized]
    public static int WEB_CMD_PAY_RECORD_TIME = 34;
    [System.NonSerialized]
    public static int WEB_CMD_PAY_RECORD = 35; //寫入 Pay Record
    
    //────────────────────────
    //  訊息指令常數
    //────────────────────────
    [System.NonSerialized]
    public static int WEB_MSG_CMD_ASK_ENERGY = 1;               //詢問好友體力
    /// <summary>
    /// The message command codes have gaps: 1, 2, 7, 10, 15. Code that tests a UserMessageUnit type
    /// must use these exact values rather than a range.
    /// </summary>
    [System.NonSerialized]
    public static int WEB_MSG_CMD_SEND_ENERGY = 2;              //送出好友體力
    [System.NonSerialized]
    public static int WEB_MSG_CMD_SEND_GIFT = 7;                //送禮物
    [System.NonSerialized]
    public static int WEB_MSG_CMD_START_CHALLENGE = 10;         //挑戰好友通知
    [System.NonSerialized]
    public static int WEB_MSG_CMD_CHALLENGE_RESULT = 15;        //宣告挑戰結果
    
    //────────────────────────
    //  Radeon 常數
    //────────────────────────
    [System.NonSerialized]
    public static int WEB_RADEON_TYPE_ITEM = 1;   
    /// <summary>
    /// The three RADEON types are 1 to 3.
    /// </summary>
    [System.NonSerialized]
    public static int WEB_RADEON_TYPE_ENERGY = 2;
    [System.NonSerialized]
    public static int WEB_RADEON_TYPE_CAT = 3;

    //────────────────────────
    //  聲音代號常數
    //────────────────────────
    [System.NonSerialized]
    public static int SOUND_CODE_CLICK = 1;
    /// <summary>
    /// The sound codes run from 1 to 17 without gaps. CAN_1 to CAN_5 occupy 6 to 10.
    /// </summary>
    [System.NonSerialized]
    public static int SOUND_CODE_CLEAR_3 = 2;
    [System.NonSerialized]
    public static int SOUND_CODE_CLEAR_4 = 3;
    [System.NonSerialized]
    public static int SOUND_CODE_CLEAR_5 = 4;
    [System.NonSerialized]
    public static int SOUND_CODE_CLEAR_L = 5;
    [System.NonSerialized]
    public static int SOUND_CODE_CAN_1 = 6;
    [System.NonSerialized]
    public static int SOUND_CODE_CAN_2 = 7;
    [System.NonSerialized]
    public static int SOUND_CODE_CAN_3 = 8;
    [System.NonSerialized]
    public static int SOUND_CODE_CAN_4 = 9;
    [System.NonSerialized]
    public static int SOUND_CODE_CAN_5 = 10;
    [System.NonSerialized]
    public static int SOUND_CODE_RESULT = 11;
    [System.NonSerialized]
    public static int SOUND_CODE_SUCCESS = 12;
    [System.NonSerialized]
    public static int SOUND_CODE_FAILURE = 13;
    [System.NonSerialized]
    public static int SOUND_CODE_ITEM_CATEAT = 14;
    [System.NonSerialized]
    public static int SOUND_CODE_ITEM_SHOVEL = 15;
    [System.NonSerialized]
    public static int SOUND_CODE_ITEM_REFRESH = 16;
    [System.NonSerialized]
    public static int SOUND_CODE_ITEM_WARNING = 17;
    
    //────────────────────────
    //  類型編號常數
    //────────────────────────
    [System.NonSerialized]
    public static int ITEM_TYPE_BLOCK = 1;
    /// <summary>
    /// The item types skip 2: they are 1 and then 3 to 7.
    /// </summary>
    [System.NonSerialized]
    public static int ITEM_TYPE_BACKGROUND = 3;
    [System.NonSerialized]
    public static int ITEM_TYPE_DECORATE = 4;
    [System.NonSerialized]
    public static int ITEM_TYPE_EVOLU = 5;
    [System.NonSerialized]
    public static int ITEM_TYPE_BACKGROUND_LIMIT = 6;
    [System.NonSerialized]
    public static int ITEM_TYPE_DECORATE_LIMIT = 7;
    
    /// <summary>
    /// The five block item ids are consecutive, 50101 to 50105, in the same colour order as the cat
    /// skill codes above.
    /// </summary>
    [System.NonSerialized]
    public static int ITEM_ID_BLOCK_RED = 50101;  
    [System.NonSerialized]
    public static int ITEM_ID_BLOCK_GREEN = 50102;
    [System.NonSerialized]
    public static int ITEM_ID_BLOCK_ORANGE = 50103;
    [System.NonSerialized]
    public static int ITEM_ID_BLOCK_PURPLE = 50104;
    [System.NonSerialized]
    public static int ITEM_ID_BLOCK_YELLOW = 50105;
    
    /// <summary>
    /// The save-file names start with "/" and end in ".xml". The dictionary paths from
    /// URL_BLOCK_DICT on have neither a leading slash nor an extension, and URL_ADV_DATA sits one
    /// folder deeper than the others.
    /// </summary>
    [System.NonSerialized]
    public static string URL_PROFILEDATA = "/profile.xml";
    [System.NonSerialized]
    public static string URL_SAVEDATA = "/savedata.xml";
    [System.NonSerialized]
    public static string URL_CATDATA = "/catdata.xml";
    [System.NonSerialized]
    public static string URL_ITEMDATA = "/backpack.xml";
    [System.NonSerialized]
    public static string URL_MESSAGEDATA = "/messages.xml";
    [System.NonSerialized]
    public static string URL_FRIENDDATA = "/friends.xml";
    [System.NonSerialized]
    public static string URL_PVPRESULTDATA = "/pvpResult.xml";
    [System.NonSerialized]
    public static string URL_BLOCK_DICT = "Data/resource";
    [System.NonSerialized]
    public static string URL_CAT_DICT = "Data/cat";
    [System.NonSerialized]
    public static string URL_STAGELIST_DICT = "Data/stageList";
    [System.NonSerialized]
    public static string URL_RULE_DICT = "Data/rule";
    [System.NonSerialized]
    public static string URL_SKILL_DICT = "Data/catSkill";
    [System.NonSerialized]
    public static string URL_COLLECT_CAT_DICT = "Data/collectCat";
    [System.NonSerialized]
    public static string URL_ITEM_UNIT_DICT = "Data/item";
    [System.NonSerialized]
    public static string URL_MARKET_DICT = "Data/market";
    [System.NonSerialized]
    public static string URL_GIFT_DICT = "Data/gift";
    [System.NonSerialized]
    public static string URL_ADV_DATA = "Data/AdvData/advStage";
    [System.NonSerialized]
    public static int MOUSE_SWITCH_SENSITIVITY = 55;

    //────────────────────────
    //  場景、登入與排行常數
    //────────────────────────
    /// <summary>
    /// The game's server; a setting, pointed at this machine (tests point it at their own server).
    /// </summary>
    [System.NonSerialized]
    public static string URL_WEB_SERVER = "http://127.0.0.1:5081/";
    // Application.LoadLevel indexes: 0 intro, 1 home, 2 map, 3 game, 4 cat house.
    [System.NonSerialized]
    public static int GAME_SCENE_HOME = 1;
    [System.NonSerialized]
    public static int GAME_SCENE_STAGEMAP = 2;
    // Codes that ui_Loading, ui_FacebookLogin, ui_SystemMessage and ui_AskMessage send.
    [System.NonSerialized]
    public static int CMD_LOADING_INFINISH = 1;
    /// <summary>
    /// The panel codes overlap across panels: CMD_LOGIN_HIDE, CMD_ERROR_MESSAGE_OK and
    /// CMD_LOGOUT_DISMISS are all 0, and CMD_LOADING_INFINISH and LOADING_CMD_GAMESTART are both 1.
    /// A code therefore only means something for the panel that sent it.
    /// </summary>
    [System.NonSerialized]
    public static int CMD_LOADING_OUTFINISH = 2;
    [System.NonSerialized]
    public static int CMD_LOGIN_HIDE = 0;
    /// <summary>
    /// The login codes are 0, 2, 3, 4 and 5; none uses 1.
    /// </summary>
    [System.NonSerialized]
    public static int CMD_LOGIN_OUTFINISH = 2;
    [System.NonSerialized]
    public static int CMD_LOGIN_SHOEHIDE = 3;
    [System.NonSerialized]
    public static int CMD_LOGIN_LOCAL_CONNECT = 4;
    [System.NonSerialized]
    public static int CMD_LOGIN_SHOW = 5;
    [System.NonSerialized]
    public static int CMD_ERROR_MESSAGE_SHOW = 6;
    [System.NonSerialized]
    public static int CMD_ERROR_MESSAGE_OK = 0;
    [System.NonSerialized]
    public static int CMD_LOGOUT_DISMISS = 0;
    [System.NonSerialized]
    public static int CMD_LOGOUT_CONFIRM = 3;
    // ui_Home's own states; 0 is idle, the default of its fields.
    [System.NonSerialized]
    public static int CMD_NONE_OPTION = 0;
    [System.NonSerialized]
    public static int CMD_HOME_START_SELECTED = 1;
    [System.NonSerialized]
    public static int CMD_HOME_FACEBOOK_SELECTED = 2;
    [System.NonSerialized]
    public static int CMD_FB_LOGIN = 1;
    [System.NonSerialized]
    public static int LOADING_CMD_GAMESTART = 1;
    [System.NonSerialized]
    public static int LOADING_CMD_LOGIN = 2;
    // UIActionDirector mode 3: the panel enters from above.
    [System.NonSerialized]
    public static int ANIMATION_TYPE_TOPTOBUTTOM = 3;
    // ui_BattleUnit row kinds and ui_Battle sheets.
    [System.NonSerialized]
    public static int RULE_RANK_NORMAL = 1;
    /// <summary>
    /// The row kinds 1 to 3 share their numbers with SHEET_NORMAL_RANK to SHEET_BATTLE_RESULT, in
    /// the same order.
    /// </summary>
    [System.NonSerialized]
    public static int RULE_RANK_BATTLE_INVITATION = 2;
    [System.NonSerialized]
    public static int RULE_RANK_BATTLE_RESULT = 3;
    [System.NonSerialized]
    public static int SHEET_NORMAL_RANK = 1;
    [System.NonSerialized]
    public static int SHEET_BATTLE_INVITATION = 2;
    [System.NonSerialized]
    public static int SHEET_BATTLE_RESULT = 3;
    // Album sheets, in tab order.
    [System.NonSerialized]
    public static int CAT_ALBUM_LIST_TYPE_FRUIT = 1;
    [System.NonSerialized]
    public static int CAT_ALBUM_LIST_TYPE_FRUIT_CAT = 2;
    [System.NonSerialized]
    public static int CAT_ALBUM_LIST_TYPE_DARK_CAT = 3;
    [System.NonSerialized]
    public static int CAT_ALBUM_LIST_TYPE_NORMAL_CAT = 4;
        
}
