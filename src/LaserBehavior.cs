using UnityEngine;

/// <summary>
/// Draws a line from the Boss to the "Direction" object and traces up to two reflections in the
/// editor.
/// </summary>
public class LaserBehavior : MonoBehaviour
{

    public LayerMask layermask;
    private LineRenderer laser;
    private Vector3 startPosition;
    private Vector3 endPosition;
    private RaycastHit2D hit;


    // Use this for initialization
    void Start()
    {
        laser = GameObject.FindGameObjectWithTag("Boss").GetComponent<LineRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 laserPosition = transform.position;
        // The cast uses the positions stored last frame, so on the first frame both are zero and
        // the cast has no length.
        hit = Physics2D.Raycast(laserPosition, (endPosition - startPosition), Vector3.Distance(endPosition, startPosition), layermask);

        if (hit.collider != null)
        {
            Vector3 updatedRaycastDirection = Vector3.Reflect((endPosition - startPosition), hit.normal);
            //Start
            Debug.DrawRay(hit.point, updatedRaycastDirection * 100, Color.green);
            Debug.DrawLine(startPosition, hit.point, Color.red);

            //Second hit
            hit = Physics2D.Raycast(hit.point + (hit.normal * 0.01f), updatedRaycastDirection, Mathf.Infinity, layermask);
            if (hit.collider != null)
            {
                //Same process for the second and final reflection when applicable. If there was no reflection, this will leave the default direction from the start.
                updatedRaycastDirection = Vector3.Reflect(updatedRaycastDirection, hit.normal);

                Debug.DrawRay(hit.point, updatedRaycastDirection * 100, Color.green);
                
            }
        }

      
        
        
        else
        {
            Debug.DrawLine(startPosition, endPosition, Color.blue);
                
        }


        // Both ends are looked up by tag and name every frame; they must exist in the scene.
        startPosition = GameObject.FindGameObjectWithTag("Boss").transform.position;
        laser.SetPosition(0, startPosition);
        endPosition = GameObject.Find("Direction").transform.position;

        laser.SetPosition(1, endPosition);

    }
}
