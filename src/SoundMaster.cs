/*
 * Plays one of a set of inspector-assigned audio clips, chosen by an integer code compared against
 * Constants values, but only while the stored user profile has setSound equal to 1. Each clip goes
 * through AudioSource.PlayClipAtPoint at one fixed point, which creates a temporary audio source
 * there that Unity destroys when playback ends. Clips left unassigned are skipped without error,
 * and a code that matches no branch plays nothing. The only state held is the play position set in
 * the constructor.
 */
using UnityEngine;

[System.Serializable]
public class SoundMaster : MonoBehaviour {
    
    /// <summary>
    /// Public so the clips can be assigned in the inspector; any left null is skipped by playSound
    /// instead of raising an error.
    /// </summary>
    public AudioClip soundClick;

    public AudioClip soundClear3;
    public AudioClip soundClear4;
    public AudioClip soundClear5;
    public AudioClip soundClearL;

    public AudioClip soundCan1;
    public AudioClip soundCan2;
    public AudioClip soundCan3;
    public AudioClip soundCan4;
    public AudioClip soundCan5;

    public AudioClip itemCatEat;
    public AudioClip itemShovel;
    public AudioClip itemRefresh;

    public AudioClip result;
    public AudioClip success;
    public AudioClip failure;

    public AudioClip warning;

    /// <summary>
    /// Single world point every clip is played at; set once in the constructor and not changed
    /// afterwards.
    /// </summary>
    Vector3 camLocation;
    
    public SoundMaster () {
        // z = -1000 is used for every call, so all clips play from this one spot regardless of
        // which sound is chosen.
        camLocation = new Vector3(0, 0, -1000);
    }
    
    public void playSound(int type) {
        // Any setSound value other than 1 (0, 2, -1 and so on) mutes every sound, click included;
        // this check runs before the code is examined.
        if(DataStore.userProfileData.setSound != 1) {
            return;
        }
        
        // Codes are tested in order with else-if, so if two Constants share a value only the first
        // matching branch's clip plays.
        if (type == Constants.SOUND_CODE_CLICK) {
            if(soundClick != null) {
                AudioSource.PlayClipAtPoint(soundClick, camLocation);
            }
        } else if (type == Constants.SOUND_CODE_CLEAR_3) {
            if(soundClear3 != null) {
                AudioSource.PlayClipAtPoint(soundClear3, camLocation);
            }
        } else if (type == Constants.SOUND_CODE_CLEAR_4) {
            if(soundClear4 != null) {
                AudioSource.PlayClipAtPoint(soundClear4, camLocation);
            }
        } else if (type == Constants.SOUND_CODE_CLEAR_5) {
            if(soundClear5 != null) {
                AudioSource.PlayClipAtPoint(soundClear5, camLocation);
            }
        } else if (type == Constants.SOUND_CODE_CLEAR_L) {
            if(soundClearL != null) {
                AudioSource.PlayClipAtPoint(soundClearL, camLocation);
            }
        } else if (type == Constants.SOUND_CODE_CAN_1) {
            if(soundCan1 != null) {
                AudioSource.PlayClipAtPoint(soundCan1, camLocation);
            }
        } else if (type == Constants.SOUND_CODE_CAN_2) {
            if(soundCan2 != null) {
                AudioSource.PlayClipAtPoint(soundCan2, camLocation);
            }
        } else if (type == Constants.SOUND_CODE_CAN_3) {
            if(soundCan3 != null) {
                AudioSource.PlayClipAtPoint(soundCan3, camLocation);
            }
        } else if (type == Constants.SOUND_CODE_CAN_4) {
            if(soundCan4 != null) {
                AudioSource.PlayClipAtPoint(soundCan4, camLocation);
            }
        } else if (type == Constants.SOUND_CODE_CAN_5) {
            if(soundCan5 != null) {
                AudioSource.PlayClipAtPoint(soundCan5, camLocation);
            }
        } else if (type == Constants.SOUND_CODE_RESULT) {
            if(result != null) {
                AudioSource.PlayClipAtPoint(result, camLocation);
            }
        } else if (type == Constants.SOUND_CODE_SUCCESS) {
            if(success != null) {
                AudioSource.PlayClipAtPoint(success, camLocation);
            }
        } else if (type == Constants.SOUND_CODE_FAILURE) {
            if(failure != null) {
                AudioSource.PlayClipAtPoint(failure, camLocation);
            }
        } else if (type == Constants.SOUND_CODE_ITEM_CATEAT) {
            if(itemCatEat != null) {
                AudioSource.PlayClipAtPoint(itemCatEat, camLocation);
            }
        } else if (type == Constants.SOUND_CODE_ITEM_SHOVEL) {
            if(itemShovel != null) {
                AudioSource.PlayClipAtPoint(itemShovel, camLocation);
            }
        } else if (type == Constants.SOUND_CODE_ITEM_REFRESH) {
            if(itemRefresh != null) {
                AudioSource.PlayClipAtPoint(itemRefresh, camLocation);
            }
        } else if (type == Constants.SOUND_CODE_ITEM_WARNING) {
            if(warning != null) {
                AudioSource.PlayClipAtPoint(warning, camLocation);
            }
        }
    }
}
