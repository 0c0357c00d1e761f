using UnityEngine;

/// <summary>
/// Trigger around the parking spot: once parking is open, shows how well the boat is placed and
/// starts the landing when it stops close enough to the centre.
/// </summary>
public class ParkingArea : MonoBehaviour {

    public Transform parkingAreaCenter;
    public float tolerance = 8;

    void OnTriggerStay(Collider other)
    {
        BoatControl boat = BoatManager.instance.currentBoat;
        if (other.transform.root != boat.transform || !BoatManager.instance.canPark)
            return;

        Vector3 offset = boat.transform.position - parkingAreaCenter.position;
        offset.y = 0;
        float level = Mathf.Clamp01(1 - offset.magnitude / tolerance);
        GUIController.instance.UpdateProgressBar(level, boat.currentSpeed, TouchSteering.instance.motorValue != 0);

        if (boat.MostlyStopped() && level >= 0.8f)
        {
            GUIController.instance.DisableProgressBar();
            AirPlaneManager.instance.canLand = true;
            GUIController.instance.SwitchToLandingMode();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.transform.root == BoatManager.instance.currentBoat.transform)
            GUIController.instance.DisableProgressBar();
    }
}
