using UnityEngine;

public class KnockBackEffect : MonoBehaviour
{
    public float knockbackForce;

    public void KnockBack(GameObject incoming)
    {
        // The vertical part is fixed at 1, so every knockback has an upward lift.
        Vector3 direction = new Vector3(incoming.transform.position.x - this.transform.position.x, 1, 0);
        // Then normalize it so we get consistent force in any direction
        direction = Vector3.Normalize(direction);
        // X is negated to push away from the incoming object; with it 3 units right, direction is
        // about (-0.95, 0.32).
        direction = new Vector3(-direction.x, direction.y, direction.z);

        // Add the force in that direction
        this.gameObject.rigidbody2D.AddForce(direction * knockbackForce);
    }
}
