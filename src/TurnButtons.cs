/*
 * Mirrors the button's held state into TouchSteering's turn flags, so that turning lasts only
 * while the button is pressed.
 */
using UnityEngine;

public class TurnButtons : MonoBehaviour {

	public enum TurnDirections
	{
		left,
		right,
	}

	public TurnDirections turnDirection;

	void OnPress(bool pressed)
	{
		switch(turnDirection)
		{
		case TurnDirections.left:
			TouchSteering.instance.turnLeft = pressed;
			break;
		case TurnDirections.right:
			TouchSteering.instance.turnRight = pressed;
			break;
		}
	}
}
