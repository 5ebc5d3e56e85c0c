/*
 * Component that only holds a name string, read and written through Name.
 */
using UnityEngine;

public class Info_Character : MonoBehaviour {

    string name;

    public string Name
    {
        get { return name; }
        set { name = value; }
    }

	// Use this for initialization
	void Start () {
		
	}
}
