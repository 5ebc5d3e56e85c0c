/*
 * Shows a text at a transform's position by copying the txt_floating prefab, then destroys the
 * copy after one second; ins is the last copy awakened.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatingTextController : MonoBehaviour {

    public static FloatingTextController ins;
    public GameObject txt_floating;

    void Awake()
    {
        ins = this;
    }

    public void CreateFloatingText(string text, Transform trans)
    {
        GameObject obj = Instantiate(txt_floating, trans.position, Quaternion.identity);
        obj.GetComponent<Text>().text = text;
        Destroy(obj, 1f);
    }
}
