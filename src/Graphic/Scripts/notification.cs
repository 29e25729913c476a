/*
 * Passes calls from Unity to an Android push-notification Java class, handing it the current
 * Android activity. GetInstance must be called first, because it creates the single instance and
 * caches the UnityPlayer class and its current activity, which both request methods give to the
 * Java constructor.
 */
using UnityEngine;

public sealed class notification {

	static notification m_instance = null;
	static AndroidJavaClass m_javaCls;
	static AndroidJavaObject m_javaMainObj;

	notification()
	{
	}

	public static notification GetInstance()
	{
		if(m_instance == null )
		{
			m_instance = new notification();
			m_javaCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			m_javaMainObj = m_javaCls.GetStatic<AndroidJavaObject>("currentActivity");
		}
		return m_instance;
	}
	
	
	public void setDebugLevel(int p_level)
	{
		// A new Java object is built for each call and released when the using block ends.
		using(AndroidJavaObject javaNotificationObj = 
			new AndroidJavaObject("com.teldetra.tools.notifications.PushNotification",  new object[] {m_javaMainObj}))
			javaNotificationObj.Call("setDebugLevel", new object[] {p_level});
	}
	
	public void requestPush(string p_gameId)
	{
		Debug.Log("requestPush Called");

		string firstMsg = string.Empty;
		
		// Returns before any Java call when running in the editor, after the log line above has
		// already printed.
		if(Application.isEditor) return;
		
		//Define deviceLanguage
		string deviceLanguage = null;
		
		//Check the Device Language
		using(AndroidJavaClass javaLocale = new AndroidJavaClass("java.util.Locale"))
			using(AndroidJavaObject javaLocaleObject = javaLocale.CallStatic<AndroidJavaObject>("getDefault")) 
			{
				deviceLanguage = javaLocaleObject.Call<string>("getLanguage");
				
				// Only for Chinese is the country appended, giving values such as zh_CN or zh_TW.
				if(deviceLanguage.CompareTo("zh") == 0)
				{
					deviceLanguage = deviceLanguage + "_" + javaLocaleObject.Call<string>("getCountry");
				}
			}

		using(AndroidJavaObject javaNotificationObj = 
			new AndroidJavaObject("com.teldetra.tools.notifications.PushNotification",  new object[] {m_javaMainObj}))
			javaNotificationObj.Call("requestPush", new object[]{SystemInfo.deviceUniqueIdentifier, p_gameId, firstMsg});
	}//Perform main request for push notification


}
