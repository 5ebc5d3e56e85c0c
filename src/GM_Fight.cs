/*
 * Level select screen. It reads the highest unlocked level "lv", unlocks and highlights entries up
 * to it, and lets the player move the highlight. On play it stores the highlighted index as
 * "cur_level" for the Play scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI.Extensions;

public class GM_Fight : MonoBehaviour {

	public GameObject[] lockObj;
	public GameObject[] attachObj;
    public ScrollSnap croll;

    int lv;
    int cur_attach;

    // Use this for initialization
    void Start () {

        // get lv user
        lv = PlayerPrefs.GetInt("lv", 0);

        checkLevelUnlock();
        StartCoroutine(_NextScrool());
    }

    public void btChoseBoss(int i)
    {
        soundClick();

        checkAttackBoss(i);
    }

    public void btPlay()
    {
        AdsManager.ins.ShowInterstitialAd();

        soundClick();

        PlayerPrefs.SetInt("cur_level", cur_attach);
        PlayerPrefs.Save();

        SceneManager.LoadScene("Play");
    }

    public void btBack()
    {
        soundClick();

        SceneManager.LoadScene("Home");
    }

	// init
	void soundClick()
	{
		GM_Sound.ins.Sound_1("effect", 0);
	}

	void checkLevelUnlock()
	{
		// The loop includes lv itself: with lv 2 the first three locks are hidden.
		for (int i = 0; i < lv + 1; i++) {
			lockObj [i].SetActive (false);
		}

		// status next level
		cur_attach = lv;
		attachObj [cur_attach].SetActive (true);
	}

	void checkAttackBoss(int i)
	{
		// Only one attachObj is active at a time; choosing the current one changes nothing.
		if (i != cur_attach) {
			// hide scene active
			attachObj[cur_attach].SetActive(false);

			// show scene attach
			attachObj[i].SetActive(true);

			// update new inden attach
			cur_attach = i;
		}
	}

    IEnumerator _NextScrool()
    {
        yield return new WaitForSeconds(0.2f);
        // The page is capped at three below the count: with 13 locks and lv 12 the scroll goes to
        // page 10.
        if(lv > lockObj.Length - 3)
        {
            croll.ChangePage(lockObj.Length - 3);
        } else
        {
            croll.ChangePage(lv);
        }
    }
}
