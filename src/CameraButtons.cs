/*
 * Turns a UI press into a TouchSteering camera action. The two turn buttons forward both press and
 * release, so turning lasts while held; the other buttons act only on press.
 */
using UnityEngine;

public class CameraButtons : MonoBehaviour {

    public enum CameraButtonTypes { turnLeft, turnRight, center, front, auto, zoom }
    public CameraButtonTypes button;

    void OnPress(bool pressed)
    {
        switch (button)
        {
            case CameraButtonTypes.turnLeft:
                TouchSteering.instance.TurnCameraLeft(pressed);
                break;
            case CameraButtonTypes.turnRight:
                TouchSteering.instance.TurnCameraRight(pressed);
                break;
        }

        if (pressed)
        {
            switch (button)
            {
                case CameraButtonTypes.center:
                    TouchSteering.instance.TopCamera();
                    break;
                case CameraButtonTypes.front:
                    TouchSteering.instance.CarFrontCamera();
                    break;
                case CameraButtonTypes.auto:
                    TouchSteering.instance.TurnCameraAuto();
                    break;
                case CameraButtonTypes.zoom:
                    TouchSteering.instance.ToggleCameraZoom();
                    break;
            }
        }
    }
}
