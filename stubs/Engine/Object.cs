// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, MonoBehaviour, Transform)
// and its player loop. Unity is not rebuilt: this keeps the scene's objects, calls Awake, Start and Update as the
// engine does, and copies objects for Instantiate. PlayerLoop is the host's handle on the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool mDestroyed;
		private string mName;

		public virtual string name { get { return mName; } set { mName = value; } }

		public static Object Instantiate(Object original) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> copies = new Dictionary<object, object>();
			GameObject copy = source.copy(null, copies);
			foreach (object made in copies.Values) {
				if (made is Component) {
					remap(made, copies);
				}
			}
			PlayerLoop.awake(copy);
			return original is GameObject ? copy : (Object)copies[original];
		}

		private static void remap(object target, Dictionary<object, object> copies) {
			for (Type type = target.GetType(); type != typeof(Component); type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = field.GetValue(target);
					object mapped;
					if (value is Array && typeof(Object).IsAssignableFrom(value.GetType().GetElementType())) {
						Array array = (Array)((Array)value).Clone();
						for (int i = 0; i < array.Length; i++) {
							if (array.GetValue(i) != null && copies.TryGetValue(array.GetValue(i), out mapped)) {
								array.SetValue(mapped, i);
							}
						}
						field.SetValue(target, array);
					} else if (value != null && copies.TryGetValue(value, out mapped)) {
						field.SetValue(target, mapped);
					}
				}
			}
		}

		public static void Destroy(Object obj) {
			if (obj == null) {
				return;
			}
			GameObject gameObject = obj as GameObject;
			if (gameObject != null) {
				// Destroying a GameObject here takes effect at once: it is marked destroyed,
				// compares equal to null and leaves the roots or its parent straight away. Unity
				// instead destroys it after the current Update loop, so it still shows up until
				// then.
				gameObject.destroy();
				gameObject.transform.setParent(null);
			} else {
				((Component)obj).gameObject.components.Remove((Component)obj);
				obj.mDestroyed = true;
			}
		}

		public static Object FindObjectOfType(Type type) {
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject root in new List<GameObject>(PlayerLoop.roots)) {
				root.collect(type, found);
			}
			return found.ToArray();
		}

		public override bool Equals(object other) {
			return other == null ? mDestroyed : ReferenceEquals(this, other);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public static bool operator ==(Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a.mDestroyed;
			bool bNull = ReferenceEquals(b, null) || b.mDestroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		private bool mActive = true;
		private Transform mTransform;
		public int layer;

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) {
			this.name = name;
			mTransform = new Transform();
			attach(mTransform);
			PlayerLoop.roots.Add(this);
		}

		public Transform transform { get { return mTransform; } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public bool active {
			get { return mActive; }
			set {
				mActive = value;
				PlayerLoop.awake(this);
			}
		}

		public bool activeInHierarchy {
			get { return mActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActiveRecursively(bool state) {
			setActive(state);
			PlayerLoop.awake(this);
		}

		private void setActive(bool state) {
			mActive = state;
			foreach (Transform child in transform) {
				child.gameObject.setActive(state);
			}
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType) {
			Component component = (Component)Activator.CreateInstance(componentType);
			attach(component);
			PlayerLoop.awake(this);
			return component;
		}

		private void attach(Component component) {
			component.mGameObject = this;
			components.Add(component);
		}

		public T GetComponent<T>() {
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type) {
			return components.Find(type.IsInstanceOfType);
		}

		internal GameObject copy(Transform parent, Dictionary<object, object> copies) {
			// The copy keeps the source's name. Unity's Instantiate instead appends "(Clone)" to
			// the name of the instantiated root, so a lookup by name finds a clone here but would
			// miss it in Unity.
			GameObject copy = new GameObject(name);
			copy.mActive = mActive;
			copy.layer = layer;
			copies[this] = copy;
			copies[transform] = copy.transform;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.localEulerAngles = transform.localEulerAngles;
			copy.transform.setParent(parent);
			foreach (Component component in components) {
				if (component != transform) {
					Component made = component.clone();
					made.mGameObject = copy;
					copy.components.Add(made);
					copies[component] = made;
				}
			}
			foreach (Transform child in transform) {
				child.gameObject.copy(copy.transform, copies);
			}
			return copy;
		}

		internal void destroy() {
			foreach (Transform child in transform) {
				child.gameObject.destroy();
			}
			foreach (Component component in components) {
				component.mDestroyed = true;
			}
			mDestroyed = true;
		}

		internal void collect(Type type, List<Object> found) {
			if (!activeInHierarchy) {
				return;
			}
			if (type == typeof(GameObject)) {
				found.Add(this);
			}
			found.AddRange(components.FindAll(type.IsInstanceOfType));
			foreach (Transform child in transform) {
				child.gameObject.collect(type, found);
			}
		}
	}

	public class Component : Object {
		internal GameObject mGameObject;
		internal bool mAwoken;
		internal bool mStarted;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }

		public T GetComponent<T>() {
			return mGameObject.GetComponent<T>();
		}

		public void SendMessageUpwards(string methodName, object value) {
			for (Transform current = transform; current != null; current = current.parent) {
				foreach (Component component in new List<Component>(current.gameObject.components)) {
					PlayerLoop.call(component, methodName, value);
				}
			}
		}

		// A copy holds the serialized (public) fields, as Unity's Instantiate gives; the rest start anew.
		internal Component clone() {
			Component made = (Component)Activator.CreateInstance(GetType());
			for (Type type = GetType(); type != typeof(Component); type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
					field.SetValue(made, field.GetValue(this));
				}
			}
			return made;
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
		// The stand-in calls the method at once: every caller here asks for no delay.
		public void Invoke(string methodName, float time) {
			PlayerLoop.call(this, methodName);
		}
	}

	public class Transform : Component, IEnumerable {
		private Transform mParent;
		private List<Transform> mChildren = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Vector3 position {
			// The world position here is only the sum of the local positions up the parent chain.
			// Unlike Unity, it ignores the parents' rotation and scale, so a child of a turned or
			// scaled parent reports a different position than in Unity.
			get { return mParent == null ? localPosition : mParent.position + localPosition; }
			set { localPosition = mParent == null ? value : value - mParent.position; }
		}

		public Transform parent {
			get { return mParent; }
			set {
				Vector3 world = position;
				setParent(value);
				position = world;
				PlayerLoop.awake(gameObject);
			}
		}

		internal void setParent(Transform value) {
			if (mParent != null) {
				mParent.mChildren.Remove(this);
			} else {
				PlayerLoop.roots.Remove(gameObject);
			}
			mParent = value;
			if (value != null) {
				value.mChildren.Add(this);
			} else if (!gameObject.mDestroyed) {
				PlayerLoop.roots.Add(gameObject);
			}
		}

		public int childCount { get { return mChildren.Count; } }

		public Transform Find(string name) {
			Transform current = this;
			foreach (string part in name.Split('/')) {
				current = current.mChildren.Find(child => child.name == part);
				if (current == null) {
					return null;
				}
			}
			return current;
		}

		public IEnumerator GetEnumerator() {
			return new List<Transform>(mChildren).GetEnumerator();
		}
	}

	// The host's handle on the engine: it runs the frames and unloads the scene.
	public static class PlayerLoop {
		internal static List<GameObject> roots = new List<GameObject>();
		private const BindingFlags ANY = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public static void RunFrame() {
			// Each frame advances Time.time by exactly 1/60 of a second, whatever real time
			// passes; Unity advances it by the measured frame time. After the host's 30 settle
			// frames, Time.time has moved on by half a second.
			Time.time += 1f / 60f;
			List<Component> behaviours = new List<Component>();
			foreach (Object found in Object.FindObjectsOfType(typeof(MonoBehaviour))) {
				behaviours.Add((Component)found);
			}
			foreach (Component behaviour in behaviours) {
				if (behaviour.mDestroyed || !behaviour.gameObject.activeInHierarchy) {
					continue;
				}
				if (!behaviour.mStarted) {
					behaviour.mStarted = true;
					call(behaviour, "Start");
				}
				call(behaviour, "Update");
			}
		}

		public static void UnloadScene() {
			foreach (GameObject root in new List<GameObject>(roots)) {
				Object.Destroy(root);
			}
		}

		internal static void awake(GameObject gameObject) {
			foreach (Component component in new List<Component>(gameObject.components)) {
				if (!component.mAwoken && !component.mDestroyed && gameObject.activeInHierarchy) {
					component.mAwoken = true;
					call(component, "Awake");
				}
			}
			foreach (Transform child in gameObject.transform) {
				awake(child.gameObject);
			}
		}

		// Calls the named method of any visibility, as Unity's messages do; false when the object has none.
		internal static bool call(object target, string methodName, params object[] args) {
			for (Type type = target.GetType(); type != null && type != typeof(Component); type = type.BaseType) {
				foreach (MethodInfo method in type.GetMethods(ANY)) {
					ParameterInfo[] parameters = method.GetParameters();
					if (method.Name == methodName && parameters.Length <= args.Length
						&& (parameters.Length == 0 || args[0] == null || parameters[0].ParameterType.IsInstanceOfType(args[0]))) {
						try {
							method.Invoke(target, parameters.Length == 0 ? null : args);
						} catch (TargetInvocationException e) {
							System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
						}
						return true;
					}
				}
			}
			return false;
		}
	}
}
