/*
 * Boss health bar: ins is the last copy awakened, and resetAtt fills the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Boss : MonoBehaviour {

    public static UI_Boss ins;
    public Image img_health;

    void Awake()
    {
        ins = this;
    }

    public void resetAtt()
    {
        img_health.fillAmount = 1;
    }
}
