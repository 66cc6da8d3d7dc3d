/*
 * Gives the current UTC time as fractional seconds since the Unix epoch.
 */
using System;
using UnityEngine;

public class DataAPI : MonoBehaviour 
{
	public static double getSystemTime()
	{	
		DateTime baseDate = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		TimeSpan elapsed = DateTime.UtcNow - baseDate;
		return elapsed.TotalSeconds;
	}
	
}
