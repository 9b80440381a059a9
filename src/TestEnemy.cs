using UnityEngine;

/// <summary>
/// Bobs up and down, reversing direction every two seconds.
/// </summary>
public class TestEnemy : MonoBehaviour 
{
    private float timer;

    private Vector3 pos;

    private float timeToMove = 2.0f;
    private float moveSpeed = 0.02f;
    private float moveDir = 1;

    public bool canMove;
    
	// Use this for initialization
	void Start ()
    {
        
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // The timer runs even when canMove is false, so the bob phase keeps advancing.
        timer += Time.deltaTime; //move up then down
        if(timer >= timeToMove)
        {
            moveDir *= -1;
            timer = 0f;
        }
        
        if(canMove)
        {
            Movement();
        }


	}

    void Movement()
    {
        pos = transform.position;
        // Moves a fixed 0.02 per frame, so the speed depends on frame rate.
        pos.y += moveSpeed * moveDir;
        transform.position = pos;
    }
}
