using UnityEngine;

public class EL_Singleton<T> where T : MonoBehaviour {
	private static T mInstance;

	// the one instance of T: the scene's component, or a new one on its own object; a destroyed one equals null, so a new scene gets its own
	public static T GetInstance() {
		if (mInstance == null) {
			mInstance = Object.FindObjectOfType(typeof(T)) as T;
			if (mInstance == null) {
				mInstance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
		}
		return mInstance;
	}
}
