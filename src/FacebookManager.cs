/*
 * Each fbFeed_ method pairs a fixed title with a message built from its argument and one feed
 * image, then hands all three to postFeed. postFeed escapes every value into the query of a single
 * FB.API call on /me/feed and routes the reply to onFeedResponse, which reports to whatever cbFunc
 * holds when the reply arrives, not when the post was made.
 */
using UnityEngine;
using UnityFB;

/// <summary>
/// Posts stories to the player's Facebook feed (picture FEED_IMAGE_URL_*, link APP_URL). cbFunc gets
/// (1, "") when the post is accepted and (0, error) otherwise.
/// </summary>
public class FacebookManager
{
	public static System.Action<int, string> cbFunc;
	
	public static void  fbFeed_AdvFinish ( int  distance  ){
		postFeed( "探險完成" , "我的貓咪探險了" + distance + "公尺!" , Constants.FEED_IMAGE_URL_ADV );
	}
	
	public static void  fbFeed_BattleFinish ( string  targetName  ){
		postFeed( "對戰結束" , "我向" + targetName + "發出了挑戰!" , Constants.FEED_IMAGE_URL_BATTLE );
	}
	
	public static void  fbFeed_GetCat ( string  catName  ){
		postFeed( "獲得新貓咪" , "我獲得了新貓咪「" + catName + "」!" , Constants.FEED_IMAGE_URL_CAT );
	}
	
	private static void  postFeed ( string  name , string  message , string  picture  ){
		FB.API( "/me/feed?message=" + System.Uri.EscapeDataString( message ) + "&picture=" + System.Uri.EscapeDataString( picture )
			+ "&link=" + System.Uri.EscapeDataString( Constants.APP_URL ) + "&name=" + System.Uri.EscapeDataString( name ) , onFeedResponse );
	}
	
	private static void  onFeedResponse ( FBResponse  response  ){
		// With no listener set the reply is dropped, and a null or empty error string counts as
		// success.
		if ( cbFunc == null ) return;
		if ( string.IsNullOrEmpty( response.error ) ) cbFunc( 1 , "" );
		else cbFunc( 0 , response.error );
	}
}
