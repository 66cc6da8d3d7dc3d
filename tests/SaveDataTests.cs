using System.IO;
using UnityEngine;
using Xunit;

// Every test drives the one engine and the game's statics, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveDataTests
{
	[Fact]
	public void ProfileSavesAndReloadsInTheDataFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "profile-" + System.Guid.NewGuid().ToString("N"));
		new Host(dir, 1, new StringWriter());
		UserProfileData profile = new UserProfileData();
		profile.fbId = "1001";
		profile.gold = 42;
		profile.updateAlbum = true;
		profile.SaveData();

		UserProfileData loaded = new UserProfileData().LoadData(Path.Combine(dir, "profile.xml"));
		Assert.Equal("1001", loaded.fbId);
		Assert.Equal(42, loaded.gold);
		Assert.True(loaded.updateAlbum);
	}
}
