/*
 * Sets an enemy's hit points from enemyHp, spawns a bar object and a frame object as children, and
 * each frame places them above the enemy. The bar's x scale shows health in thirds. curHealth is
 * lowered from outside; EnemyHitCheck subtracts one per player bullet. At zero or below both
 * objects are destroyed, and once hpBar reads as null the update stops. Patrol enemies get the
 * frame mirrored to match their facing.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{

    /// <summary>
    /// Starting hit points from the inspector; EnemyHitCheck also reads it.
    /// </summary>
    public int enemyHp;

    public int maxHealth;
    public int curHealth;
    /// <summary>
    /// Integer division before the float store; e.g. a width of 1366 gives 113, not 113.83.
    /// </summary>
    public float healthbarLength;
    public float FramebarLength;
    public GUIStyle myStyle;
    public GUIStyle myFrame;

    private GameObject loadScreen;

    private GameObject player;
    private GameController gameCtrl;

    public GameObject hp;
    /// <summary>
    /// Overwritten in Start by the spawned instance, so the inspector value is replaced.
    /// </summary>
    public GameObject hpObj;
    /// <summary>
    /// Alias of hpObj; Update runs only while it is not null.
    /// </summary>
    private GameObject hpBar;

    public GameObject hpFrame;
    public GameObject frmObj;

    void Start()
    {
        gameCtrl = (GameObject.Find("_GameController")).GetComponent<GameController>();

        player = GameObject.Find("Player");


        maxHealth = enemyHp;
        curHealth = maxHealth;

        healthbarLength = Screen.width / 12;
        FramebarLength = Screen.width / 12;

        loadScreen = GameObject.Find("Loading Background");
        // Bar offset (-0.77, +1.1) and frame offset (-0.8, +1.0) from the enemy; Update repeats
        // the same offsets.
        hpObj = Instantiate(hp, new Vector3((transform.position.x - 0.77f), transform.position.y + 1.1f, 0), Quaternion.identity) as GameObject;
        frmObj = Instantiate(hpFrame, new Vector3((transform.position.x - 0.8f), transform.position.y +1f, 0), Quaternion.identity) as GameObject;
        hpBar = hpObj;

        // Parenting ties their lifetime and scale to the enemy; Update still sets their world
        // positions directly.
        hpObj.transform.parent = gameObject.transform;
        frmObj.transform.parent = gameObject.transform;



    }


    void Update()
    {
        if (hpBar != null)
        {
            // Read before the facing flip below, so the bar's flip is replaced by this copy when
            // it is written back at the end.
            Vector3 tScale = hpBar.transform.localScale;
			Vector3 tPos = gameObject.transform.position;
			// World-space offsets, so they do not mirror when the enemy flips.
			tPos.x = transform.position.x - 0.77f;
			tPos.y = transform.position.y +1.1f;

			Vector3 frmPos = gameObject.transform.position;
			frmPos.x = transform.position.x - .8f;
			frmPos.y = transform.position.y + 1f;

            //flipping the frm and healthbar when the enemy is facing other way
            if (gameObject.GetComponent<PatrolEnemy>() != null)
            {
                // Facing right gives x = -1 and facing left gives x = 1. Only the frame keeps
                // this, because the bar is overwritten from tScale afterwards.
                if (gameObject.GetComponent<PatrolEnemy>().facingLeft == false)
                {
                    var flipHP = hpBar.transform.localScale;
                    var flipFRM = frmObj.transform.localScale;

                    flipHP.x = -1f;
                    flipFRM.x = -1f;

                    hpBar.transform.localScale = flipHP;
                    frmObj.transform.localScale = flipFRM;
                }
                else if (gameObject.GetComponent<PatrolEnemy>().facingLeft == true)
                {
                    var flipHP = hpBar.transform.localScale;
                    var flipFRM = frmObj.transform.localScale;

                    flipHP.x = 1f;
                    flipFRM.x = 1f;

                    hpBar.transform.localScale = flipHP;
                    frmObj.transform.localScale = flipFRM;
                }
            }


            //these if statements below are basically a test bed for adjusting the healthbar
            if (curHealth <= 0)
            {
                // Width zero, then both objects go. hpBar points at hpObj, so it reads as null
                // from the next frame.
                tScale.x = 0f;
                Destroy(frmObj);
                Destroy(hpObj);
            }

            // Health 1 gives ±0.333, 2 gives ±0.666, and 3 or more gives ±1, with the sign from
            // the enemy's own x scale. Both branches set the same values. The float compare is
            // exact, so at any x scale other than exactly 1 or -1 the bar keeps its old width.
            if (curHealth == 1)
            {
                if (gameObject.GetComponent<PatrolEnemy>() != null)
                {
                    if (gameObject.transform.localScale.x == -1)
                    {
                        tScale.x = -0.333f;

                    }

                    if (gameObject.transform.localScale.x == 1)
                    {
                        tScale.x = 0.333f;

                    }
                }
                else if (gameObject.GetComponent<PatrolEnemy>() == null)
                {
                    if (gameObject.transform.localScale.x == -1)
                    {
                        tScale.x = -0.333f;

                    }

                    if (gameObject.transform.localScale.x == 1)
                    {
                        tScale.x = 0.333f;

                    }
                }
            }

            if (curHealth == 2)
            {
                if (gameObject.GetComponent<PatrolEnemy>() != null)
                {
                    if (gameObject.transform.localScale.x == -1)
                    {
                        tScale.x = -0.666f;

                    }

                    if (gameObject.transform.localScale.x == 1)
                    {
                        tScale.x = 0.666f;

                    }
                }
                else if (gameObject.GetComponent<PatrolEnemy>() == null)
                {
                    if (gameObject.transform.localScale.x == -1)
                    {
                        tScale.x = -0.666f;

                    }

                    if (gameObject.transform.localScale.x == 1)
                    {
                        tScale.x = 0.666f;

                    }
                }
            }

            // With enemyHp 5, health 5, 4 and 3 all show a full bar.
            if (curHealth >= 3)
            {
                if (gameObject.GetComponent<PatrolEnemy>() != null)
                {
                    if (gameObject.transform.localScale.x == -1)
                    {
                        tScale.x = -1f;

                    }

                    if (gameObject.transform.localScale.x == 1)
                    {
                        tScale.x = 1f;

                    }
                }
                else if (gameObject.GetComponent<PatrolEnemy>() == null)
                {
                    if (gameObject.transform.localScale.x == -1)
                    {
                        tScale.x = -1f;

                    }

                    if (gameObject.transform.localScale.x == 1)
                    {
                        tScale.x = 1f;

                    }
                }
            }
            hpBar.transform.localScale = tScale;
			hpBar.transform.position = tPos;
            // The frame may already be gone while the bar still exists, so it needs its own check.
            if (frmObj != null)
                frmObj.transform.position = frmPos;


        }
    }
    /// <summary>
    /// Clamps curHealth to 0..maxHealth and scales the length; e.g. width 1200, cur 1, max 3 gives
    /// 100 × 0.333 ≈ 33.3.
    /// </summary>
    void AdjustCurrentHealth(int h)
    {
        if (curHealth < 0)
        {
            curHealth = 0;
        }

        if (curHealth > maxHealth)
        {
            curHealth = maxHealth;
        }

        healthbarLength = (Screen.width / 12) * ((float)curHealth / (float)maxHealth);
    }

}
