/*
 * Drives a camera each LateUpdate in one of three modes, checked in order: a game-over orbit, a
 * landing view, or the normal follow. The normal follow offers a front view, a top-down view, or a
 * damped chase behind the target. BoatManager supplies target and carFront, TouchSteering toggles
 * the public mode flags and sets the manual yaw, and SwitchToLandingCamera enters the landing
 * view. In the landing view, a touch spawns the plane through AirPlaneManager with a score based
 * on how close the touch hit lands to the boat's landing strip centre.
 */
using UnityEngine;
using System.Collections.Generic;

public class CamSmoothFollow : MonoBehaviour
{
	public Transform target;
	
	public float distance = 10.0f;
	public float height = 5.0f;
	public float targetHeightRatio = 0.5f;

	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;

    public List<Renderer> obstructedObjects = new List<Renderer>();
    public List<Renderer> lastObstructedObjects = new List<Renderer>();

	public float wantedRotationAngle;
	float lastWantedRotation;
    public bool frontCarCamera;
    public bool topCarCamera;
    public bool autoRotate;

	private Vector3 cameraPosition;
	private RaycastHit[] hits;
	private RaycastHit hit;
    private Vector3 rayDirection;
    private float rayDistance;
    private float capsuleSize = 1f;
    private Renderer tmpRenderer;
    private Vector3 p1;
    private Vector3 p2;

    private int layerMask;
    private float planeOffset = 0.5f;

    public Transform carFront;
    private bool gameOver;
    private bool landingCamera;
    private float startHeight;
    private float startDistance;
    private bool zoom;

    #region volumecast stuff
    // Start is a Unity function, http://unity3d.com/support/documentation/ScriptReference/MonoBehaviour.Start.html

    private Transform shape;
    private Material mat;
    private bool planeMode;
    private RaycastHit landingHit;

    void Start()
    {
        layerMask = LayerMask.NameToLayer("otoczenie");

        // The starting values are kept so ToggleZoom can halve them and later restore them
        // exactly.
        startHeight = height;
        startDistance = distance;
    }

    public void ToggleZoom()
    {
        if (zoom)
        {
            zoom = false;
            height = startHeight;
            distance = startDistance;
        }
        else
        {
            zoom = true;
            // Zooming halves both values; for example, height 5 and distance 10 become 2.5 and 5.
            height = startHeight * 0.5f;
            distance = startDistance * 0.5f;
        }
    }

    /// <summary>
    /// Sizes a cube to enclose a capsule of the given radius, spanning p1 to p2 and swept along dir
    /// by distance. The cube is created once and its collider removed. Its x is the diameter, y is
    /// the segment length plus the diameter, and z is the sweep plus the diameter, centred halfway
    /// along the sweep.
    /// </summary>
    void RenderVolume(Vector3 p1, Vector3 p2, float radius, Vector3 dir, float distance)
    {
        if (!shape)
        {
            shape = GameObject.CreatePrimitive(PrimitiveType.Cube).transform;
            Destroy(shape.collider);
            shape.renderer.material = mat;
        }

        var scale = new Vector3();
        var diameter = 2f * radius;

        scale.x = diameter;
        scale.y = Vector3.Distance(p2, p1) + diameter;
        scale.z = distance + diameter;

        shape.localScale = scale;
        shape.position = (p1 + p2 + dir.normalized * distance) / 2;
        shape.rotation = Quaternion.LookRotation(dir, p2 - p1);
        shape.renderer.enabled = true;
    }
    #endregion

    public void SwitchToLandingCamera(Transform target)
    {
        landingCamera = true;
        planeMode = false;
        this.target = target;
    }
	
	public void GameOver ()
	{
        gameOver = true;
        // Places the camera distance units behind the target along the camera's current yaw and 2
        // units up, then aims at the target.
        transform.position = target.position - Quaternion.Euler(0, transform.eulerAngles.y, 0) * Vector3.forward * distance + Vector3.up * 2;
        transform.LookAt(target);
	}

    /// <summary>
    /// Removes the component along planeNormal, which must be unit length. For example, (1, 2, 0)
    /// projected onto up gives (1, 0, 0).
    /// </summary>
    public Vector3 ProjectOntoPlane(Vector3 vec, Vector3 planeNormal)
    {
        return vec - Vector3.Dot(vec, planeNormal) * planeNormal;
    }

