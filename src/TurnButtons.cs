using UnityEngine;

public class TurnButtons : MonoBehaviour {

	public enum TurnDirections
	{
		left,
		right,
	}

	public TurnDirections turnDirection;

	/// <summary>
	/// Runs on press and on release, so the turn flag stays true only while the button is held.
	/// </summary>
	void OnPress(bool pressed)
	{
		switch(turnDirection)
		{
		case TurnDirections.left:
			SingletonBehaviour<TouchSteering>.instance.turnLeft = pressed;
			break;
		case TurnDirections.right:
			SingletonBehaviour<TouchSteering>.instance.turnRight = pressed;
			break;
		}
	}
}
