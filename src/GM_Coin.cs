/*
 * Counts the coins picked up in the current scene. AddCoin adds to the total at once and animates
 * the displayed number, getCoin reports that total, and saveCoin adds it to the stored "coin"
 * balance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GM_Coin : MonoBehaviour {

    public static GM_Coin ins;
    public Text txt_coin;
    
    int cur_coin;
    int return_coin;

    private void Start()
    {
        ins = this;
    }

    // Update is called once per frame
    void Update () {
        if (Input.GetKeyDown(KeyCode.C))
        {
            AddCoin(10);
        }
	}

    public void AddCoin(int coin)
    {
        StartCoroutine(_addCoin(coin));
    }

    public int getCoin()
    {
        return return_coin;
    }

    public void saveCoin()
    {
        PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin", 0) + return_coin);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The display climbs one coin per 0.01 s of scaled time, so adding 10 takes about 0.1 s, while
    /// return_coin is already updated.
    /// </summary>
    IEnumerator _addCoin(int coin)
    {
        return_coin += coin;
        for (int i = coin; i > 0; i--)
        {
            cur_coin++;
            txt_coin.text = cur_coin.ToString();
            yield return new WaitForSeconds(0.01f);
        }
    }
}
