/*
 * Passes ids taken from the player's collected cats, then every house cat id, to
 * DataStore.updateNewCollectCatData. It then sets the profile's updateAlbum flag and saves the
 * profile.
 */
using UnityEngine;

public class UpdateManager : MonoBehaviour 
{
	public static void updateData_NewCatAlbum()
	{
		UserCollectCatDataUnit collectCat;
		UserHouseCatDataUnit houseCat;
		int length;
		int index;
		
		length = DataStore.userCollectCatData.userCollectCatDataList.Count;
		for( index = 0; index < length; ++index )
		{
			collectCat = DataStore.userCollectCatData.userCollectCatDataList[index];
			if( collectCat.catId == 13300 )continue;
			// When the thousands digit is 3, the id one thousand lower is reported. One of
			// 11100–11500 is also reported, picked by a hundreds digit from 1 to 5; other hundreds
			// digits add nothing. For example, 13205 reports 12205 and 11200. Id 13300 is skipped
			// before this check.
			if( collectCat.catId/1000%10 == 3 )
			{
				DataStore.updateNewCollectCatData( collectCat.catId-1000 );
				switch( collectCat.catId/100%10 )
				{
				case 1:DataStore.updateNewCollectCatData( 11100 );break;
				case 2:DataStore.updateNewCollectCatData( 11200 );break;
				case 3:DataStore.updateNewCollectCatData( 11300 );break;
				case 4:DataStore.updateNewCollectCatData( 11400 );break;
				case 5:DataStore.updateNewCollectCatData( 11500 );break;
				}
			}
		}
		
		length = DataStore.userCollectCatData.userHouseCatDataList.Count;
		for( index = 0; index < length; ++index )
		{
			houseCat = DataStore.userCollectCatData.userHouseCatDataList[index];
			DataStore.updateNewCollectCatData( houseCat.catId );
		}

		// The flag is set before SaveData, so the saved profile includes it.
		DataStore.userProfileData.updateAlbum = true;
		DataStore.userProfileData.SaveData();
	}
}
