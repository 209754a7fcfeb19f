using UnityEngine;

/// <summary>
/// One shared T for the whole game: the first live one found, else a new object carrying T. It is
/// kept across scene loads.
/// </summary>
public class GenericSingletonClass<T> : MonoBehaviour where T : Component
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<T>();
				if (instance == null)
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}
}
