/*
 * Keeps a boss's health, with max_health taken on Awake; setTransBoss must give it its points
 * before it updates, since Update indexes them. IsHit ignores hits once health is 0 or less and
 * sets the UI_Boss bar to health over max_health, so 65 of 130 gives 0.5. At 0 it tells GM_Map and
 * destroys the boss.
 */
using UnityEngine;

public class GM_Boss : MonoBehaviour {

    public int health;
    public GameObject bullet;

    Transform[] arr_trans;
    int max_health, i_trans;
    float time_fire;

    void Awake()
    {
        max_health = health;
    }

    public void setTransBoss(Transform[] trans)
    {
        arr_trans = trans;
    }

    // Moves toward its current point and fires every 2 s, then heads for another point.
    void Update()
    {
        transform.position = Vector3.Lerp(transform.position, arr_trans[i_trans].position, 3 * Time.deltaTime);
        time_fire += Time.deltaTime;
        if (time_fire >= 2)
        {
            time_fire = 0;
            i_trans = Random.Range(0, arr_trans.Length);
            SmartPool.Spawn(bullet, transform.position + new Vector3(-1, 0, 0), Quaternion.identity);
        }
    }

    public void IsHit(int damage)
    {
        if (health <= 0)
        {
            return;
        }
        health -= damage;
        UI_Boss.ins.img_health.fillAmount = (float)health / max_health;
        if (health <= 0)
        {
            GM_Map.ins.EnemyDead();
            Destroy(gameObject);
        }
    }
}
