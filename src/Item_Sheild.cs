/*
 * Shield pickup. Touching the "player" tag calls PickUpShield with time and false, then destroys
 * the item.
 */
using UnityEngine;

public class Item_Sheild : MonoBehaviour {

    public float time;

	// Use this for initialization
	void Start () {
		
	}

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "player")
        {
            coll.gameObject.GetComponent<Attribute_Player>().PickUpShield(time, false);
            Destroy(this.gameObject);
        }
    }
}
