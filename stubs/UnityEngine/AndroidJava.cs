// Stand-in for Unity's Android JNI bridge (AndroidJavaObject, AndroidJavaClass): there is no Java VM,
// so every call is recorded in AndroidJavaObject.Calls; an object call answers a new recording object
// and a value call answers default.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		/// <summary>One call the game made through the bridge.</summary>
		public sealed class Record
		{
			/// <summary>"new AndroidJavaObject", "new AndroidJavaClass", "Call", "CallStatic" or "GetStatic".</summary>
			public readonly string Kind;
			/// <summary>The Java class of the object called (for a constructor, the class made).</summary>
			public readonly string ClassName;
			/// <summary>The Java method or field name; "&lt;init&gt;" for new AndroidJavaObject, "" for new AndroidJavaClass.</summary>
			public readonly string Method;
			/// <summary>The arguments as passed (never null).</summary>
			public readonly object[] Args;
			/// <summary>The object called (for a constructor, the new object).</summary>
			public readonly AndroidJavaObject Target;
			/// <summary>The object answered: the new object for a constructor or an object call, otherwise null.</summary>
			public readonly AndroidJavaObject Result;
			/// <summary>The type asked for: T of Call&lt;T&gt; and the like, typeof(void) for Call and constructors.</summary>
			public readonly Type ReturnType;

			internal Record(string kind, string className, string method, object[] args, AndroidJavaObject target,
				AndroidJavaObject result, Type returnType)
			{
				Kind = kind;
				ClassName = className;
				Method = method;
				Args = args;
				Target = target;
				Result = result;
				ReturnType = returnType;
			}

			public override string ToString()
			{
				string[] parts = new string[Args.Length];
				for (int i = 0; i < Args.Length; i++)
				{
					parts[i] = Args[i] == null ? "null" : Args[i].ToString();
				}
				return Kind + " " + ClassName + (Method.Length > 0 ? "." + Method : "") + "(" + string.Join(", ", parts) + ")";
			}
		}

		/// <summary>Test hook: every call made through the bridge, in order. A test may Clear it.</summary>
		public static readonly List<Record> Calls = new List<Record>();

		private readonly string m_className;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_className = className;
			Calls.Add(new Record("new AndroidJavaObject", className, "<init>", Copy(args), this, this, typeof(void)));
		}

		// Used by AndroidJavaClass and for objects answered by a call; records nothing itself.
		internal AndroidJavaObject(string className, bool unrecorded)
		{
			m_className = className;
		}

		public void Call(string methodName, params object[] args)
		{
			Calls.Add(new Record("Call", m_className, methodName, Copy(args), this, null, typeof(void)));
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return Answer<T>("Call", methodName, Copy(args), "()");
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return Answer<T>("CallStatic", methodName, Copy(args), "()");
		}

		public T GetStatic<T>(string fieldName)
		{
			return Answer<T>("GetStatic", fieldName, new object[0], "");
		}

		// An object call answers a new recording object named after the call that made it;
		// a value call answers default.
		private T Answer<T>(string kind, string member, object[] args, string suffix)
		{
			AndroidJavaObject result = null;
			if (typeof(T) == typeof(AndroidJavaObject))
			{
				result = new AndroidJavaObject(m_className + "." + member + suffix, true);
			}
			Calls.Add(new Record(kind, m_className, member, args, this, result, typeof(T)));
			return result == null ? default(T) : (T)(object)result;
		}

		private static object[] Copy(object[] args)
		{
			return args == null ? new object[0] : (object[])args.Clone();
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true)
		{
			Calls.Add(new Record("new AndroidJavaClass", className, "", new object[0], this, this, typeof(void)));
		}
	}
}
