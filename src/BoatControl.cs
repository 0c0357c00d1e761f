/*
 * Simulates a floating, motor-driven boat in Unity physics. Each physics step applies buoyancy,
 * engine thrust, water and air drag, and rudder torque to a Rigidbody that Start rebuilds from the
 * public parameters. Forces are only applied while OnTriggerStay has supplied a FloatableWater
 * since the last step. FixedUpdate clears that reference at its end, so the boat waits for the
 * next trigger callback. Input comes from TouchSteering, the engine sound follows the throttle,
 * checkpoint triggers go to BoatManager, and hits on two layers count toward ending the run.
 */
using UnityEngine;

public class BoatControl : MonoBehaviour {

    public Transform engineSpume;
    private float rpmPitch;
    private FloatableWater waterSurface;
    public float currentSpeed;

	public float waterLevelOffset;
	private float motor;
	private float steer;
	public AudioSource crashSound;

    //params
    public float mass = 3000;
    public float engineForce = 10000f;
    public float rudder = 40f;
    public Vector3 drag = new Vector3(6f, 4f, 0.2f);
    public float angularDrag = 0.8f;
    public float cogY = -0.5f;
    public float propellerTurningAngle = 20;
    public Vector3 size = new Vector3(3f, 3f, 10f);
    public float volume = 9000;

    public Transform centerOfMass;

    public Transform landingStripCenter;
    public GameObject landingStrip;

    private int hitCount;
    private bool dead;

    void Awake ()
    {
        // Volume starts at zero, so the looping engine sound stays silent until FixedUpdate sets
        // it.
        audio.volume = 0;

        // The first boat to wake registers itself, which lets BoatManager.Awake skip spawning a
        // prefab when a boat is already in the scene.
        if (BoatManager.instance.currentBoat == null)
        {
            BoatManager.instance.currentBoat = this;
        }

        landingStrip.SetActive(false);
    }

    void Start () {
        // Any existing Rigidbody is removed at once rather than at frame end, so a fresh one can
        // be added and configured in the same call.
        if (rigidbody)
        {
            DestroyImmediate(rigidbody);
        }
        
        gameObject.AddComponent<Rigidbody>();
        rigidbody.mass = mass;
        rigidbody.angularDrag = angularDrag;
        // Linear drag is a flat 1. The direction-dependent drag vector is applied as forces in
        // FixedUpdate instead.
        rigidbody.drag = 1f;
        // The centre of mass takes x and z from the centerOfMass child but its height from cogY,
        // which is -0.5 by default and so sits below the origin.
        rigidbody.centerOfMass = new Vector3(centerOfMass.localPosition.x, cogY, centerOfMass.localPosition.z);
        rigidbody.interpolation = RigidbodyInterpolation.Interpolate;

        audio.mute = GameManager.instance.settings.muteFX;
        audio.loop = true;
        audio.Play();

        if (GetComponentInChildren<Collider>() == null)
        {
            Debug.Log("The Boat needs a collider to float on the water!");
        }
    }

    public void SoundOff()
    {
        audio.mute = true;
    }

    public void SoundOn()
    {
        audio.mute = GameManager.instance.settings.muteFX;
    }

