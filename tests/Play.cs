using System;
using System.IO;

// Drives the game as a person at the Player does: the host's typed commands, a fresh save folder,
// and the server stand-in started in-process on a free loopback port.
public class Play : IDisposable
{
	public readonly StringWriter log = new StringWriter();
	public readonly GameServer server = new GameServer(0).Start();
	public readonly string dataDir = Path.Combine(Path.GetTempPath(), "play-" + Guid.NewGuid().ToString("N"));
	public Host host;

	public Play(int seed = 1)
	{
		Constants.URL_WEB_SERVER = server.Url;
		host = new Host(dataDir, seed, log);
	}

	// Runs the commands and returns what they printed.
	public string Run(params string[] lines)
	{
		int start = log.GetStringBuilder().Length;
		foreach (string line in lines)
			host.Run(line);
		return log.ToString().Substring(start);
	}

	// The splash, then the Home's Start button: a guest start that ends on the Map. The tutorial is
	// marked done first unless a test walks through it.
	public string ToMap(bool tutorialDone = true)
	{
		Run("wait 4");
		if (tutorialDone) {
			DataStore.userProfileData.newbieStep = -1;
			DataStore.userProfileData.SaveData();
		}
		return Run("click BTN_Start", "wait 8");
	}

	// Home's Facebook panel: the account and password typed and the login sent.
	public string FacebookLogin(string account, string password)
	{
		return Run("click BTN_Facebook", "wait 2", "click ICON_FieldAccount", "type " + account,
			"click ICON_FieldPassword", "type " + password, "click BTN_LoginFacebook", "wait 8");
	}

	public void Dispose()
	{
		server.Stop();
	}
}