    void LateUpdate()
    {
        if (gameOver)
        {
            // Each second the camera drifts 2 units up and 2 units toward world -z, then is
            // rotated about the target.
            transform.position += Vector3.up * Time.deltaTime * 2 - Vector3.forward * Time.deltaTime * 2;
            
            // The orbit circles the target.
            transform.position = target.position + Quaternion.Euler(0, Time.deltaTime * 1.5f, 0) * (transform.position - target.position);
            transform.LookAt(target);
        }
        else if (landingCamera)
        {
            if (planeMode)
            {
                // The camera sits behind, to the left of and above the target, each by planeOffset
                // and measured on the horizontal plane.
                transform.position = target.position - ProjectOntoPlane(target.forward, Vector3.up) * planeOffset - ProjectOntoPlane(target.right, Vector3.up) * planeOffset + Vector3.up * planeOffset;
                // planeOffset eases from its reset value of 0.5 toward 3 at a rate of one tenth
                // per second, so the view slowly pulls back.
                planeOffset = Mathf.Lerp(planeOffset, 3, Time.deltaTime / 10);

                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.position - transform.position + ProjectOntoPlane(target.forward, Vector3.up) * planeOffset - ProjectOntoPlane(target.right, Vector3.up) * (planeOffset - 0.5f) / 2, Vector3.up), Time.smoothDeltaTime);
            }
            else
            {
                // The camera eases toward a point 4 to the target's left, 5 up and 1 behind.
                transform.position = Vector3.Slerp(transform.position, target.position - target.right * 4 + Vector3.up * 5 - target.forward, Time.deltaTime * 2);
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.position - transform.position, target.up), Time.deltaTime * 3);

                if (AirPlaneManager.instance.landingPreparedForClick)
                {
                    foreach (Touch touch in Input.touches)
                    {
                        if (touch.phase == TouchPhase.Began)
                        {
                            // This local mask shadows the layerMask field for this raycast only.
                            int layerMask = 27664;
                            if (Physics.Raycast(Camera.main.ScreenPointToRay(touch.position), out landingHit, 1000, layerMask))
                            {
                                if (landingHit.collider.tag == "LandingIndicator")
                                {
                                    // The score is (2.5 - distance) / 2.5: 1 at the strip centre,
                                    // 0.6 at a distance of 1, 0 at 2.5, and negative beyond. A hit
                                    // on anything other than the indicator scores 0. A touch that
                                    // hits nothing is ignored.
                                    AirPlaneManager.instance.SpawnPlane((2.5f - Vector3.Distance(landingHit.collider.transform.position, BoatManager.instance.currentBoat.landingStripCenter.position)) / 2.5f);
                                    planeMode = true;
                                    planeOffset = 0.5f;
                                }
                                else
                                {
                                    AirPlaneManager.instance.SpawnPlane(0);
                                    planeMode = true;
                                    planeOffset = 0.5f;
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // Without a target the normal follow does nothing that frame.
            if (!target) return;

            if (frontCarCamera)
            {
                transform.position = carFront.position;
                transform.rotation = carFront.rotation;
            }
            else
            {

                // Calculate the current rotation angles
                float currentRotationAngle = transform.eulerAngles.y;
                
                float wantedHeight = target.position.y + height;

                // Auto and top views follow the target's yaw; otherwise the yaw comes from the
                // player through TouchSteering.
                if (autoRotate || topCarCamera)
                {
                    wantedRotationAngle = target.eulerAngles.y;
                }
                else
                {
                    wantedRotationAngle = TouchSteering.instance.cameraRotation;
                }

                float currentHeight = transform.position.y;

                // Damp the rotation around the y-axis
                currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

                // Damp the height
                currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

                // Convert the angle into a rotation
                Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

                //top camera
                if (topCarCamera)
                {
                    // The top view sits 15 units above the target and looks straight down, turning
                    // with the damped yaw.
                    transform.position = target.position + Vector3.up * 15;
                    transform.rotation = Quaternion.Euler(90, currentRotationAngle, 0);
                }
                else
                {

                    transform.position = target.position;
                    // The camera is placed distance units behind the target along the damped yaw,
                    // and then its height is replaced by the damped height.
                    transform.position -= currentRotation * Vector3.forward * distance;

                    // Set the height of the camera
                    cameraPosition.x = transform.position.x;
                    cameraPosition.y = currentHeight;
                    cameraPosition.z = transform.position.z;

                    transform.position = cameraPosition;
                }

                if (!topCarCamera)
                {
                    // Always look at the target
                    transform.LookAt(target.position + Vector3.up * height * targetHeightRatio);
                }
            }
		}
    }
}
