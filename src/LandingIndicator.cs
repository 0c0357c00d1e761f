/*
 * Moves the object along its local z at speed units per second and snaps it back to the parent's
 * origin once it is more than size from landingCenter, so it loops.
 */
using UnityEngine;

public class LandingIndicator : MonoBehaviour {

    public float size = 5;
    public float speed = 4;
    public Transform landingCenter;
    private Vector3 position;

	void Update () {
        if (Vector3.Distance(landingCenter.position, transform.position) > size) transform.localPosition = Vector3.zero;

        position = transform.localPosition;
        position.z += Time.deltaTime * speed;

        transform.localPosition = position;
	}
}
