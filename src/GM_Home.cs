/*
 * Home menu. It loads the music and sound flags from PlayerPrefs (both default on), shows them on
 * toggle buttons, and flips and saves them on press. The settings button slides those two buttons
 * in or out, and other buttons load the Fight or Shop scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GM_Home : MonoBehaviour {

    public GameObject objAds;
    public Button bt_sound;
    public Button bt_music;
    public Sprite[] sp_sound;
    public Sprite[] sp_music;

    bool isMusic;
    bool isSound;

    /// <summary>
    /// Whether the settings buttons are shown; it starts false, so the first press shows them.
    /// </summary>
    bool isSetting;
    /// <summary>
    /// Local x the buttons slide to: 3 when shown, 108 when hidden.
    /// </summary>
    float trans_bt = 3;

    // Use this for initialization
    void Start () {
        checkMusic();
        checkSound();

        // Sprites are set after both flags are read, so they match the saved state.
        _checkOnOff();
    }

    public void btPlay()
    {
        soundClick();

        SceneManager.LoadScene("Fight");
    }

    public void btShop()
    {
        soundClick();

        SceneManager.LoadScene("Shop");
    }

    public void btSetting()
    {
        soundClick();

        StartCoroutine(_showSetting());
    }

    public void btRate()
    {
        Application.OpenURL("");
    }

    public void btMoreApp()
    {
        Application.OpenURL("");
    }

    public void btCloseAds()
    {
        objAds.SetActive(false);
    }

    /// <summary>
    /// Resyncs both button sprites with the current flags.
    /// </summary>
    public void btNo()
    {
        _checkOnOff();
    }

    void soundClick()
    {
        GM_Sound.ins.Sound_1("effect", 0);
    }

    /// <summary>
    /// Music also tells GM_Sound to start or stop the background music, and the "music" key keeps
    /// the choice for later sessions.
    /// </summary>
    public void OnOffMusic()
    {
        if (isMusic)
        {
            isMusic = false;
            GM_Sound.ins.setBgMusic(false);
            setOnOff(bt_music, sp_music, false);
            PlayerPrefs.SetInt("music", 0);
        }
        else
        {
            isMusic = true;
            GM_Sound.ins.setBgMusic(true);
            setOnOff(bt_music, sp_music, true);
            PlayerPrefs.SetInt("music", 1);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Only the flag, the sprite and the "sound" key change here; GM_Sound is not called.
    /// </summary>
    public void OnOffSound()
    {
        if (isSound)
        {
            isSound = false;
            setOnOff(bt_sound, sp_sound, false);
            PlayerPrefs.SetInt("sound", 0);
        }
        else
        {
            isSound = true;
            setOnOff(bt_sound, sp_sound, true);
            PlayerPrefs.SetInt("sound", 1);
        }
        PlayerPrefs.Save();
    }

    void _checkOnOff()
    {
        setOnOff(bt_music, sp_music, isMusic);
        setOnOff(bt_sound, sp_sound, isSound);
    }

    /// <summary>
    /// For both buttons, sp[0] is the on sprite and sp[1] the off sprite.
    /// </summary>
    void setOnOff(Button bt, Sprite[] sp, bool val)
    {
        if (val)
        {
            bt.GetComponent<Image>().sprite = sp[0];
        }
        else
        {
            bt.GetComponent<Image>().sprite = sp[1];
        }
    }

    private bool checkMusic()
    {
        // A missing key reads as 1, so music stays on until it is turned off.
        if (PlayerPrefs.GetInt("music", 1) == 1)
        {
            isMusic = true;
        }
        else
        {
            isMusic = false;
        }

        return isMusic;
    }

    private bool checkSound()
    {
        if (PlayerPrefs.GetInt("sound", 1) == 1)
        {
            isSound = true;
        }
        else
        {
            isSound = false;
        }

        return isSound;
    }

    /// <summary>
    /// Each call toggles isSetting, and hiding also flushes PlayerPrefs. The music button starts
    /// moving 0.2 s after the sound button, so the two slide in sequence.
    /// </summary>
    IEnumerator _showSetting()
    {
        if (!isSetting)
        {
            isSetting = true;
            trans_bt = 3;
        } else
        {
            isSetting = false; 
            trans_bt = 108;

            PlayerPrefs.Save();
        }
        iTween.MoveTo(bt_sound.gameObject, iTween.Hash("x", trans_bt, "time", 0.3f, "easetype", iTween.EaseType.linear, "islocal", true));
        yield return new WaitForSeconds(0.2f);
        iTween.MoveTo(bt_music.gameObject, iTween.Hash("x", trans_bt, "time", 0.3f, "easetype", iTween.EaseType.linear, "islocal", true));
    }
}
