using UnityEngine;

/// <summary>
/// Base of the scene singletons: instance is the assigned one, or else the first T found in the scene.
/// </summary>
public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour {

	public static T _instance;

	public static T instance
	{
		get
		{
			if(_instance == null)
				_instance = FindObjectOfType(typeof(T)) as T;
			return _instance;
		}
	}
}
