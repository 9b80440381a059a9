/*
 * Fires a bullet every second while the player is not dying and the parent's EnemyHealth stays at
 * or above zero, with a per-state coroutine loop running alongside.
 */
using UnityEngine;
using System.Collections;

public class TurretEnemy : MonoBehaviour
{
	public enum State
	{
		Shoot,
		Die
	}
	
	public GameObject Enemybullet;
	private GameObject player;
	
	
	private GameController gameCtrl;
	
	
	public State state;
	
	// Use this for initialization
	void Start () 
	{
		gameCtrl = GameObject.Find("_GameController").GetComponent<GameController>();
		player = GameObject.Find("Player");
		NextState();
		
		//function running that will start shooting our enemy bullet prefab
		StartCoroutine("ShootBullet");
	}
	
	/// <summary>
	/// Finds a private instance method named after the state plus "State", so Shoot gives
	/// ShootState, and runs it as a coroutine.
	/// </summary>
	void NextState()
	{
		string methodName = state.ToString() + "State";
		System.Reflection.MethodInfo info = GetType().GetMethod(methodName,
				System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		StartCoroutine((IEnumerator)info.Invoke(this, null));
	}
	
	IEnumerator ShootBullet()
	{	
		yield return new WaitForSeconds(1);	
		if (player.GetComponent<PlayerBehaviour>().state != PlayerBehaviour.State.Dying
		&& gameObject.transform.parent.gameObject.GetComponent<EnemyHealth>().curHealth >= 0)
		{
			Instantiate(Enemybullet, gameObject.transform.position, transform.rotation);
			// Each shot restarts this coroutine, so firing stops for good the first time the check
			// fails.
			StartCoroutine("ShootBullet");
		}
	}	
	
	IEnumerator ShootState()
	{
		while(state == State.Shoot)
		{
			if(!gameCtrl.isPaused && !gameCtrl.isGameOver)
			{ }
			yield return 0;
		}
		
		NextState();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
