using UnityEngine;

/// <summary>
/// Turns touches, the turn buttons or tilt into the boat's steer and motor values, and handles the
/// camera buttons. The screen half on the rightHanded side steers; the other half is the gas pedal.
/// </summary>
public class TouchSteering : SingletonBehaviour<TouchSteering> {

	public float steerValue;
	public float gasValue;
	public float motorValue;
	public float cameraRotation;
	public bool turnLeft;
	public bool turnRight;

	bool turnCameraLeft;
	bool turnCameraRight;
	CamSmoothFollow boatCamera;

	void Start()
	{
		cameraRotation = BoatManager.instance.currentBoat.transform.eulerAngles.y;
		boatCamera = Camera.main.GetComponent<CamSmoothFollow>();
	}

	void Update()
	{
		GameManager.Settings settings = GameManager.instance.settings;
		float half = Screen.width / 2f;
		float wheelCenter = settings.rightHanded ? half * 1.5f : half * 0.5f;
		float wheel = 0;

		// The pedal's height gives the gas: top +1, middle 0, bottom -1.
		gasValue = 0;
		foreach(Touch touch in Input.touches)
		{
			if((touch.position.x >= half) == settings.rightHanded)
				wheel = Mathf.Clamp((touch.position.x - wheelCenter) / (half / 2), -1, 1);
			else
				gasValue = Mathf.Clamp(touch.position.y / Screen.height * 2 - 1, -1, 1);
		}
		motorValue = Mathf.MoveTowards(motorValue, gasValue, Time.deltaTime * 2);

		if(settings.tiltSteering)
			steerValue = Mathf.Clamp(Input.acceleration.x, -1, 1);
		else if(settings.buttonSteering)
			steerValue = (turnRight ? 1 : 0) - (turnLeft ? 1 : 0);
		else
			steerValue = wheel;

		cameraRotation += ((turnCameraRight ? 1 : 0) - (turnCameraLeft ? 1 : 0)) * 90 * Time.deltaTime;
	}

	public void TurnCameraLeft(bool pressed)
	{
		turnCameraLeft = pressed;
	}

	public void TurnCameraRight(bool pressed)
	{
		turnCameraRight = pressed;
	}

	public void TopCamera()
	{
		boatCamera.topCarCamera = !boatCamera.topCarCamera;
	}

	public void CarFrontCamera()
	{
		boatCamera.frontCarCamera = !boatCamera.frontCarCamera;
	}

	public void TurnCameraAuto()
	{
		boatCamera.autoRotate = !boatCamera.autoRotate;
	}

	public void ToggleCameraZoom()
	{
		boatCamera.ToggleZoom();
	}

	public void ChangeToRightHanded()
	{
		UpdateHud();
	}

	public void ChangeToLeftHanded()
	{
		UpdateHud();
	}

	void UpdateHud()
	{
		foreach(HudElementController element in FindObjectsOfType(typeof(HudElementController)))
		{
			element.UpdateElement();
		}
	}
}
