using UnityEngine;
// ---------------------------------------------------------------
// Desc:   	Lets use set the sorted layer for a particle system, without having to manually do it for each and every one in the heirarchy
// ---------------------------------------------------------------

public class Util_PSLayer : MonoBehaviour {

	public string layer;

	void Start () {
		// Needs a ParticleSystem on this object; the layer name must exist in the sorting layers.
		gameObject.GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = layer;
	}
}
