/*
 * Holds a fighter's health and mana, each capped at the value it had on Awake. btAttack spends 10
 * mana per shot and refuses below 10. Update counts the shield timer down, and damage is ignored
 * while it is above 0. When health first reaches 0, it is clamped there and GM_UI is told once.
 */
using UnityEngine;

public class Attribute_Player : MonoBehaviour {

    public int health;
    public int mana;
    public GameObject bullet;

    int max_health, max_mana;
    float time_shield;

    void Awake()
    {
        max_health = health;
        max_mana = mana;
    }

    void Update()
    {
        if (time_shield > 0)
        {
            time_shield -= Time.deltaTime;
        }
    }

    // The HUD's attack button: costs 10 mana.
    public void btAttack()
    {
        if (mana < 10)
        {
            return;
        }
        mana -= 10;
        GM_Sound.ins.Sound_1("player", 0);
        SmartPool.Spawn(bullet, transform.position + new Vector3(1, 0, 0), Quaternion.identity);
    }

    public void _TruMau(int damage)
    {
        if (time_shield > 0 || health <= 0)
        {
            return;
        }
        health -= damage;
        if (health <= 0)
        {
            health = 0;
            GM_UI.ins.showDefeated();
        }
    }

    public void _CongMau(int hp)
    {
        health = Mathf.Min(health + hp, max_health);
    }

    public void _CongMana(int mp, bool val)
    {
        mana = Mathf.Min(mana + mp, max_mana);
    }

    public void PickUpShield(float time, bool val)
    {
        time_shield = time;
    }
}
