using System;
using System.Xml.Serialization;
using UnityEngine;

//使用者收件夾裡的一封信
/// <summary>
/// Mail item; type holds a WEB_MSG_CMD code and check marks it read.
/// </summary>
[System.Serializable]
public class UserMessageUnit {
	public string sender;			//發件人
	public double time;				//時間
	public string timeStr;			//字串形式的時間
	public int type;				//類型
	public string data;				//資料
	public string pvp;				//其他資料
	public int check;				//是否已讀
}
