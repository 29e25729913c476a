/*
 * Builds a single ad controller at runtime that lasts across scenes. GetInstance creates an
 * AdManager object with an Etcetera Android child and puts it under a shared _Game root. Unity
 * runs Awake during AddComponent, and Awake stores the instance and loads the service keys from an
 * XML resource into the static properties. GetAdManager then builds the AdLayoutManager lazily,
 * and its constructor reads those static keys, so the keys are loaded before any layout manager
 * exists.
 */
using UnityEngine;
using System.IO;
using System.Xml;

public class AdController : MonoBehaviour {

	public static string s_flurryKey {get; private set;}
	public static string s_crittercismKey {get; private set;}
	public static string s_tapjoyAppId {get; private set;}
	public static string s_tapjoySecretKey {get; private set;}
	public static string s_googleCheckoutKey {get; private set;}
	public static string s_fbKey {get; private set;}
	
	private static AdController m_inst = null;
	private AdLayoutManager m_adMgr = null;
	
	/// <summary>
	/// m_inst is set inside Awake, which Unity runs during AddComponent on the new active object,
	/// so it is non-null by the return below.
	/// </summary>
	public static AdController GetInstance(){
		if(m_inst == null){
			//create game object
			GameObject thisGO = new GameObject("AdManager");
			thisGO.AddComponent<AdController>();
			
			//within this game object we create another game object for the java extension
			GameObject subGO = new GameObject("EtceteraAndroidManager", new System.Type[]{typeof(EtceteraAndroidManager)});
			subGO.transform.parent = thisGO.transform;
			
			//ok, re-parent this game object to game
			GameObject gameOBJ = GameObject.Find("_Game");
			if(gameOBJ == null){
				gameOBJ = new GameObject("_Game");
			}
			
			thisGO.transform.parent = gameOBJ.transform;
			// Marking the _Game root keeps it and every child, including this controller, alive
			// across scene loads.
			DontDestroyOnLoad(gameOBJ);
		}
		return m_inst;
	}
	
	void Awake () {
		m_inst = this;
		LoadKeys();
	}
	
	public AdLayoutManager GetAdManager(){
		if(m_adMgr == null){
			m_adMgr = new AdLayoutManager();
		}
		return m_adMgr;
	}

	private static void LoadKeys(){
		TextAsset keyFile = (TextAsset)Resources.Load("Common/Plugins/keys");
		StringReader reader = new StringReader(keyFile.text);
		// Consumes the first character of the text so the XML reader starts after it.
		reader.Read();
		XmlReader xmlFile = XmlReader.Create(reader);
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.Load(xmlFile);

		foreach(XmlNode node in xmlDoc.ChildNodes){
			ReadKey(node);
		}
	}

	/// <summary>
	/// Walks the node tree depth-first. Every element named key, at any depth, must carry name and
	/// value attributes. Unknown names are ignored, and a repeated name keeps the last value read.
	/// </summary>
	private static void ReadKey(XmlNode p_node){
		if(p_node.Name.Equals("key")){
			switch(p_node.Attributes["name"].Value){
				case "CrittercismKey":
					s_crittercismKey = p_node.Attributes["value"].Value;
					break;
				case "FlurryKey":
					s_flurryKey = p_node.Attributes["value"].Value;
					break;
				case "TapjoyAppId":
					s_tapjoyAppId = p_node.Attributes["value"].Value;
					break;
				case "TapjoySecretKey":
					s_tapjoySecretKey = p_node.Attributes["value"].Value;
					break;
				case "GoogleCheckoutKey":
					s_googleCheckoutKey = p_node.Attributes["value"].Value;
					break;
				case "FacebookKey":
					s_fbKey = p_node.Attributes["value"].Value;
					break;
			}
		}
		if(p_node.HasChildNodes){
			foreach(XmlNode node in p_node.ChildNodes){
				ReadKey(node);
			}
		}
	}
}
