// Stand-in for the Android device that Unity reaches through AndroidJavaClass / AndroidJavaObject.
// Every call is recorded (class, member, arguments) for a run to read. An object-typed answer is a
// new stand-in object named after the member, a static string field answers its own name, and
// other answers are default. No other app is installed unless a run puts its package in installed.
using System.Collections.Generic;

namespace UnityEngine {
	public class AndroidJavaObject {
		public static List<(string className, string member, object[] args)> calls = new List<(string, string, object[])> ();
		public static HashSet<string> installed = new HashSet<string> ();
		public string className;

		AndroidJavaObject () {
		}

		public AndroidJavaObject (string className, params object[] args) {
			this.className = className;
			calls.Add ((className, "new", args));
		}

		public void Call (string methodName, params object[] args) => Answer<object> (methodName, args);
		public T Call<T> (string methodName, params object[] args) => Answer<T> (methodName, args);
		public T CallStatic<T> (string methodName, params object[] args) => Answer<T> (methodName, args);
		public T GetStatic<T> (string fieldName) => Answer<T> (fieldName, new object[0]);

		T Answer<T> (string member, object[] args) {
			calls.Add ((className, member, args));
			if (member == "getLaunchIntentForPackage" && !installed.Contains ((string)args [0]))
				return default;
			if (typeof (T) == typeof (AndroidJavaObject))
				return (T)(object)new AndroidJavaObject { className = member };
			if (typeof (T) == typeof (string))
				return (T)(object)member;
			return default;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base (className) {
		}
	}
}
