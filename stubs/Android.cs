// Stand-in for the Java side of the Android app, reached through AndroidJavaClass. It records each
// call. UnityMessage_ShowAD answers true (an ad was shown and closed); a purchase never calls back,
// so nothing is ever paid for.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaClass
	{
		/// <summary>Every call made, as "Class.Method(arg, ...)".</summary>
		public static readonly List<string> Calls = new List<string>();

		readonly string className;

		public AndroidJavaClass(string className) { this.className = className; }

		public void CallStatic(string methodName, params object[] args) { Record(methodName, args); }

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			Record(methodName, args);
			if (methodName == "UnityMessage_ShowAD" && typeof(ReturnType) == typeof(bool)) return (ReturnType)(object)true;
			return default(ReturnType);
		}

		void Record(string methodName, object[] args)
		{
			Calls.Add(className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}
}
