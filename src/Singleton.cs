using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour 
{
	private static T _instance;
	private static object _lock = new object();
	public static bool applicationIsQuitting = false;

	/// <summary>
	/// Access singleton Class<T> for easy retrieval in code.
	/// </summary>
	public static T Instance 
	{
		get {
			// Static fields exist once per T. Destroying the instance in use sets this flag, and
			// Instance returns null until an Awake clears it.
			if (applicationIsQuitting) {
				return null;
			}

			lock(_lock)
			{
				if (_instance == null) {
					// Search for existing instance.
					_instance = (T) FindObjectOfType(typeof(T));
					
					// With duplicates, the first one found is returned and none is created.
					if (FindObjectsOfType(typeof(T)).Length > 1) {
						return _instance;	
					}
					// Create new instance if one doesnt already exist.
					if (_instance==null) {
						// Create new instance of Singleton.
						var singleton = new GameObject();
						_instance = singleton.AddComponent<T>();
						singleton.name = "(singleton) "+typeof(T).ToString();
						
						// A created instance survives scene loads.
						DontDestroyOnLoad(singleton);
					}	
				}
				
				return _instance;
			}
		}
	}
	
	public void OnDestroy() {
		if (_instance == this)
			applicationIsQuitting = true;
	}


	public void Awake(){
		applicationIsQuitting = false;
	}


}
