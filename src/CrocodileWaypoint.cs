/*
 * Exposes a waypoint's position flattened to height zero for crocodile patrols and draws it in the
 * editor.
 */
using UnityEngine;

public class CrocodileWaypoint : MonoBehaviour {

    public Vector3 position
    {
        get
        {
            // Subtracting the y component keeps x and z and sets the height to 0.
            return transform.position - Vector3.up * transform.position.y;
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(position, 1f);
    }
}
