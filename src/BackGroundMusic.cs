/*
 * Keeps one music player alive across scene loads, muted according to GameInfo.MMusicOn. The first
 * instance to run Start claims Instance and reads its AudioSource; any later copy destroys itself.
 */
using UnityEngine;

public class BackGroundMusic : MonoBehaviour
{
    public static BackGroundMusic Instance;


    AudioSource sourcePlayer;
    public void Start()
    {
        if (Instance == null)
        {
            Instance = this;
            sourcePlayer = GetComponent<AudioSource>();
            sourcePlayer.mute = !GameInfo.MMusicOn.Value;
        }
        else if (Instance.GetInstanceID() != this.GetInstanceID())
        {
            Destroy(this.gameObject);
            return;
        }
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// Re-applies the mute setting; sourcePlayer is only set on the kept instance during Start, so
    /// this must run after that.
    /// </summary>
    public void MSound_OnValueChanged()
    {
        sourcePlayer.mute = !GameInfo.MMusicOn.Value;
    }
}
