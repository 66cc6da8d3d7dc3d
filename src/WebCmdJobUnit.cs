/*
 * One scheduled web job: a command code and three untyped argument values.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;


//工作排程摸組的單位
[System.Serializable]
public class WebCmdJobUnit {
	public int cmd;
	public System.Object value1;
	public System.Object value2;
	public System.Object value3;
}
