/*
 * Every request method only queues a job through addJob, and a single coroutine, processJobList,
 * drains the queue in call order. For each job it builds the URL from the profile as it stands at
 * send time, waits on WWW, and turns a transport error, a null parse or an "error" field into
 * callBack(0, text). Successful replies go to onResponse, which writes into DataStore's profile,
 * message, rank and pvp-result data, saves some of it and then reports a code. bIsRunning is the
 * shared flag that stops a second coroutine from starting while one is draining.
 */
using UnityEngine;
using Boo.Lang;
using SimpleJSON;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Client of the game server (Constants.URL_WEB_SERVER). Requests are queued as WebCmdJobUnit and
/// sent one at a time as GET ?cmd=code&uid&token&fbId&fbName&gold plus the command's own values; a
/// reply is JSON, with "error" on failure. cbFunc gets (code, text): 0 error, 1 login done or
/// message list read, 2 gold, 3 message sent, 4 rank list, 5 my pvp point, 6 nothing, 7 redeem code
/// accepted, 8 challenge sent. The home scene goes on after any answer, a failed login included.
/// </summary>
[System.SerializableAttribute()]
public class web_Main : MonoBehaviour
{
	public ICallable cbFunc;
	/// <summary>
	/// Jobs waiting to be sent, oldest first; a job added while a request is in flight is picked up
	/// by the loop already running.
	/// </summary>
	private List<WebCmdJobUnit> jobList = new List<WebCmdJobUnit>();
	/// <summary>
	/// Set back to false only once the queue is empty, so addJob starts a coroutine only when none
	/// is draining.
	/// </summary>
	private bool bIsRunning;
	
	public virtual void  requestLocalLogin () { addJob( Constants.WEB_CMD_REQUEST_LOCAL_LOGIN , null , null , null ); }
	public virtual void  requestFBLogin () { addJob( Constants.WEB_CMD_REQUEST_FB_LOGIN , null , null , null ); }
	public virtual void  requestReadMessageList () { addJob( Constants.WEB_CMD_READ_MESSAGE_LIST , null , null , null ); }
	public virtual void  requestMyOwnGold () { addJob( Constants.WEB_CMD_REQUEST_MY_OWN_GOLD , null , null , null ); }
	/// <summary>
	/// type is stored boxed as an int, and onResponse unboxes value2 with (int), so it must stay an
	/// int.
	/// </summary>
	public virtual void  requestSendMessage ( string  to , int  type , string  data  ){ addJob( Constants.WEB_CMD_WRITE_MESSAGE , to , type , data ); }
	public virtual void  requestReadPvpResult () { addJob( Constants.WEB_CMD_READ_PVP_RESULT , null , null , null ); }
	public virtual void  requestPvpMyPoint () { addJob( Constants.WEB_CMD_REQUEST_PVP_MY_POINT , null , null , null ); }
	public virtual void  requestPvpRankList () { addJob( Constants.WEB_CMD_REQUEST_PVP_RANK_LIST , null , null , null ); }
	public virtual void  requestWritePvpResult ( string  pvpId , int  score , int  result  ){ addJob( Constants.WEB_CMD_WRITE_PVP_RESULT , pvpId , score , result ); }
	public virtual void  requestRadeonCode ( string  code  ){ addJob( Constants.WEB_CMD_RADEON_CODE , code , null , null ); }
	public virtual void  requestPayRecord ( string  goldId  ){ addJob( Constants.WEB_CMD_PAY_RECORD , goldId , null , null ); }
	
	/// <summary>
	/// Starting the coroutine only when idle keeps requests strictly one at a time and in the order
	/// they were asked.
	/// </summary>
	private void  addJob ( int  cmd , object  value1 , object  value2 , object  value3  ){
		WebCmdJobUnit job = new WebCmdJobUnit();
		job.cmd = cmd;
		job.value1 = value1;
		job.value2 = value2;
		job.value3 = value3;
		jobList.Add( job );
		if ( !bIsRunning ) StartCoroutine( processJobList() );
	}
	
	/// <summary>
	/// A null value becomes an empty parameter rather than the text "null"; other values are turned
	/// to text with ToString and then escaped.
	/// </summary>
	private static string  esc ( object  value  ){
		return System.Uri.EscapeDataString( value == null ? "" : value.ToString() );
	}
	