    void FixedUpdate()
    {
        // With no water reported since the last step, no forces are added and the Rigidbody moves
        // only under Unity's own physics.
        if (waterSurface == null) return;

		// Steering is only read when this condition holds; otherwise steer keeps the value from an
		// earlier step.
		motor = Mathf.Clamp(TouchSteering.instance.motorValue, -1, +1);
        if (motor != 0 || (currentSpeed > 3 || currentSpeed < 3))
        {
			steer = Mathf.Clamp(TouchSteering.instance.steerValue, -1, +1);
        }

        // The water height is the top of the water trigger's bounds plus waterLevelOffset.
        var surface = waterSurface.collider.bounds.max.y + waterLevelOffset;

		// A positive dif means the boat's origin is above the water. The buoyancy point is then
		// shifted against the tilt: with the bow raised (forward.y > 0), it moves sternward by
		// forward.y times half the length, so lift acts on the low end.
		var dif = transform.position.y - surface;
		// The submerged fraction, 0..1. With size.y 3, a position 0.5 below the surface gives
		// (0.5+1.5)/3 ≈ 0.67; 1.5 above gives 0.
		var submergedFraction = Mathf.Clamp01((-dif + 0.5f * size.y) / size.y);

        // Position of center of buoyancy relative to the position of our object
        Vector3 floatingPointPosition = transform.TransformPoint(-new Vector3(transform.right.y * size.x * 0.5f, 0, transform.forward.y * size.z * 0.5f));

        //add waves to floating point
        floatingPointPosition.x += (waterSurface.waveXMotion1) * Mathf.Sin(waterSurface.waveFreq1 * Time.time) + (waterSurface.waveXMotion2) * Mathf.Sin(waterSurface.waveFreq2 * Time.time) + (waterSurface.waveXMotion3) * Mathf.Sin(waterSurface.waveFreq3 * Time.time);
        // Both wave offsets use the same three frequencies, so the buoyancy point traces a
        // repeating horizontal path that rocks the hull.
        floatingPointPosition.z += (waterSurface.waveYMotion1) * Mathf.Sin(waterSurface.waveFreq1 * Time.time) + (waterSurface.waveYMotion2) * Mathf.Sin(waterSurface.waveFreq2 * Time.time) + (waterSurface.waveYMotion3) * Mathf.Sin(waterSurface.waveFreq3 * Time.time);

		//add buoyancy
		rigidbody.AddForceAtPosition(-volume * submergedFraction * Physics.gravity, floatingPointPosition);

        //apply engine force
		Vector3 propellerPosition = transform.TransformPoint(new Vector3(0, -1, -4));

    	// Thrust is rotated by steer times propellerTurningAngle. With steer 1 and 20 degrees, the
    	// vector is about 0.94 forward and 0.34 toward -right.
    	float angleRadians =  steer * propellerTurningAngle * Mathf.Deg2Rad;
		Vector3 propellerVector = (transform.forward * Mathf.Cos (angleRadians) - transform.right * Mathf.Sin(angleRadians));

		// Thrust is a quarter of engineForce times motor, so full throttle at 10000 gives 2500. It
		// acts 1 below and 4 behind the origin, so an angled thrust also yaws the boat.
		rigidbody.AddForceAtPosition(propellerVector * engineForce * motor * 0.25f, propellerPosition);

        if (engineSpume != null)
        {
            // Mathf.Sign returns 1 for zero, so at idle the spume points backward, as in forward
            // gear.
            engineSpume.rotation = Quaternion.LookRotation(-transform.forward * Mathf.Sign(motor));
            // Emission scales with throttle, from 0 at idle to 100 at full.
            engineSpume.particleSystem.emissionRate = (Mathf.Abs(motor)) * 100;
            engineSpume.particleSystem.startSpeed = (rigidbody.velocity * 0.5f * motor).magnitude;
            engineSpume.particleSystem.Play();
        }

		//apply drag
		Vector3 localVelocity = transform.InverseTransformDirection(rigidbody.velocity);
		// Each local axis is resisted separately. The default (6, 4, 0.2) resists sideways motion
		// most and forward motion least.
		Vector3 localDrag = -Vector3.Scale(localVelocity, drag);
		
		// hullDepth is how far the hull reaches below its centre given its pitch and roll, so water
		// drag acts near the submerged bottom.
		float hullDepth = Mathf.Abs(transform.forward.y) * size.z * 0.5f + Mathf.Abs(transform.up.y) * size.y * 0.5f;
		// The drag point sits below the water height by the hull depth.
		Vector3 dragPosition = new Vector3(transform.position.x, surface - hullDepth, transform.position.z);
		// Drag grows with speed squared, and with submergedFraction the multiplier rises from 1 out of
		// water to waterDragFactor fully submerged.
		rigidbody.AddForceAtPosition(transform.TransformDirection(localDrag) * rigidbody.velocity.magnitude * (1f + submergedFraction*(waterSurface.waterDragFactor - 1)), dragPosition);

		// mimic basic air drag
		rigidbody.AddForce(transform.TransformDirection(localDrag) * 500);

		// The speed is signed, so moving backward gives a negative value.
		var speed = Vector3.Dot(rigidbody.velocity, transform.forward); // car speed along its forward vector (in m/s)

		// add rudder turning speed
        currentSpeed = speed;
        // In reverse, steer is negated so the rudder torque changes sign for backward travel.
        if (currentSpeed < 0) steer = -steer;
		// Speed is clamped to 2.5..100, so the rudder still turns the boat when slow or reversing.
		// cogY -0.5 times -10 gives 5. For example, speed 10, rudder 40 and steer 1 give a torque
		// of 2000 about up.
		rigidbody.AddTorque(transform.up * Mathf.Clamp(speed, 2.5f, 100) * rudder * steer * cogY * -10);

        //sounds
        audio.volume = 0.3f + Mathf.Abs(motor) * 0.7f;
		// rpmPitch eases toward the absolute throttle at a rate of 0.4 per second, so the pitch
		// lags behind the throttle.
		rpmPitch = Mathf.Lerp(rpmPitch, Mathf.Abs(motor), Time.deltaTime * 0.4f);
        // Pitch runs from 0.3 at idle to 1.0 at full rpmPitch.
        audio.pitch = 0.3f + 0.7f * rpmPitch;

        //Water has been updated, now we wait for the Water Trigger 
        waterSurface = null;
    }

	public void Stop()
	{
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
	}

	public bool MostlyStopped()
	{
		// True only with no throttle and a forward speed of at most 2. Moving backward at any
		// speed also counts as stopped.
		return motor == 0 && Vector3.Dot(rigidbody.velocity, transform.forward) <= 2;
	}

    void OnTriggerStay(Collider coll)
    {
        // This callback runs each physics step while the boat overlaps the water, re-supplying the
        // surface that FixedUpdate clears.
        if(coll.GetComponent<FloatableWater>() != null)
        {
            waterSurface = coll.GetComponent<FloatableWater>();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "CheckPoint")
        {
            // A checkpoint is only hidden when BoatManager accepts it as the next one in order.
            if (BoatManager.instance.TryToCheckPoint(other.transform))
            {
                other.gameObject.SetActive(false);
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (dead) return;

        // Collisions are ignored entirely while a landing is prepared.
        if (AirPlaneManager.instance.landingPrepared) return;

        if (collision.gameObject.layer == 10 || //building layer
            collision.gameObject.layer == 11) //railings
        {
            //hitCount
            if (!GameManager.instance.settings.muteFX)
            {
                crashSound.Play();
            }
            // hitCount is never reset, so after the second hit every later hit also reaches the
            // threshold.
            hitCount++;

            if (hitCount >= 2)
            {
                dead = true;
                // In baby mode dead stays true and all later collisions are ignored. In other
                // modes the continue screen appears and dead is cleared, so further hits show it
                // again.
                if (GameManager.instance.selectedMode != GameManager.GameModes.baby)
                {
                    GUIController.instance.ShowContinue();
                    dead = false;
                }
            }
        }
    }
}
