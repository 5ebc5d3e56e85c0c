/*
 * Pickup that restores both health and mana. On touching the "player" tag it plays a sound, calls
 * _CongMau and _CongMana, then destroys itself so it applies once.
 */
using UnityEngine;

public class Item_Bolt_Recover : MonoBehaviour {

    public int health;
    public int mana;

	// Use this for initialization
	void Start () {
		
	}
	
	void OnTriggerEnter2D(Collider2D coll)
    {
        if(coll.gameObject.tag == "player")
        {
            GM_Sound.ins.Sound_1("effect", 1);
            coll.gameObject.GetComponent<Attribute_Player>()._CongMau(health);
            coll.gameObject.GetComponent<Attribute_Player>()._CongMana(mana, true);
            Destroy(this.gameObject);
        }
    }
}
