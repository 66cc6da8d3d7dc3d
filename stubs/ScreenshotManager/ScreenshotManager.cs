// Stand-in for the ScreenshotManager plug-in (saves a shot to the photo album): writes a blank file named
// after the shot into the data folder.
using System.Collections;
using System.IO;

public static class ScreenshotManager
{
	public static IEnumerator Save(string fileName, string albumName, bool callback)
	{
		File.WriteAllBytes(Path.Combine(UnityEngine.Application.persistentDataPath, fileName + ".png"), new byte[0]);
		yield break;
	}
}
