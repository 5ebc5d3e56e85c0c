/*
 * Health pickup. Touching the "player" tag plays a sound, spawns eff_eat_heal and passes health to
 * _CongMau; the item is then destroyed so it cannot trigger twice.
 */
using UnityEngine;

public class Item_Hp_Recover : MonoBehaviour {

    public GameObject eff_eat_heal;

    public int health;

	// Use this for initialization
	void Start () {
		
	}

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "player")
        {
            GM_Sound.ins.Sound_1("effect", 1);
            SmartPool.Spawn(eff_eat_heal, transform.position, Quaternion.identity);
            coll.gameObject.GetComponent<Attribute_Player>()._CongMau(health);
            Destroy(this.gameObject);
        }
    }
}
