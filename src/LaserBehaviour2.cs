/*
 * A switchable version of LaserBehaviour. While activated is true, it raycasts up to 50 units,
 * sizes the pieces to the hit and damages the player. While activated is false, it destroys its
 * pieces. Hits on objects whose names contain Fire are ignored. Hits on objects whose names
 * contain Head count as player hits. A boss laser does double damage. For facingLeft, the pieces
 * are placed at mirrored positions and the end cap is mirrored.
 */
using UnityEngine;

public class LaserBehaviour2 : MonoBehaviour {

    public GameObject laserStart;
    public GameObject laserMiddle;
    public GameObject laserEnd;

    private GameObject start;
    private GameObject middle;
    private GameObject end;
  


    public bool facingLeft;
    private Vector2 setDir;

    private float currentLaserSize;
    private float maxLaserSize = 50;
    public LayerMask layerMask;

    private GameObject player;
    private PlayerBehaviour playerScript;
    public bool activated;
    public bool isBoss;

    // Use this for initialization
    void Start () 
    {
        
        if (facingLeft)
        {
            setDir = Vector2.right * -1;
        }
        else
        {
            setDir = Vector2.right;
        }
        
   }
	
	// Update is called once per frame
	void Update ()
    {

        // StaticLaserBot's AttackState sets this flag on each frame of its attack. When the flag
        // turns false, the pieces are destroyed. They are created again on the next activation,
        // because Unity makes destroyed objects compare equal to null.
        if (activated)
        {
            if (player == null)
            {
                player = GameObject.FindGameObjectWithTag("Player");
            }

            if (playerScript == null && player)
            {
                playerScript = player.GetComponent<PlayerBehaviour>();
            }


            if (start == null)
            {
                start = Instantiate(laserStart) as GameObject;
                start.transform.parent = transform;
                start.transform.localPosition = Vector2.zero;
            }

            if (middle == null)
            {
                middle = Instantiate(laserMiddle) as GameObject;
                middle.transform.parent = transform;
                middle.transform.localPosition = Vector2.zero;
            }

            LaserRaycast();
            PlaceLasers();
        }
        else
        {
            Destroy(start);
            Destroy(middle);
            Destroy(end);
        }

    }

    void LaserRaycast()
    {
        currentLaserSize = maxLaserSize;

        Vector2 dir = setDir;

        RaycastHit2D hit = Physics2D.Raycast(transform.position, dir, maxLaserSize, layerMask);
        if (hit.collider != null)
        {
            // Objects named with "Fire" are ignored for length and damage, and the end cap is
            // removed, as it is when nothing is hit.
            if((hit.collider.gameObject.name).Contains("Fire") == false)
            {
                // A player-tagged object, or any object whose name contains Head, takes 0.5 per
                // frame, or 1.0 if this laser belongs to a boss.
                if (hit.collider.tag == "Player" || (hit.collider.gameObject.name).Contains("Head"))
                {
                    if (!isBoss)
                    {
                        playerScript.DamagePlayer2(0.5f); 
                    }
                    else
                    {
                        playerScript.DamagePlayer2(1.0f); 
                    }


                }

                // The beam is cut at the hit point. For example, a hit 12 units away gives a size
                // of 12 instead of 50.
                currentLaserSize = Vector2.Distance(hit.point, transform.position);

                if (end == null)
                {
                    end = Instantiate(laserEnd) as GameObject;
                    end.transform.parent = transform;
                    end.transform.localPosition = Vector2.zero;
                    if(facingLeft)
                    {
                        // When facing left, the end cap is mirrored by taking this object's x
                        // scale with its sign reversed.
                        end.transform.localScale = new Vector3( transform.localScale.x*-1, transform.localScale.y, transform.localScale.z);
                    }
                    
                }
            }
            else if(end != null)
            {
                Destroy(end);
            }
            
        }
        else if(end != null)
        {
            Destroy(end);
        }
        
    }

    void PlaceLasers()
    {
        float startX = start.renderer.bounds.size.x;

        if (end != null)
        {
        }

        // This uses the same scale formula as LaserBehaviour: (size minus the start sprite's world
        // width) times 100.
        middle.transform.localScale =
           new Vector3((currentLaserSize - startX) * 100,
                       middle.transform.localScale.y,
                       middle.transform.localScale.z);

        // The facing sets the side of the layout. For a size of 10, the middle sits at -5 when
        // facing right or +5 when facing left.
        if(!facingLeft)
        {
            middle.transform.localPosition =
            new Vector2(currentLaserSize / 2 * -1, 0);
        }
        else
        {
            middle.transform.localPosition =
            new Vector2(currentLaserSize / 2, 0);
        }

        if (end != null)
        {
            if(!facingLeft)
            {
                // The end cap goes at -size or +size, so at -10 or +10 for the same example.
                end.transform.localPosition =
                new Vector2(currentLaserSize * -1, 0);
            }
            else
            {
                end.transform.localPosition =
                new Vector2(currentLaserSize , 0);
            }

        }
    }


}
