/*
 * Wraps calls to the current Android activity for showing, hiding and moving ads, and passes the
 * Crittercism and Flurry keys from AdController when built. In the editor the constructor skips
 * all Java work.
 */
using UnityEngine;

public class AdLayoutManager {

	public const int TOP = 48;
	public const int BOTTOM = 80;
	public const int CENTER_VERTICAL = 16;
	public const int CENTER_HORIZONTAL = 1;
	/// <summary>
	/// CENTER is CENTER_VERTICAL | CENTER_HORIZONTAL (16 | 1 = 17); these values are passed through
	/// to changeAdsPos.
	/// </summary>
	public const int CENTER = 17;
	
	private bool m_isAdsInit;
	private AndroidJavaClass m_javaCls;
	private AndroidJavaObject m_javaObj;
	
	public AdLayoutManager(){
		if(Application.isEditor) return;
		
		if(!m_isAdsInit){
			m_javaCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			m_javaObj = m_javaCls.GetStatic<AndroidJavaObject>("currentActivity");
			m_isAdsInit = true;
		}
		m_javaObj.Call("initStuff",AdController.s_crittercismKey,AdController.s_flurryKey);
	}
	
	/// <summary>
	/// Fetches the activity on first use if it is not yet held and reports whether a Java object is
	/// held; each public call is skipped when it isn't.
	/// </summary>
	private bool Communicator(){
		if(!m_isAdsInit){
			m_javaCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			m_javaObj = m_javaCls.GetStatic<AndroidJavaObject>("currentActivity");
			m_isAdsInit = true;
		}
		
		return m_javaObj != null;
	}
	
	public void DisplayAds(){
		if(Communicator()){
			m_javaObj.Call("displayAds");
		}
	}
	
	public void UndisplayAds(){
		if(Communicator()){
			m_javaObj.Call("undisplayAds");
		}
	}
	
	public void ChangeAdsPos(int p_pos){
		if(Communicator()){
			m_javaObj.Call("changeAdsPos",p_pos);
		}
	}
}
