/*
 * Two serializable classes each pair an integer id and a playing flag with a Unity GameObject.
 */
using UnityEngine;


[System.Serializable]
public class ChessBlockEffectUnit
{
	public int effectId;
	public bool isPlaying;
	public GameObject effectBlock;

	public ChessBlockEffectUnit ()
	{
	}
}

[System.Serializable]
public class ChessScoreEffectUnit
{
	public int scoreId;
	public bool isPlaying;
	public GameObject scoreBlock;

	public ChessScoreEffectUnit ()
	{
	}
}
