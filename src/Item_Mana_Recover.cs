/*
 * Mana pickup. Touching the "player" tag plays a sound, passes mana to _CongMana with true and
 * destroys the item.
 */
using UnityEngine;

public class Item_Mana_Recover : MonoBehaviour {

    public GameObject eff_eat_mana;

    public int mana;

	// Use this for initialization
	void Start () {
		
	}

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "player")
        {
            GM_Sound.ins.Sound_1("effect", 1);
            coll.gameObject.GetComponent<Attribute_Player>()._CongMana(mana, true);
            Destroy(this.gameObject);
        }
    }
}
