using UnityEngine;

/// <summary>
/// Sits in the "loading" scene and loads the scene chosen before it.
/// </summary>
public class Loader : MonoBehaviour {

	public static int levelToLoad;

	void Start()
	{
		Application.LoadLevel(levelToLoad);
	}
}
