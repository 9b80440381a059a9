/*
 * Holds the boss's health and armor and takes one point of damage per player bullet. It copies the
 * health as an integer into BossBehaviorChapter1 on Start and after each hit.
 */
using UnityEngine;

public class BossStats : MonoBehaviour
{
    public float bossHP;                      /* Always floating! */
    public float armor;
    public float form;
    public float HP_RegenRate;
    public float Armor_RegenRate;
    public float regenTimer = 3f;
    public GameObject hitPS;

    // Use this for initialization
    void Start()
    {
        GetComponent<BossBehaviorChapter1>().bossHealth = (int)bossHP;
    }

    // Update is called once per frame
    void Update()
    {
        regenTimer += Time.deltaTime;

    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "PlayerBullet")
        {

            //PLAY PARTICLE WHEN BULLET HITS MONGO HEAD
            GameObject ps = (GameObject)Instantiate(hitPS, collider.transform.position, Quaternion.identity);
            ps.renderer.sortingLayerName = "ForeGround";

            ReduceBossHp(1f);
            // Copied after every hit so that the behaviour's check for health below 1 sees the new
            // value; the int cast truncates.
            GetComponent<BossBehaviorChapter1>().bossHealth = (int)bossHP;
            Destroy(collider.gameObject);
        }
    }

    void ReduceBossHp(float damage)
    {
        // Armor absorbs hits until it reaches zero or below, and only then does health drop. Both
        // values are floored after each hit, so armor 0.5 hit for 1 becomes -1.
        if (this.armor <= 0f)
        {
            this.bossHP -= damage;
            this.bossHP = Mathf.Floor(this.bossHP);
        }
        else
        {
            ReduceBossArmor(damage);
        }
    }

    void ReduceBossArmor(float damage)
    {
        this.armor -= damage;
        this.armor = Mathf.Floor(this.armor);
        // Each armor hit restarts the timer that Update counts up.
        regenTimer = 0;
    }

    void RegenBossHealth(float amount)
    {
        
    }
}
