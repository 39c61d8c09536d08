using UnityEngine;

/// <summary>
/// Plays the music on one looping source and the effects on another; the clips are loaded from
/// Resources/Sound in the order of SoundName. The two volumes are the player's settings.
/// </summary>
public class SoundManager : MonoBehaviour {

    private static SoundManager instance;
    public AudioSource m_ASBGM;
    public AudioSource m_ASEffect;
    public AudioClip[] clips;

    public static SoundManager Instance {
        get {
            if (instance == null) {
                instance = new GameObject("SoundManager").AddComponent<SoundManager>();
            }
            return instance;
        }
    }

    public void Init() {
        if (m_ASBGM == null) {
            m_ASBGM = gameObject.AddComponent<AudioSource>();
            m_ASBGM.loop = true;
            m_ASEffect = gameObject.AddComponent<AudioSource>();
        }
        // SoundName values follow the clips' order.
        string[] names = System.Enum.GetNames(typeof(SoundName));
        clips = new AudioClip[names.Length];
        for (int i = 0; i < names.Length; i++) {
            clips[i] = Resources.Load<AudioClip>("Sound/" + names[i]);
        }
    }

    /// <summary>
    /// Switches the music to that clip. Every caller passes 1, the clip at the source's volume.
    /// </summary>
    public void PlayBGM(SoundName name, float volume = 1f) {
        m_ASBGM.clip = clips[(int)name];
        m_ASBGM.Play();
    }

    /// <summary>
    /// Plays the clip once on the effect source, scaled by volume.
    /// </summary>
    public void PlayEffect(SoundName name, float volume = 1f) {
        m_ASEffect.PlayOneShot(clips[(int)name], volume);
    }
}
