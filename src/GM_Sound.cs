/*
 * Plays music and one-shot sounds and lives across scene loads; ins is the last copy awakened.
 * Music starts in Start unless the "music" pref is 0, and Sound_1 stays silent while "sound" is 0,
 * taking clip_player for type "player" and clip_effect otherwise.
 */
using UnityEngine;

public class GM_Sound : MonoBehaviour {

    public static GM_Sound ins;
    public AudioClip[] clip_player, clip_effect;
    public AudioSource audio_music, audio_sound;

    void Awake()
    {
        ins = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        setBgMusic(PlayerPrefs.GetInt("music", 1) == 1);
    }

    public void Sound_1(string type, int i)
    {
        if (PlayerPrefs.GetInt("sound", 1) == 0)
        {
            return;
        }
        audio_sound.PlayOneShot(type == "player" ? clip_player[i] : clip_effect[i]);
    }

    public void setBgMusic(bool val)
    {
        if (val)
        {
            audio_music.Play();
        } else
        {
            audio_music.Stop();
        }
    }
}
