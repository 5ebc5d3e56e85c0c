/*
 * Coin pickup. On touching the "player" tag it plays a sound, spawns eff_eat_heal, adds coin
 * through GM_Coin and destroys itself.
 */
using UnityEngine;

public class Item_Coin : MonoBehaviour {

    public GameObject eff_eat_heal;

    public int coin;

	// Use this for initialization
	void Start () {
		
	}

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "player")
        {
            GM_Sound.ins.Sound_1("effect", 2);

            SmartPool.Spawn(eff_eat_heal, transform.position, Quaternion.identity);

            GM_Coin.ins.AddCoin(coin);

            Destroy(this.gameObject);
        }
    }
}
