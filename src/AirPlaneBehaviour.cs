using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Flies the plane along AirPlaneManager's path with the camera on it; at the end it lands (win)
/// or explodes (loss).
/// </summary>
public class AirPlaneBehaviour : MonoBehaviour {

    public bool shouldLand;
    public float speed = 20;

    private List<Vector3> path = new List<Vector3>();
    private int node;
    private CamSmoothFollow boatCamera;

    void Start()
    {
        foreach (Vector3 point in AirPlaneManager.instance.path)
            path.Add(point);

        boatCamera = Camera.main.GetComponent<CamSmoothFollow>();
        boatCamera.target = transform;
    }

    void Update()
    {
        Vector3 next = Vector3.MoveTowards(transform.position, path[node], speed * Time.deltaTime);
        if (next != transform.position)
            transform.rotation = Quaternion.LookRotation(next - transform.position);
        transform.position = next;

        if (next != path[node])
            return;
        if (node < AirPlaneManager.instance.totalNodes - 1)
        {
            node++;
            return;
        }

        enabled = false;
        if (shouldLand)
        {
            GameManager.instance.GameOver(true);
        }
        else
        {
            // The camera moves to the explosion, since the plane it follows is destroyed.
            GameObject explosion = Instantiate(AirPlaneManager.instance.explosionPrefab, transform.position, transform.rotation) as GameObject;
            boatCamera.target = explosion.transform;
            Destroy(gameObject);
            GameManager.instance.GameOver(false);
        }
    }
}
