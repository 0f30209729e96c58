using System;
using UnityEngine;

public class EL_Singleton<T> where T : class {
	private static T mInstance;

	// the one instance of T: the scene's component (or a new one on its own object) for a MonoBehaviour, else a plain new one
	public static T GetInstance() {
		// a destroyed Unity object equals null: the next scene gets a new instance
		if (mInstance == null || mInstance.Equals(null)) {
			if (typeof(MonoBehaviour).IsAssignableFrom(typeof(T))) {
				mInstance = UnityEngine.Object.FindObjectOfType(typeof(T)) as T;
				if (mInstance == null) {
					mInstance = new GameObject(typeof(T).Name).AddComponent(typeof(T)) as T;
				}
			} else {
				mInstance = (T)Activator.CreateInstance(typeof(T));
			}
		}
		return mInstance;
	}
}
