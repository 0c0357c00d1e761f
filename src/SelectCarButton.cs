/*
 * Shows a car's star total and, on press, selects that car and opens the choose screen.
 */
using UnityEngine;
using System.Linq;

public class SelectCarButton : MonoBehaviour {

    public int carIndex;
    public UILabel stars;

    void OnEnable()
    {
        if (Application.isPlaying && GameManager.instance.everythingSet)
        {
            // Stars for this car's levels are summed and shown out of a fixed 30. This only runs
            // in play mode, once GameManager reports everything is set.
            stars.text = GameManager.instance.levelStars[carIndex].Sum() + "/30";
        }
    }

	void OnPress (bool pressed) {
        if (pressed)
        {
            GameManager.instance.selectedCar = carIndex;
            GUIController.instance.EnterChooseMode();
        }
	}
}
