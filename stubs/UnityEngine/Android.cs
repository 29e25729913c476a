// Stand-in for Unity 4's Android bridge (AndroidJavaClass, AndroidJavaObject): no Java runs here.
// java.util.Locale.getDefault() answers getLanguage and getCountry from the machine's current UI
// culture; every other call, on com.unity3d.player.UnityPlayer.currentActivity or on any Java object
// the scripts create, prints as Class.method(args) and answers nothing.
using System;
using System.Globalization;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		private const string LOCALE = "java.util.Locale";
		private const string UNITY_PLAYER = "com.unity3d.player.UnityPlayer";
		protected readonly string m_className;

		public AndroidJavaObject(string p_className, params object[] p_args)
		{
			m_className = p_className;
			Debug.Log("Android: new " + p_className + "(" + Join(p_args) + ")");
		}

		protected AndroidJavaObject(string p_className, bool p_isSilent)
		{
			m_className = p_className;
		}

		public void Call(string p_method, params object[] p_args)
		{
			Print(p_method, p_args);
		}

		public T Call<T>(string p_method, params object[] p_args)
		{
			if (m_className == LOCALE && (p_method == "getLanguage" || p_method == "getCountry"))
			{
				string[] parts = CultureInfo.CurrentUICulture.Name.Split('-');
				object answer = p_method == "getLanguage" ? parts[0] : (parts.Length > 1 ? parts[parts.Length - 1] : string.Empty);
				return (T)answer;
			}
			Print(p_method, p_args);
			return default(T);
		}

		public T CallStatic<T>(string p_method, params object[] p_args)
		{
			if (m_className == LOCALE && p_method == "getDefault") return (T)(object)new AndroidJavaObject(LOCALE, true);
			Print(p_method, p_args);
			return default(T);
		}

		public T GetStatic<T>(string p_field)
		{
			if (m_className == UNITY_PLAYER && p_field == "currentActivity") return (T)(object)new AndroidJavaObject(UNITY_PLAYER + ".currentActivity", true);
			Print(p_field, null);
			return default(T);
		}

		/// <summary>
		/// Frees nothing in this stub, while Unity's Dispose releases the reference to the Java
		/// object.
		/// </summary>
		public void Dispose()
		{
		}

		public override string ToString()
		{
			return m_className;
		}

		private void Print(string p_member, object[] p_args)
		{
			Debug.Log("Android: " + m_className + "." + p_member + (p_args == null ? string.Empty : "(" + Join(p_args) + ")"));
		}

		private static string Join(object[] p_args)
		{
			return string.Join(", ", Array.ConvertAll(p_args, arg => Convert.ToString(arg, CultureInfo.InvariantCulture)));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string p_className) : base(p_className, true)
		{
		}
	}
}
