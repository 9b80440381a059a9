/*
 * Draws a horizontal laser from start, middle and end prefab instances parented to this object,
 * and damages the player it touches. On each frame, Update finds the player and its
 * PlayerBehaviour if they are missing and creates the start and middle pieces once. LaserRaycast
 * then sets currentLaserSize and creates or removes the end cap, and PlaceLasers lays the pieces
 * out from that size. PlaceLasers must run after LaserRaycast because it reads the size and end
 * cap that LaserRaycast has just set.
 */
using UnityEngine;

public class LaserBehaviour : MonoBehaviour {

    public GameObject laserStart;
    public GameObject laserMiddle;
    public GameObject laserEnd;

    private GameObject start;
    private GameObject middle;
    private GameObject end;
  


    public bool facingLeft;
    private Vector2 setDir;

    private float currentLaserSize;
    private float maxLaserSize = 20;
    public LayerMask layerMask;

    private GameObject player;
    private PlayerBehaviour playerScript;

    // Use this for initialization
    void Start () 
    {
        player = GameObject.FindGameObjectWithTag("Player");
        // The direction is fixed here, so later changes to facingLeft do not turn the ray.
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
        if(player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }

        if(playerScript == null && player)
        {
            playerScript = player.GetComponent<PlayerBehaviour>();
        }

            
        if(start == null)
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

    void LaserRaycast()
    {
        
        // The size is reset to the full 20 units on every frame, so a ray that hits nothing leaves
        // a full-length beam.
        currentLaserSize = maxLaserSize;
               
        Vector2 dir = setDir;

        RaycastHit2D hit = Physics2D.Raycast(transform.position, dir, maxLaserSize, layerMask);
        if (hit.collider != null)
        {
            if(hit.collider.tag == "Player")
            {
                // This is called with 0.5 on every frame the ray touches the player, so the number
                // of calls grows with the frame rate.
                playerScript.DamagePlayer2(0.5f);
            }

            // For example, a ray from x 0 that hits at x -7 gives a size of 7.
            currentLaserSize = Vector2.Distance(hit.point, transform.position);

            if (end == null)
            {
                end = Instantiate(laserEnd) as GameObject;
                end.transform.parent = transform;
                end.transform.localPosition = Vector2.zero;
            }

           
        }
        else if (end != null)
        {
            // With no hit, the end cap is removed and the beam ends at full length with no cap.
            Destroy(end);
        }
    }

    void PlaceLasers()
    {
        float startX = start.renderer.bounds.size.x;

        if (end != null)
        {
        }

        // With a size of 7 and a start sprite 0.5 units wide in world space, the x scale becomes
        // (7 - 0.5) * 100 = 650.
        middle.transform.localScale =
           new Vector3((currentLaserSize - startX) * 100,
                       middle.transform.localScale.y,
                       middle.transform.localScale.z);

        // The pieces are laid out toward local -x. The middle sits halfway along the beam, at -3.5
        // for a size of 7.
        middle.transform.localPosition = 
            new Vector2(currentLaserSize / 2 * -1, 0);

        if (end != null)
        {
            // The end cap sits at the hit distance, -7 in the same example.
            end.transform.localPosition = 
                new Vector2(currentLaserSize * -1 , 0);
        }
    }


}