	private IEnumerator  processJobList (){
		bIsRunning = true;
		while ( jobList.Count > 0 )
		{
			// The job is removed before sending, so a failed request is reported once and not
			// retried.
			WebCmdJobUnit job = jobList[0];
			jobList.RemoveAt( 0 );
			UserProfileData profile = DataStore.userProfileData;
			// uid and token are read when the job is sent, so jobs queued behind a login use its answer.
			string url = Constants.URL_WEB_SERVER + "?cmd=" + job.cmd + "&uid=" + esc( profile.uid ) + "&token=" + esc( profile.token )
				+ "&fbId=" + esc( profile.fbId ) + "&fbName=" + esc( profile.fbName ) + "&gold=" + profile.gold;
			// Numeric values such as type, score and result are appended as they are, while string
			// values pass through esc.
			if ( job.cmd == Constants.WEB_CMD_WRITE_MESSAGE )
				url += "&to=" + esc( job.value1 ) + "&type=" + job.value2 + "&data=" + esc( job.value3 );
			else if ( job.cmd == Constants.WEB_CMD_WRITE_PVP_RESULT )
				url += "&pvpId=" + esc( job.value1 ) + "&score=" + job.value2 + "&result=" + job.value3;
			else if ( job.cmd == Constants.WEB_CMD_RADEON_CODE )
				url += "&code=" + esc( job.value1 );
			else if ( job.cmd == Constants.WEB_CMD_PAY_RECORD )
				url += "&goldId=" + esc( job.value1 );
			WWW www = new WWW( url );
			// Waits across frames until the request finishes; jobs added in the meantime only join
			// the list.
			yield return www;
			string error = www.error;
			JSONNode json = null;
			if ( string.IsNullOrEmpty( error ) )
			{
				json = JSON.Parse( www.text );
				// A null parse result is turned into an error, so onResponse only ever receives a
				// parsed reply.
				if ( json == null ) error = "bad reply";
				else if ( json["error"] != null ) error = (string)json["error"];
			}
			if ( !string.IsNullOrEmpty( error ) )
			{
				Debug.Log( "WEB ERROR " + job.cmd + " : " + error );
				// Any failing command reports code 0 with the error text; the command code appears
				// only in the log.
				callBack( 0 , error );
			}
			else
			{
				onResponse( job , json );
			}
		}
		// Callbacks run inside the loop, so a job queued from a callback is sent before this flag
		// is cleared.
		bIsRunning = false;
	}
	
	private void  callBack ( int  code , string  text  ){
		// When cbFunc is a Callable, the boxed int and string are converted to the handler's
		// parameter types, and arguments the handler does not take are dropped.
		if ( cbFunc != null ) cbFunc.Call( new object[]{ code , text } );
	}
	
