/*
 * Serializable pair of a cat id and a sheet number, both starting at zero.
 */
using System;

[System.Serializable]
public class CatAlbumListData
{
	public int catId = 0;
	public int sheet = 0;
}
