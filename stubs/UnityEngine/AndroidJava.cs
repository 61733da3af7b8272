// Stand-in for UnityEngine's AndroidJavaObject and AndroidJavaClass (not the real engine): no Java VM; calls are recorded and a started activity is written as one line.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class AndroidJavaObject {
		// Every constructor and call made through the stand-in, as "class.method(args)"; cleared by Engine.Reset.
		internal static readonly List<string> Calls = new List<string>();

		static AndroidJavaObject() { Engine.OnReset += Calls.Clear; }

		readonly string className;
		readonly List<KeyValuePair<string, object[]>> made = new List<KeyValuePair<string, object[]>>();

		public AndroidJavaObject(string className, params object[] args) {
			this.className = className;
			Calls.Add("new " + className + "(" + string.Join(", ", args) + ")");
		}

		public void Call(string methodName, params object[] args) { Record(methodName, args); }

		// A call that returns an object gives back the receiver, as the chained Intent builder methods do.
		public ReturnType Call<ReturnType>(string methodName, params object[] args) {
			Record(methodName, args);
			return this is ReturnType r ? r : default(ReturnType);
		}

		// Intent's ACTION_*/EXTRA_* constants have their Android values; other string fields give their name; object fields a new object.
		public FieldType GetStatic<FieldType>(string fieldName) {
			Calls.Add(className + "." + fieldName);
			object v = fieldName;
			if (typeof(FieldType) == typeof(AndroidJavaObject)) v = new AndroidJavaObject(className + "." + fieldName);
			else if (className == "android.content.Intent" && fieldName.StartsWith("ACTION_")) v = "android.intent.action." + fieldName.Substring(7);
			else if (className == "android.content.Intent" && fieldName.StartsWith("EXTRA_")) v = "android.intent.extra." + fieldName.Substring(6);
			return v is FieldType f ? f : default(FieldType);
		}

		void Record(string methodName, object[] args) {
			made.Add(new KeyValuePair<string, object[]>(methodName, args));
			Calls.Add(className + "." + methodName + "(" + string.Join(", ", args) + ")");
			AndroidJavaObject intent = methodName == "startActivity" && args.Length > 0 ? args[0] as AndroidJavaObject : null;
			if (intent == null) return;
			string action = null, type = null;
			List<string> extras = new List<string>();
			foreach (KeyValuePair<string, object[]> c in intent.made) {
				if (c.Key == "setAction") action = c.Value[0] as string;
				else if (c.Key == "setType") type = c.Value[0] as string;
				else if (c.Key == "putExtra") extras.Add(c.Value[0] + "=" + c.Value[1]);
			}
			string line = "Android: startActivity action=" + action + " type=" + type + " extras={" + string.Join(", ", extras) + "}";
			Console.WriteLine(line.Replace("\r", "").Replace("\n", "\\n"));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }
	}
}
