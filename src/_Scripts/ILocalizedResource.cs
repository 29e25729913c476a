/*
 * Defines a localization interface and its one implementation, a singleton that lasts across
 * scenes. The singleton picks a language from the device locale and loads fonts, character maps
 * and indexed strings from per-language resource folders. GetString, getFont and GetLanguage call
 * init first, which sets the language once; in the editor the language is EN. Resource paths are
 * built from the enum name, for example localization/FR/strings.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections.Generic;

public interface ILocalizedResource{
	string encode (string p_str);
	Font getFont (string p_font);
	string GetString (int p_stringIdx);
	string GetLanguage();
}

public class LocalizationManager: MonoBehaviour, ILocalizedResource{

	public const string RESOURCE_PATH = "localization/";

	/// <summary>
	/// Names must equal the uppercased Java language code, or for Chinese the code plus _ and the
	/// country, because SetLanguage parses them with Enum.Parse.
	/// </summary>
	public enum Languages{
		EN,
		AR,
		ZH,
		ZH_CN,
		CS,
		DA,
		NL,
		FI,
		FR,
		DE,
		EL,
		HE,
		IW,
		HI,
		IN,
		IT,
		JA,
		KO,
		MS,
		NO,
		NB,
		NN,
		PL,
		PT,
		RU,
		ES,
		SP,
		SV,
		TL,
		TH,
		TR,
		ZH_TW,
		ZH_HANT
	}
	
	/// <summary>
	/// Indices into the per-language strings file, counted by separator position, so the entry
	/// order in that file must match these values.
	/// </summary>
	public const int	MSG_FEEDBACK						= 0;
	public const int	MSG_FEATURES_1						= 1;
	public const int	MSG_FEATURES_2						= 2;
	public const int	MSG_FEATURES_3						= 3;
	public const int	MSG_PROMO							= 4;

	public const int	TXT_INSTRUCTION						= 5;
	public const int	TXT_TUTORIAL1						= 6;
	public const int	TXT_TUTORIAL2						= 7;
	public const int	TXT_TUTORIAL3						= 8;
	public const int	TXT_ACHIEVEMENTS					= 9;

	/// <summary>
	/// Follows the order of Const.Achievement: achievement value v has title 9 + v and description
	/// 23 + v. For example, Butterfly 14 gives 23 and 37.
	/// </summary>
	public const int	TTL_ACH_BORED						= 10;
	public const int	TTL_ACH_SAFE						= 11;
	public const int	TTL_ACH_DANGEROUS					= 12;
	public const int	TTL_ACH_CHILDPLAY					= 13;
	public const int	TTL_ACH_CROSSED						= 14;
	public const int	TTL_ACH_LIFTFINGER					= 15;
	public const int	TTL_ACH_EXPERTSMASHER				= 16;
	public const int	TTL_ACH_FASTANDFURIOUS				= 17;
	public const int	TTL_ACH_KNIFEPOINT					= 18;
	public const int	TTL_ACH_TICKLISH					= 19;
	public const int	TTL_ACH_NODECAY						= 20;
	public const int	TTL_ACH_PENPRICK					= 21;
	public const int	TTL_ACH_PENCILPUSHER				= 22;
	public const int	TTL_ACH_BUTTERFLYBLADE				= 23;

	public const int	DESC_ACH_BORED						= 24;
	public const int	DESC_ACH_SAFE						= 25;
	public const int	DESC_ACH_DANGEROUS					= 26;
	public const int	DESC_ACH_CHILDPLAY					= 27;
	public const int	DESC_ACH_CROSSED					= 28;
	public const int	DESC_ACH_LIFTFINGER					= 29;
	public const int	DESC_ACH_EXPERTSMASHER				= 30;
	public const int	DESC_ACH_FASTANDFURIOUS				= 31;
	public const int	DESC_ACH_KNIFEPOINT					= 32;
	public const int	DESC_ACH_TICKLISH					= 33;
	public const int	DESC_ACH_NODECAY					= 34;
	public const int	DESC_ACH_PENPRICK					= 35;
	public const int	DESC_ACH_PENCILPUSHER				= 36;
	public const int	DESC_ACH_BUTTERFLYBLADE				= 37;

	public const int	TXT_MAINMENU						= 38;
	public const int	TXT_PLAYERNAME						= 39;
	public const int	TXT_LEVELSELECT						= 40;
	public const int	TXT_HIGHSCORES						= 41;
	public const int	TXT_TUTORIAL						= 42;
	public const int	TXT_DELETEPROFILE					= 43;
	public const int	MSG_EXITGAMEPLAY					= 44;
	public const int	MSG_PROFILEDELETED					= 45;
	public const int	TXT_EDITPROFILE						= 46;
	public const int	MSG_MOREAPPS						= 47;
	public const int	MSG_EXITAPP							= 48;
	public const int	TXT_CHANGEPROFILE					= 49;
	public const int	TXT_SCORE							= 50;
	public const int	TXT_ACHUNLOCKED						= 51;
	public const int	TXT_NEWHISCORE						= 52;
	public const int	TXT_PAUSE							= 53;
	public const int	TXT_PLAY							= 54;
	public const int	TXT_LOCALHISCORE					= 55;
	public const int	TXT_GLOBALHISCORE					= 56;
	public const int	TXT_LEVELS							= 57;
	public const int	TXT_EXIT							= 58;
	public const int	TXT_YES								= 59;
	public const int	TXT_NO	 							= 60;
	public const int	TXT_OPTIONS							= 61;
	public const int	TXT_INFO							= 62;
	public const int	TXT_CREDITS							= 63;
	public const int	MSG_RATEAPP							= 64;

	public const int	DESC_UNLOCKSWAB						= 65;
	public const int	DESC_UNLOCKBALLPEN					= 66;
	public const int	DESC_UNLOCKBALISONG					= 67;
	public const int	DESC_UNLOCKPENCIL					= 68;
	public const int	DESC_UNLOCKTOOTHPICK				= 69;

	private static LocalizationManager m_inst = null;
	private Languages m_curLang;
	private bool m_hasInit = false;

	/// <summary>
	/// The instance is taken from AddComponent directly and is placed under the same shared _Game
	/// root.
	/// </summary>
	public static LocalizationManager GetInstance(){
		if(m_inst == null){
			GameObject thisGO = new GameObject("LocalizationManager");
			m_inst = thisGO.AddComponent<LocalizationManager>();

			GameObject gameOBJ = GameObject.Find("_Game");
			if(gameOBJ == null){
				gameOBJ = new GameObject("_Game");
			}

			thisGO.transform.parent = gameOBJ.transform;
			DontDestroyOnLoad(gameOBJ);
		}
		return m_inst;
	}
	
	private void SetLanguage(){
		if(Application.isEditor){
			m_curLang = Languages.EN;
			return;
		}
		
		string lang;

		using(var locale = new AndroidJavaClass("java.util.Locale")){
			using( AndroidJavaObject tmp = locale.CallStatic<AndroidJavaObject>("getDefault") ){
				lang = tmp.Call<string>("getLanguage");
				// Only Chinese adds the country. For example, zh with CN gives zh_CN, which parses
				// as ZH_CN; zh with HK gives ZH_HK, which fails to parse.
				if(lang.CompareTo("zh") == 0){
					lang = lang + "_" + tmp.Call<string>("getCountry");
				}
			}
		}
		
		try{
			m_curLang = (Languages)Enum.Parse(typeof(Languages),lang.ToUpper());
		}catch{
			m_curLang = Languages.EN;
		}
	}
	
	private void init(){
		if(m_hasInit) return;
		
		SetLanguage();
		m_hasInit = true;
	}
	
	public string encode(string p_str){
		// init is not called here, so until another method has run it, the language is the enum
		// default, EN.
		TextAsset charMapFile = Resources.Load(RESOURCE_PATH+m_curLang+"/charmap") as TextAsset;
		if(charMapFile == null) return p_str;
	
		Dictionary<int,int> charMap = new Dictionary<int, int>();
		// The list holds comma-separated code points; the entry at position i maps that code point
		// to i, and the last piece is skipped. For example, 65,66,67, maps 65 to 0, 66 to 1 and 67
		// to 2, so BA encodes to the characters with codes 1 and 0. Every character of p_str must
		// be in the map.
		string[] map = charMapFile.text.Split(',');
		for(int mapIdx = 0; mapIdx < map.Length-1; mapIdx++){
			charMap[int.Parse(map[mapIdx])] = mapIdx;
		}
		string newStr = string.Empty;
		char[] finalStr = p_str.ToCharArray();
		for(int strIdx = 0; strIdx < finalStr.Length; strIdx++){
			newStr += char.ConvertFromUtf32(charMap[System.Convert.ToInt32(finalStr[strIdx])]);
		}
		return newStr;
	}
	
	public Font getFont(string p_font){
		init();

		UnityEngine.Object resource = null;
		Font rsc = null;

		//grab selected language
		resource = Resources.Load(RESOURCE_PATH+m_curLang+"/Fonts/" + p_font, typeof(Font));
		rsc = resource as Font;
		if(rsc != null) return rsc;

		//grab english
		resource = Resources.Load(RESOURCE_PATH+"en"+"/Fonts/" + p_font, typeof(Font));
		rsc = resource as Font;
		if(rsc != null) return rsc;
		
		return rsc;
	}
	
	public string GetString(int p_stringIdx){
		init();

		// Re-reads the whole strings file on every call.
		MemoryStream s1 = new MemoryStream((Resources.Load(RESOURCE_PATH + m_curLang+"/"+"strings") as TextAsset).bytes);
		StreamReader sr = new StreamReader(s1);
		
		int idx = 0;
		string result = string.Empty;
		while(!sr.EndOfStream){
			int i = sr.Read();
			
			// A character with code 1 ends an entry, and earlier entries are discarded while
			// counting. For example, Hi, code 1, Yes, code 1 with index 1 returns Yes. An
			// unterminated last entry or an out-of-range index yields the not-found text.
			if(i != 1){
				result += char.ConvertFromUtf32(i);
			}else{
				if(idx != p_stringIdx){
					result = string.Empty;
					idx++;
				}else{
					return result;
				}
			}
		}
		return "!string-not-found";
	}

	public string GetLanguage(){
		init();
		// Returns the enum name, for example ZH_CN.
		return string.Empty+m_curLang;
	}
}
