// Stand-in for Prime31's EtceteraAndroid plug-in (a paid Unity asset, not on any registry): the toast and
// the email composer print what the device would show.
using UnityEngine;

public class EtceteraAndroid
{
	public static void showToast(string p_text, bool p_useShortDuration)
	{
		Debug.Log("Toast: " + p_text);
	}

	public static void showEmailComposer(string p_toAddress, string p_subject, string p_text, bool p_isHTML)
	{
		Debug.Log("Email composer: to " + p_toAddress + ", subject \"" + p_subject + "\"");
	}
}

// the plug-in's receiver of Java callbacks; none come here
public class EtceteraAndroidManager : MonoBehaviour
{
}
