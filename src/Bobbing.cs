/*
 * Bobs an object up and down on a sine wave around the height it had at Start.
 */
using UnityEngine;

public class Bobbing : MonoBehaviour
{    
    public float bob = 0.1f;
    public float bobFrequency = 0.2f;
    private float elapsed;
    private float seaLevel;
    private Vector3 position;

    void Start()
    {
        seaLevel = transform.position.y;
    }
    
    void Update()
    {
        // The small random addition makes each object's phase drift, so copies don't move in step.
        // At bobFrequency 0.2, one cycle takes about 5 seconds.
        elapsed += Time.deltaTime + Random.Range(0, 0.009f); // rand

        position = transform.position;
        position.y = seaLevel + bob * Mathf.Sin(elapsed * bobFrequency * Mathf.PI * 2);

        transform.position = position;
    }
}
