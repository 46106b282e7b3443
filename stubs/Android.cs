// Stand-in for Unity's Android bridge (UnityEngine.AndroidJavaClass and AndroidJavaObject): no
// device is rebuilt; each Java call is logged with its arguments.
using System.Linq;

namespace UnityEngine {

	public class AndroidJavaObject {
		protected string className;

		public AndroidJavaObject(string className) { this.className = className; }
		public void Call(string methodName, params object[] args) {
			Debug.Log("Java " + className + "." + methodName + "(" + string.Join(", ", args.Select(a => "\"" + a + "\"")) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }
		public T CallStatic<T>(string methodName, params object[] args) where T : AndroidJavaObject {
			Call(methodName, args);
			return (T)new AndroidJavaObject(className);
		}
	}
}
