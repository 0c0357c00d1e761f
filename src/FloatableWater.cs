/*
 * Holds the wave and drag settings that BoatControl reads each physics step. Start makes the box
 * collider a trigger, so boats detect the water through overlap callbacks instead of colliding
 * with it.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class FloatableWater : MonoBehaviour {

    public float waveFreq1 = 0.0f;
    public float waveXMotion1 = 0.08f;
    public float waveYMotion1 = 0.015f; 
    public float waveFreq2 = 1.3f;
    public float waveXMotion2 = 0.025f;
    public float waveYMotion2 = 0.1f; 
    public float waveFreq3 = 0.3f;
    public float waveXMotion3 = 0.125f;
    public float waveYMotion3 = 0.03f;

    /// <summary>
    /// The drag multiplier when fully submerged; partial submersion blends linearly from 1.
    /// </summary>
    public float waterDragFactor = 8.0f;

	// Use this for initialization
	void Start () 
    {
        collider.isTrigger = true;
	}
}
