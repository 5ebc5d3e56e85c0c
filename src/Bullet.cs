/*
 * Pooled projectile logic. Start picks which tag this bullet damages from type_bullet. Update
 * despawns it through SmartPool after five seconds alive, and OnEnable zeroes that timer so a
 * reused instance gets a full lifetime again.
 */
using UnityEngine;
public enum TYPE_BULLET
{
    PLAYER,
    ENEMY
}

public class Bullet : MonoBehaviour
{
    public int damage;
    public TYPE_BULLET type_bullet;
    public GameObject effVacham;
    public Transform trans_vacham;

    /// <summary>
    /// Tag this bullet damages: player bullets look for "enemy" and enemy bullets for "player".
    /// </summary>
    private string col_tag = "player";

    private float _waitTime;

    // Use this for initialization
    void Start()
    {
        setTypeBullet();
    }

    // Update is called once per frame
    void Update()
    {
        // Time.deltaTime is zero while Time.timeScale is 0, so pausing also stops the lifetime
        // count.
        if (_waitTime < 5)
        {
            _waitTime += Time.deltaTime;
        } 
        else {
            SmartPool.Despawn(gameObject);
        }

    }

    void OnEnable()
    {
        _waitTime = 0; 
    }

    private void setTypeBullet()
    {
        switch (type_bullet)
        {
            case TYPE_BULLET.ENEMY:
                col_tag = "player";
                break;

            case TYPE_BULLET.PLAYER:
                col_tag = "enemy";
                break;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // A hit on the target tag deals damage through the component that side carries: GM_Boss
        // for player bullets, Attribute_Player for enemy bullets.
        if(other.gameObject.tag == col_tag)
        {
            GM_Sound.ins.Sound_1("player", Random.Range(3, 6));

			if (type_bullet == TYPE_BULLET.PLAYER) {
				other.gameObject.GetComponent<GM_Boss>().IsHit(damage);
			} else if (type_bullet == TYPE_BULLET.ENEMY) {
				other.gameObject.GetComponent<Attribute_Player>()._TruMau(damage);
			}

            _disableSkill();
        } else if(other.gameObject.tag == "bullet")
        {
            SmartPool.Spawn(effVacham, trans_vacham.position, Quaternion.identity);
            _disableSkill();
        }

    }

    private void _disableSkill()
    {
        SmartPool.Despawn(gameObject);
    }
}
