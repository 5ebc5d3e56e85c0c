/*
 * Sets up a fight in the Play scene. It reads "cur_level" and "active", fills the header texts and
 * icons from GM_Data, spawns the chosen character and brings in the level's first enemy. EnemyDead
 * is called for each enemy death: it brings in the second enemy when the level has one, and
 * otherwise ends the level through GM_UI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GM_Map : MonoBehaviour {

	public GameObject[] enemyObj;
    public Trans_Boss[] trans_boss;

    public GameObject[] player;
    public Image icon_player;
    public Image icon_boss;

    public Text txt_name_player;
    public Text txt_lv_player;
    public Text txt_name_enemy;
    public Text txt_power_enemy;
    public Text txt_lv;
    int lv;

    public static GM_Map ins;

    int i_active;
    string[] name_player;
    int[] coin_buy_player;
    int[] power_player;
	string[] name_enemy;

	int i_enemy_1;
	int i_enemy_2;
	/// <summary>
	/// Number of enemies killed so far in this level.
	/// </summary>
	int total;

    // Use this for initialization
    void Start () {
		ins = this;
		_Start ();
    }

	public void EnemyDead()
	{
		total++;
		// Level 0 has enemies 0 and 1: the first death makes total 1 and drops enemy 1, and the
		// second makes total 2 and shows victory. A level whose second entry is -1 ends on the
		// first death.
		if (i_enemy_2 != -1 && total == 1) {
            UI_Boss.ins.resetAtt();
            StartCoroutine(dropEnemy(i_enemy_2));
		} else {
            GM_UI.ins.showVictory();
		}
	}

    void _Start()
    {
        lv = PlayerPrefs.GetInt("cur_level", 0);
        i_enemy_1 = GM_Data.enemy_1[lv];
        i_enemy_2 = GM_Data.enemy_2[lv];

        i_active = PlayerPrefs.GetInt("active", 0);
        name_player = GM_Data.name_player;
        coin_buy_player = GM_Data.coin_buy_player;
        power_player = GM_Data.power_player;
		name_enemy = GM_Data.name_enemy;

        txt_name_player.text = name_player[i_active];
        txt_lv_player.text = "Lv " + i_active;

		txt_lv.text = "Lv " + lv;

        // Icon sprites load from Resources by index suffix, so the assets must be named
        // "icon_goku_" + index.
        icon_player.sprite = Resources.Load<Sprite>("icon_goku_" + i_active);

        Instantiate(player[i_active], new Vector3(-4, 0, 0), Quaternion.identity);

        StartCoroutine(dropEnemy(i_enemy_1));
    }

	IEnumerator dropEnemy(int i_boss)
	{
		// random drop trans boss
		int rd_trans = Random.Range(0, trans_boss.Length);

		// show boss icon
		icon_boss.sprite = Resources.Load<Sprite>("icon_boss_" + i_boss);
		txt_name_enemy.text = name_enemy[i_boss];

		// The enemy spawns at x 6 and slides to local x 3 over one second. Its GM_Boss and
		// collider stay off until then, so it cannot act or take hits while entering.
		GameObject enemy = Instantiate(enemyObj[i_boss], new Vector3(6, 0, 0), Quaternion.identity);
        iTween.MoveTo(enemy, iTween.Hash("x", 3f, "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
		yield return new WaitForSeconds(1);
        enemy.GetComponent<GM_Boss>().enabled = true;
        enemy.GetComponent<BoxCollider2D>().enabled = true;
        // Gives the boss the transforms of one randomly chosen Trans_Boss.
        enemy.GetComponent<GM_Boss>().setTransBoss(trans_boss[rd_trans].getArrTrans());
        txt_power_enemy.text = enemy.GetComponent<GM_Boss>().health.ToString();
	}
    
}
