/*
 * Runs the sequence of landing an aircraft on the current boat. PrepareLandingStrip, allowed once
 * and only while canLand is set, zeroes and disables touch steering, stops the boat, shows its
 * landing strip and moves the camera there, then sets landingPreparedForClick 0.8 s later.
 * SpawnPlane, also allowed once, hides the strip and builds a curved path from three points
 * relative to the strip centre. It then spawns the plane, which lands only when accuracy is
 * positive.
 */
using System.Collections;
using UnityEngine;

public class AirPlaneManager : SingletonBehaviour<AirPlaneManager> {

    public GameObject airPlanePrefab;
    public GameObject explosionPrefab;
    public bool canLand = false;
    private bool spawned = false;

    public IEnumerable path;

    CamSmoothFollow boatCamera;

    /// <summary>
    /// Looked up on every access, so it follows whichever boat BoatManager currently holds.
    /// </summary>
    private BoatControl boat {
        get {
            return BoatManager.instance.currentBoat;
        }
    }

    public bool landingPrepared = false;
    public bool landingPreparedForClick = false;
    void Awake() {
        boatCamera = Camera.main.GetComponent<CamSmoothFollow>();
    }

    void LandingPrepared() {
        landingPreparedForClick = true;
    }

    public void PrepareLandingStrip() {
        if(landingPrepared || !canLand)
            return;
        landingPrepared = true;

        // Called by name as a string, so renaming LandingPrepared stops this delayed call from
        // finding it.
        Invoke("LandingPrepared", 0.8f);
        GameObject.FindGameObjectWithTag("ParkingArea").SetActive(false);

        //Disable touch steering
        TouchSteering.instance.enabled = false;
        TouchSteering.instance.steerValue = 0;
        TouchSteering.instance.gasValue = 0;
        TouchSteering.instance.motorValue = 0;
        boat.Stop();

        //Enable landing strip
        boat.landingStrip.SetActive(true);
        boatCamera.SwitchToLandingCamera(boat.landingStripCenter);
    }

    public int totalNodes = 13;
    int nodes = 5;
    public void SpawnPlane(float accuracy) {
        if(spawned)
            return;

        GUIController.instance.landingInfo.SetActive(false);

        boat.transform.FindChild("LandingStrip").gameObject.SetActive(false);
        spawned = true;

        var start = boat.landingStripCenter;
        // The approach starts 80 units behind the strip, 7 up and 40 to the left. It passes a
        // midpoint 40 behind, 4 up and 4 left.
        var startPosition = start.position - start.forward * 80 + Vector3.up * 7 - start.right * 40;
        var middlePosition = start.position - start.forward * 40 + Vector3.up * 4 - start.right * 4;
        // A negative accuracy ends 0.2 below the centre, and any other value ends 0.4 below. An
        // accuracy of exactly 0 also leaves shouldLand false.
        var endPosition = start.position - Vector3.up * (accuracy < 0F ? 0.2F : 0.4F);

        path = Interpolate.NewCatmullRom(new [] {
            startPosition,
            middlePosition,
            endPosition
        }, nodes, false);
        // With nodes at 5 this gives 13, the field's starting value.
        totalNodes = nodes * 2 + 3;
        var aircraft = Instantiate(airPlanePrefab, startPosition, Quaternion.LookRotation(middlePosition - startPosition)) as GameObject;
        aircraft.GetComponent<AirPlaneBehaviour>().shouldLand = accuracy > 0F;
    }

    void OnDrawGizmos() {
        if(Application.isPlaying && path != null) {
            Gizmos.color = Color.red;
            foreach(Vector3 point in path) {
                Gizmos.DrawWireSphere(point, 0.5F);
            }
        }
    }

    public void Update() {
        if(Input.GetKeyDown("space")) {
            GUIController.instance.SwitchToLandingMode();
        }
    }

}
