// Stand-in for Unity's bridge to Java (AndroidJavaClass): a static call on an app class goes to AndroidSide, the
// stand-in for the app's Android side.
namespace UnityEngine {
	public class AndroidJavaClass {
		private string mClassName;

		public AndroidJavaClass(string className) {
			mClassName = className;
		}

		public void CallStatic(string methodName, params object[] args) {
			AndroidSide.Call(mClassName, methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args) {
			return (T)System.Convert.ChangeType(AndroidSide.Call(mClassName, methodName, args), typeof(T));
		}
	}
}
