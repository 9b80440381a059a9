/*
 * Each frame, moves this object to hover over the checkpoint stored in CheckPointController.
 */
using UnityEngine;

public class CheckPointIndicator : MonoBehaviour {
	// Update is called once per frame
	void Update () {
		if (CheckPointController.WorldCheckPoint != null) {
			// Sits 2.5 units above the checkpoint, keeping its x and z.
			transform.position = new Vector3 (CheckPointController.WorldCheckPoint.transform.position.x, CheckPointController.WorldCheckPoint.transform.position.y + 2.5f, CheckPointController.WorldCheckPoint.transform.position.z);
		} else {
			//Hide
			transform.position = new Vector3(100, 100, 100);
		}
	}

}
