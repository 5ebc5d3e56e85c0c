/*
 * Pause, victory and defeat overlays for the Play scene. lv is the level being played, read in
 * Awake so that other scripts can reach ins during their Start. Victory saves the collected coins,
 * raises the unlocked level, plays effects and then shows the popup. The buttons reset
 * Time.timeScale before any scene load because that value is global and carries over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GM_UI : MonoBehaviour {

    public GameObject pauseObj, victoryObj, defeatObj, popupPause, popupVictory, popupDefeat;
    public GameObject eff_win;
    public Transform[] trans_eff_win;

    public Text txt_level_loser, txt_level_victory, txt_coin_victory;
    
    public GameObject[] hideObj;

    public static GM_UI ins;

    int lv;

    // Use this for initialization
    void Awake()
    {
        ins = this;
        lv = PlayerPrefs.GetInt("cur_level", 1);
    }

    private void Start()
    {

    }

    public void btMenu()
    {
        GM_Sound.ins.Sound_1("effect", 0);

        // Time.timeScale carries over between scenes, so it is restored to 1 before leaving a
        // paused screen.
        timeScale(true);
        SceneManager.LoadScene("Home");
    }

    public void btRePlay()
    {
        AdsManager.ins.ShowInterstitialAd();

        GM_Sound.ins.Sound_1("effect", 0);

        timeScale(true);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void btResume()
    {
        GM_Sound.ins.Sound_1("effect", 0);

        timeScale(true);
        pauseObj.SetActive(false);
    }

    public void nextScene()
    {
        timeScale(true);
        AdsManager.ins.ShowInterstitialAd();
        // Moves to the next level by storing lv + 1 and reloading Play, where GM_Map reads the new
        // value.
        PlayerPrefs.SetInt("cur_level", lv + 1);
        PlayerPrefs.Save();
        SceneManager.LoadScene("Play");
    }

    public void showPause()
    {
        GM_Sound.ins.Sound_1("effect", 0);

        timeScale(false);
        pauseObj.SetActive(true);
    }

    public void showVictory()
    {
        StartCoroutine(_showVictory());
    }

    public void showDefeated()
    {
        GM_Sound.ins.Sound_1("effect", 3);

        // Passing false only hides hideObj; Time.timeScale stays as it is.
        hideUI(false);
        txt_level_loser.text = "LEVEL: " + lv;
        defeatObj.SetActive(true);
        iTween.ScaleTo(popupDefeat, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.3f, "easetype", iTween.EaseType.linear));
    }

    IEnumerator _showVictory()
    {
        hideUI(false);

        GM_Coin.ins.saveCoin();

        // update new level if this level > last level
        if (PlayerPrefs.GetInt("lv", 0) <= lv)
        {
            PlayerPrefs.SetInt("lv", lv + 1);
            PlayerPrefs.Save();
        }

        // One effect spawns every half second, one per point, so n points delay the popup by about
        // 0.5 n + 0.3 s.
        for (int i = 0; i < trans_eff_win.Length; i++) {
            SmartPool.Spawn(eff_win, trans_eff_win[i].position, Quaternion.identity);
            yield return new WaitForSeconds(0.5f);
        }

        yield return new WaitForSeconds(0.3f);

        GM_Sound.ins.Sound_1("effect", 4);
        txt_level_victory.text = "LEVEL: " + lv;
        // Shows the coins collected in this scene, not the stored balance.
        txt_coin_victory.text = GM_Coin.ins.getCoin().ToString();
        victoryObj.SetActive(true);
        iTween.ScaleTo(popupVictory, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.2f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
    }

    void timeScale(bool val)
    {
        if (val)
        {
            Time.timeScale = 1;
        } else
        {
            Time.timeScale = 0;
        }
    }

    void hideUI(bool val)
    {
        // Passing true also pauses the game before hiding.
        if (val)
        {
            Time.timeScale = 0;
        }

        for (int i = 0; i < hideObj.Length; i++)
        {
            hideObj[i].SetActive(false);
        }
    }

    void showUI()
    {
        Time.timeScale = 1;
        for (int i = 0; i < hideObj.Length; i++)
        {
            hideObj[i].SetActive(true);
        }
    }
}
