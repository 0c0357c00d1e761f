using UnityEngine;

/// <summary>
/// A HUD element laid out for right-handed play and mirrored across x for left-handed play.
/// </summary>
public class HudElementController : MonoBehaviour {

	Vector3 rightHandedPosition;

	void Awake()
	{
		rightHandedPosition = transform.localPosition;
	}

	public void UpdateElement()
	{
		Vector3 position = rightHandedPosition;
		if(!GameManager.instance.settings.rightHanded)
			position.x = -position.x;
		transform.localPosition = position;
	}
}
