/*
 * Character shop. It shows the selected character's price, power and model, and either buys that
 * character from the saved coin balance or makes an owned one the active character stored under
 * "active". The status button sprite shows the selected character's state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GM_Shop : MonoBehaviour {

    public GameObject objAds;
    public Text txt_coin, txt_name, txt_coin_unlock, txt_power;
    public Button bt_status;
    public Transform trans_txt_alert;
    public GameObject[] demo_player;
    public Sprite[] sp_status;

    int coin;

    /// <summary>
    /// i_active is the character used in play; i_choose is the one last shown, which buyPlayer acts
    /// on.
    /// </summary>
    int i_active, i_choose;
    string[] name_player;
    int[] coin_buy_player;
    int[] power_player;

    // Use this for initialization
    void Start () {
        _Start();
    }

    public void btPlay()
    {
        soundClick();

        SceneManager.LoadScene("Fight");
    }

    public void btBack()
    {
        soundClick();

        SceneManager.LoadScene("Home");
    }

    public void btMoreApp()
    {
        Application.OpenURL("");
    }

    public void btCloseAds()
    {
        objAds.SetActive(false);
    }

    public void buyPlayer()
    {
        // A character counts as owned when "unlock_" + i holds i. For character 0 the missing key
        // reads as 0, so it is owned from the start.
        if (PlayerPrefs.GetInt("unlock_" + i_choose, 0) != i_choose)
        {
            // Example: with 2000 coins, buying character 1 at 1500 leaves 500, which is saved at
            // once.
            if (coin >= coin_buy_player[i_choose])
            {
                PlayerPrefs.SetInt("unlock_" + i_choose, i_choose);
                coin -= coin_buy_player[i_choose];
                PlayerPrefs.SetInt("coin", coin);
                PlayerPrefs.Save();
                txt_coin.text = coin.ToString();

                showInfoGoku(i_choose);
                setBtStatus(0);
            } else
            {
                FloatingTextController.ins.CreateFloatingText("Not enough Coin!", trans_txt_alert);
            }
        } else
        {
            // Pressing the button on the character that is already active does nothing.
            if (i_choose != i_active)
            {
                i_active = i_choose;
                PlayerPrefs.SetInt("active", i_choose);
                PlayerPrefs.Save();

                setBtStatus(1);
            }
        }
    }

    public void showInfoGoku(int i)
    {
        soundClick();

        i_choose = i;
        txt_coin_unlock.text = coin_buy_player[i].ToString();
        txt_power.text = power_player[i].ToString();
        txt_name.text = name_player[i];

        showDemoPlayer(i);

		// Sprite 1 marks the active character, 0 an owned one, and 2 one still locked.
		if (PlayerPrefs.GetInt ("unlock_" + i, 0) == i) {
			if (i == i_active) {
				setBtStatus(1);
			} else {
				setBtStatus(0);
			}
		} else {
			setBtStatus (2);
		}
    }

    void soundClick()
    {
        GM_Sound.ins.Sound_1("effect", 0);
    }

    void setBtStatus(int i)
    {
        bt_status.GetComponent<Image>().sprite = sp_status[i];
    }

    void showDemoPlayer(int i)
    {
        // Hides every model before showing index i, so only one is visible.
        for (int j = 0; j < demo_player.Length; j++)
        {
            demo_player[j].SetActive(false);
        }

        demo_player[i].SetActive(true);
    }

    /// <summary>
    /// Copies the GM_Data tables and loads the active character, which is also the initial
    /// selection.
    /// </summary>
    void _Start()
    {
        name_player = GM_Data.name_player;
        coin_buy_player = GM_Data.coin_buy_player;
        power_player = GM_Data.power_player;

        // The balance is read once on start; buyPlayer pays from it and saves it.
        coin = PlayerPrefs.GetInt("coin");
        i_active = PlayerPrefs.GetInt("active", 0);
        i_choose = i_active;
        showDemoPlayer(i_active);

        txt_coin.text = coin.ToString();
    }
}
