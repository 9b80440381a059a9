/*
 * Stores a body's velocity and zeroes it when Escape is pressed while the player's static pause
 * flag is set, then gives the velocity back once that flag clears.
 */
using UnityEngine;

public class EnemyFreeze : MonoBehaviour {


	Vector2 currentVelo;
	public bool test_BOOL;
	bool isSleep;

	// Use this for initialization
	void Start () {
		currentVelo = rigidbody2D.velocity;
	}
	
	// Update is called once per frame
	void Update () {
		test_BOOL = PlayerBehaviour.pauseCheck;




		if(Input.GetKeyDown(KeyCode.Escape) && PlayerBehaviour.pauseCheck)
		{
			isSleep = true;

			currentVelo = rigidbody2D.velocity;
			rigidbody2D.velocity = Vector2.zero;
			Debug.LogError(currentVelo);
		}
		if(!PlayerBehaviour.pauseCheck && isSleep)
		{
			rigidbody2D.velocity = currentVelo;
			isSleep = false;
		}



	}
}