	private void  onResponse ( WebCmdJobUnit  job , JSONNode  json  ){
		UserProfileData profile = DataStore.userProfileData;
		if ( job.cmd == Constants.WEB_CMD_REQUEST_LOCAL_LOGIN || job.cmd == Constants.WEB_CMD_REQUEST_FB_LOGIN )
		{
			// Every field arrives as a string; gold and pvpPoint are parsed with int.Parse.
			profile.uid = (string)json["uid"];
			profile.token = (string)json["token"];
			profile.gold = int.Parse( (string)json["gold"] );
			profile.pvpPoint = int.Parse( (string)json["pvpPoint"] );
			DataStore.urlAdvertising = (string)json["adUrl"];
			// Saved before the callback, so jobs queued behind the login send the new uid and
			// token.
			profile.SaveData();
			callBack( 1 , "" );
		}
		else if ( job.cmd == Constants.WEB_CMD_READ_MESSAGE_LIST )
		{
			JSONNode list = json["data"];
			for ( int i = 0; i < list.Count; i++ )
			{
				UserMessageUnit item = new UserMessageUnit();
				item.sender = (string)list[i]["sender"];
				item.type = int.Parse( (string)list[i]["type"] );
				item.data = (string)list[i]["data"];
				item.pvp = (string)list[i]["pvp"];
				item.time = double.Parse( (string)list[i]["time"] );
				item.timeStr = (string)list[i]["timeStr"];
				// Messages are appended, not merged, and each is marked check 2, the value
				// DataStore's banner count looks for.
				item.check = 2;
				DataStore.userMessageData.userMessageList.Add( item );
			}
			DataStore.userMessageData.SaveData();
			callBack( 1 , "" );
		}
		else if ( job.cmd == Constants.WEB_CMD_REQUEST_MY_OWN_GOLD )
		{
			profile.gold = int.Parse( (string)json["gold"] );
			profile.SaveData();
			callBack( 2 , "" );
		}
		else if ( job.cmd == Constants.WEB_CMD_WRITE_MESSAGE )
		{
			// Only a challenge reply carries a pvpId; it is stored for the battle before code 8 is
			// reported, and every other message type reports 3.
			if ( (int)job.value2 == Constants.WEB_MSG_CMD_START_CHALLENGE )
			{
				DataStore.currentChallengePvpId = (string)json["pvpId"];
				callBack( 8 , "" );
			}
			else callBack( 3 , "" );
		}
		else if ( job.cmd == Constants.WEB_CMD_REQUEST_PVP_RANK_LIST )
		{
			JSONNode list = json["data"];
			// The rank list is replaced on each read and kept only in memory, never saved.
			DataStore.pvpRankList = new UnityScript.Lang.Array();
			for ( int i = 0; i < list.Count; i++ )
			{
				BattleListItemData item = new BattleListItemData();
				item.rank = int.Parse( (string)list[i]["rank"] );
				item.point = int.Parse( (string)list[i]["point"] );
				item.senderName = (string)list[i]["name"];
				item.senderImage = (string)list[i]["fbId"];
				DataStore.pvpRankList.push( item );
			}
			callBack( 4 , "" );
		}
		else if ( job.cmd == Constants.WEB_CMD_REQUEST_PVP_MY_POINT )
		{
			profile.pvpPoint = int.Parse( (string)json["point"] );
			profile.SaveData();
			callBack( 5 , "" );
		}
		else if ( job.cmd == Constants.WEB_CMD_READ_PVP_RESULT )
		{
			JSONNode list = json["data"];
			// The local results are replaced by the server's list, and itemIndex is the position
			// in this reply.
			DataStore.userPvpResultData.userPvpResultList.Clear();
			for ( int i = 0; i < list.Count; i++ )
			{
				BattleListItemData item = new BattleListItemData();
				item.itemIndex = i;
				item.result = int.Parse( (string)list[i]["result"] );
				item.time = (string)list[i]["time"];
				item.senderName = (string)list[i]["name"];
				item.senderImage = (string)list[i]["fbId"];
				item.pvpId = (string)list[i]["pvpId"];
				DataStore.userPvpResultData.userPvpResultList.Add( item );
			}
			DataStore.userPvpResultData.SaveData();
			callBack( 6 , "" );
		}
		else if ( job.cmd == Constants.WEB_CMD_RADEON_CODE )
		{
			// The reward: {"type":WEB_RADEON_TYPE_*, "id":item or cat id, "num":quantity}.
			int type = int.Parse( (string)json["type"] );
			int id = int.Parse( (string)json["id"] );
			int num = int.Parse( (string)json["num"] );
			if ( type == Constants.WEB_RADEON_TYPE_ITEM )
			{
				// Adds to the existing stack, or creates a new one with the next free uid when
				// none exists.
				DataStore.updateBackpackItemNumber_Increase( id , num );
				DataStore.userBackpackData.SaveData();
			}
			else if ( type == Constants.WEB_RADEON_TYPE_ENERGY )
			{
				profile.energy = profile.energy + num;
				profile.SaveData();
			}
			else if ( type == Constants.WEB_RADEON_TYPE_CAT )
			{
				List<UserHouseCatDataUnit> cats = DataStore.userCollectCatData.userHouseCatDataList;
				UserHouseCatDataUnit cat = new UserHouseCatDataUnit();
				// The new uid is one above the last cat in the list, so with uids 1 and 5 in that
				// order the new cat gets 6; the house list must not be empty, and id must exist in
				// the cat table for its name to be read.
				cat.catUid = cats[cats.Count - 1].catUid + 1;
				cat.catId = id;
				cat.catName = DataStore.getCatDataByID( id ).name;
				cats.Add( cat );
				DataStore.userCollectCatData.SaveData();
			}
			callBack( 7 , "" );
		}
		else
		{
			// Any other command, the pay record among them, reports 6.
			callBack( 6 , "" );
		}
	}
}
