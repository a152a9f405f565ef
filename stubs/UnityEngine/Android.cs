// Stand-in for the Unity engine (UnityEngine): the Java bridge of the Android player. There is no Android
// device or Java VM here: constructing a Java class or object throws, so nothing can be called on one.
// The game reaches these only on its Android branches (Application.platform is not Android here), except
// the advertising-id lookup, which catches the exception and uses "n/a".
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected AndroidJavaObject(string className)
		{
			throw new PlatformNotSupportedException("No Android device: Java class " + className + " is not available");
		}

		public void Call(string methodName, params object[] args) { throw NoDevice(methodName); }

		public T Call<T>(string methodName, params object[] args) { throw NoDevice(methodName); }

		public T CallStatic<T>(string methodName, params object[] args) { throw NoDevice(methodName); }

		public T Get<T>(string fieldName) { throw NoDevice(fieldName); }

		public T GetStatic<T>(string fieldName) { throw NoDevice(fieldName); }

		public void Dispose() { }

		static Exception NoDevice(string member) { return new PlatformNotSupportedException("No Android device: " + member); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
