/*
 * Drives the achievements list screen and the in-game achievement pop-up from one component,
 * choosing its behaviour by the loaded scene name. In the "Achievements" scene, Awake and Init
 * pick fonts and load icon textures, and each Update handles UI and Escape input, then redraws the
 * current page of four titles, descriptions and locked or unlocked icons from PlayerPrefs. In
 * "ZombieScene", other code calls CheckAchievementsScores, which compares the score against fixed
 * thresholds and calls SetAchievements. That stores the unlock, shows a pop-up window, submits it
 * when online and starts a two-second coroutine that hides the window again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AchievementScript : MonoBehaviour 
{
	/// <summary>
	/// TITLE and DESC share the values 0 and 1 with ACHUNLOCK and ITEMUNLOCK. The last two index
	/// the two-entry font arrays: slot 0 holds the title or headline font, slot 1 the smaller
	/// description or second-line font.
	/// </summary>
	private const int TITLE		= 0, 
					  DESC 		= 1,
					  ACHUNLOCK = 0, 
					  ITEMUNLOCK = 1;
		
	/// <summary>
	/// m_page holds one of these values. Navigation clamps it to the range 1 to 4, and any other
	/// value would make DrawLabels skip every case.
	/// </summary>
	const int PAGE_1 = 1,
			  PAGE_2 = 2,
			  PAGE_3 = 3,
			  PAGE_4 = 4;
	
	/// <summary>
	/// Prefix for Resources.Load paths; Init appends "unlocked/" or "locked/" plus a
	/// per-achievement name.
	/// </summary>
	const string PATH_ACHICONS = "Textures/gui/achievementsmenu/icons/";
	
	/// <summary>
	/// MAX_ACHIEVEMENT equals the number of Achievements members and the length of both icon
	/// arrays, and the other constants repeat the enum values as plain ints.
	/// </summary>
	const int MAX_ACHIEVEMENT	= 14,
			  BOREDTODEATH		= 0,
			  SAFEHANDS			= 1,
			  DANGEROUS			= 2,
			  CHILDSPLAY		= 3,
			  CROSSED			= 4,
			  LIFTFINGER		= 5,
			  EXPERTSMASHER		= 6,
			  FASTANDFURIOUS	= 7,
			  KNIFEPOINT		= 8,
			  TICKLISH			= 9,
			  NOTOOTHDECAY		= 10,
			  PENPRICK			= 11,
			  PENCILPUSHER		= 12,
			  BUTTERFLYBLADE	= 13;
	
	/// <summary>
	/// Each member's name, turned into a string, is its PlayerPrefs key, and its int value indexes
	/// achIconsNormal and achIconsLocked. Renaming or reordering members therefore orphans saved
	/// unlocks or shows the wrong icon.
	/// </summary>
	public enum Achievements
	{
		BOREDTODEATH		= 0, // Finger_3d	
		SAFEHANDS			, // Finger_3d	
		DANGEROUS			, // Finger_3d	
		CHILDSPLAY			, // Finger_3d	
		CROSSED				,	// Finger_3d
		LIFTFINGER			,	// Finger_3d
		EXPERTSMASHER		,	// Finger_3d
		FASTANDFURIOUS		,	// Finger_3d
		KNIFEPOINT			,	// Finger_3d + Items
		TICKLISH			,	// Finger_3d + Items
		NOTOOTHDECAY		,	// Finger_3d + Items
		PENPRICK			,	// Finger_3d + Items
		PENCILPUSHER		,	// Finger_3d + Items
		BUTTERFLYBLADE			// Finger_3d + Items
	}
	
	/// <summary>
	/// Assigned in the Inspector and given to the AudioSource that Init creates at runtime for
	/// button clicks.
	/// </summary>
	public AudioClip buttonSfxClip; 
	private AudioSource mbuttonSfxSrc;
	
	/// <summary>
	/// Colour last set for the pop-up. The default branch of SetPopUpValue reuses it, so clearing
	/// keeps whatever colour the previous pop-up left.
	/// </summary>
	private Color m_fontColor;
	private int m_page;
	
	/// <summary>
	/// Holds the event pulled from UIManager during the current frame; it is null when no UI event
	/// is pending.
	/// </summary>
	private UIEvent m_newEvent;
	
	private string mLocale =string.Empty;
	/// <summary>
	/// Both arrays are filled in Awake from the locale, English getting its own fonts and every
	/// other language the ARIALUNI fonts. The list fonts serve DrawLabels and the pop-up fonts
	/// serve SetPopUpValue.
	/// </summary>
	private string []mAchListFonts = new string[2];
	private string []mAchPopFonts = new string[2];
	
	/// <summary>
	/// Working text for the four visible slots. DrawLabels overwrites all eight strings on every
	/// valid page before pushing them to the UI, and page 4 blanks slots 3 and 4.
	/// </summary>
	private string lbl_1 = string.Empty, lbl_2 = string.Empty, 
					lbl_3 = string.Empty, lbl_4 = string.Empty;
	
	private string dsc_1 = string.Empty, dsc_2 = string.Empty, 
					dsc_3 = string.Empty, dsc_4 = string.Empty;
	
	private bool[] isSyncedAlready;
	
	/// <summary>
	/// Materials of the four on-screen icon objects. They are found only in the Achievements scene,
	/// so DrawAchievements must not run elsewhere.
	/// </summary>
	private Material achIcon1 = null, 
					 achIcon2 = null,
					 achIcon3 = null,
					 achIcon4 = null;
	
	/// <summary>
	/// Parallel arrays indexed by (int)Achievements; an entry is null if its resource path fails to
	/// load.
	/// </summary>
	private Texture[] achIconsNormal = null;
	private Texture[] achIconsLocked = null;
	
	/// <summary>
	/// Runs before any Update, so the page starts at 1 and fonts are chosen before the first
	/// DrawLabels call.
	/// </summary>
	void Awake()
	{
		m_page = PAGE_1;
		m_fontColor = Color.black;
		
		// The returned language code is compared to "EN" exactly, so any other code, including a
		// lowercase "en", falls through to the ARIALUNI fonts.
		mLocale = Game.GetLocalizationManager().GetLanguage();
		
		mAchListFonts[ACHUNLOCK] = ((mLocale == "EN")? "greenfuz25": "ARIALUNI23");
		mAchListFonts[ITEMUNLOCK] = ((mLocale == "EN")? "typewriter16": "ARIALUNI18");
		mAchPopFonts[ACHUNLOCK] = ((mLocale == "EN")? "greenfuz25": "ARIALUNI23");
		mAchPopFonts[ITEMUNLOCK] = ((mLocale == "EN")? "typewriter16": "ARIALUNI18");
		
		Init ();	
	}
	
	/// <summary>
	/// Scene-specific lookups go inside the scene check, while the audio source is added in every
	/// scene so that mbuttonSfxSrc is never null.
	/// </summary>
	void Init()
	{
		// GameObject.Find returns null when a name is absent, so running these lookups in another
		// scene would throw. That is why icon setup is limited to the Achievements scene.
		if(Application.loadedLevelName == "Achievements")
		{
			achIcon1 = GameObject.Find("Ic_Achievement_1").renderer.material;
			achIcon2 = GameObject.Find("Ic_Achievement_2").renderer.material;
			achIcon3 = GameObject.Find("Ic_Achievement_3").renderer.material;
			achIcon4 = GameObject.Find("Ic_Achievement_4").renderer.material;
			
			// The entry order must match the Achievements enum, because DrawAchievements indexes
			// these arrays with the enum value; for example, index 5 (LIFTFINGER) loads the
			// lift_a_finger texture.
			achIconsNormal = new Texture[]{	Resources.Load(PATH_ACHICONS + "unlocked/bored_to_death") as Texture,
											Resources.Load(PATH_ACHICONS + "unlocked/in_safe_hands") as Texture,
											Resources.Load(PATH_ACHICONS + "unlocked/a_little_bit_dangerous") as Texture,
											Resources.Load(PATH_ACHICONS + "unlocked/childs_play") as Texture,
											Resources.Load(PATH_ACHICONS + "unlocked/fingers_crossed") as Texture,
											Resources.Load(PATH_ACHICONS + "unlocked/lift_a_finger") as Texture,
											Resources.Load(PATH_ACHICONS + "unlocked/expert_digit_smasher") as Texture,
											Resources.Load(PATH_ACHICONS + "unlocked/fast_and_furious") as Texture,
											Resources.Load(PATH_ACHICONS + "unlocked/knife_point") as Texture,
											Resources.Load(PATH_ACHICONS + "unlocked/ticklish") as Texture,
											Resources.Load(PATH_ACHICONS + "unlocked/no_tooth_decay") as Texture,
											Resources.Load(PATH_ACHICONS + "unlocked/pen_prick") as Texture,
											Resources.Load(PATH_ACHICONS + "unlocked/pencil_pusher") as Texture,
											Resources.Load(PATH_ACHICONS + "unlocked/butterfly_blade") as Texture};
			
			// Same order as achIconsNormal, shown for achievements whose PlayerPrefs flag is not
			// 1.
			achIconsLocked = new Texture[]{	Resources.Load(PATH_ACHICONS + "locked/bored_to_death") as Texture,
											Resources.Load(PATH_ACHICONS + "locked/in_safe_hands") as Texture,
											Resources.Load(PATH_ACHICONS + "locked/a_little_bit_dangerous") as Texture,
											Resources.Load(PATH_ACHICONS + "locked/childs_play") as Texture,
											Resources.Load(PATH_ACHICONS + "locked/fingers_crossed") as Texture,
											Resources.Load(PATH_ACHICONS + "locked/lift_a_finger") as Texture,
											Resources.Load(PATH_ACHICONS + "locked/expert_digit_smasher") as Texture,
											Resources.Load(PATH_ACHICONS + "locked/fast_and_furious") as Texture,
											Resources.Load(PATH_ACHICONS + "locked/knife_point") as Texture,
											Resources.Load(PATH_ACHICONS + "locked/ticklish") as Texture,
											Resources.Load(PATH_ACHICONS + "locked/no_tooth_decay") as Texture,
											Resources.Load(PATH_ACHICONS + "locked/pen_prick") as Texture,
											Resources.Load(PATH_ACHICONS + "locked/pencil_pusher") as Texture,
											Resources.Load(PATH_ACHICONS + "locked/butterfly_blade") as Texture};
		}
		
		// Each Init call adds one more AudioSource to the GameObject; Awake calls it exactly once.
		mbuttonSfxSrc = gameObject.AddComponent<AudioSource> ();
		mbuttonSfxSrc.clip = buttonSfxClip;
		mbuttonSfxSrc.volume = 0.4f;
		// A panLevel of 0 makes the click play as a 2D sound, at the same volume wherever the
		// object sits in the scene.
		mbuttonSfxSrc.panLevel = 0f;
		mbuttonSfxSrc.playOnAwake = false;
	}
	
	/// <summary>
	/// Input is handled before drawing, so a page change from this frame shows in the same frame.
	/// DrawLabels then re-reads the strings and PlayerPrefs every frame, which also picks up
	/// unlocks made elsewhere.
	/// </summary>
	void Update()
	{
		HandleButtonEvent();
		HandleNativeButton();
		
		DrawLabels(m_page);	
	}
	
	/// <summary>
	/// Passing " " as the target matches neither named case in SetPopUpValue, so each call writes a
	/// single space into both pop-up labels; outside ZombieScene it does nothing.
	/// </summary>
	private void ClearPopUp()
	{
		SetPopUpValue(" ", " ");
		SetPopUpValue(" ", " ");
	}
	
	/// <summary>
	/// Takes at most one UI event per frame from UIManager and acts on the control name it carries.
	/// </summary>
	void HandleButtonEvent()
	{
		if( Application.loadedLevelName != "Achievements") { return; }
		
		// getEvent is polled once per Update; when it returns null there is no click to handle
		// this frame.
		m_newEvent = UIManager.GetInstance().getEvent();
		if (m_newEvent == null)
			return;
		
		// The click plays for every event, including names that no case below handles, unless the
		// "isSFXMute" preference is exactly 1. A missing key reads as 0, so sound stays on by
		// default.
		if (PlayerPrefs.GetInt("isSFXMute") != 1)
			mbuttonSfxSrc.Play();
		
		// The event's param must be an object array whose first element is the control name; a
		// different shape would make param null and throw on indexing.
		object[] param = m_newEvent.param as object[];
    	switch (param[0].ToString()) 
		{			
			case "Btn_Back_Achievements":
				Application.LoadLevel("MainMenu");
				break;
				
			// Moves forward one page and stops at page 4; on page 4 this does nothing. For
			// example, from page 2 it draws page 3 and sets m_page to 3.
			case "Page_Down":
				if(m_page == PAGE_1) { DrawLabels(PAGE_2); m_page = PAGE_2; }
				else if(m_page == PAGE_2) { DrawLabels(PAGE_3); m_page = PAGE_3; }
				else if(m_page == PAGE_3) { DrawLabels(PAGE_4); m_page = PAGE_4; }
				
				break;
			
			// Moves back one page and stops at page 1, where it only redraws page 1.
			case "Page_Up":
				if(m_page == PAGE_1) { DrawLabels(PAGE_1); m_page = PAGE_1; }
				else if(m_page == PAGE_2) { DrawLabels(PAGE_1); m_page = PAGE_1; }
				else if(m_page == PAGE_3) { DrawLabels(PAGE_2); m_page = PAGE_2; }
				else if(m_page == PAGE_4) { DrawLabels(PAGE_3); m_page = PAGE_3; } 
				break;
		}
	}
	
	/// <summary>
	/// The Escape key, which Unity also reports for the Android back button, leaves the
	/// achievements screen for MainMenu; other scenes ignore it.
	/// </summary>
	void HandleNativeButton()
	{
		if( Application.loadedLevelName != "Achievements") { return; }
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("MainMenu");
		}
	}
	
	/// <summary>
	/// Writes font, text, alignment and colour into the UIManager control stored under p_dir. The
	/// key must exist in controls, or the dictionary lookup throws.
	/// </summary>
	void SetUILabels(string p_dir, string p_fonts, string p_value, TextAnchor p_alignment, Color p_fontColor)
	{
		Game.GetUIManager().controls[p_dir].font = p_fonts;
		Game.GetUIManager().controls[p_dir].Value = p_value;
		Game.GetUIManager().controls[p_dir].alignment = p_alignment;
		Game.GetUIManager().controls[p_dir].fontColor = p_fontColor;
	}
	
	/// <summary>
	/// Sends pop-up text to one of the two pop-up labels and sets its colour and font. Any other
	/// p_dir writes the same text to both labels with the current colour.
	/// </summary>
	void SetPopUpValue(string strlocalizedText, string p_dir)
	{
		// The pop-up labels only exist in ZombieScene, so calls from any other scene do nothing.
		if(Application.loadedLevelName != "ZombieScene") { return; }
		
		// The headline label uses font slot 0; only the second label switches to slot 1.
		int fontIndex = ACHUNLOCK;
		switch(p_dir)
		{
			case "lbl_popup":
				p_dir = "UI Group Pop Up/lbl_popup_uil";
				m_fontColor = Color.red;
				break;
			case "lbl_popup2":
				p_dir = "UI Group Pop Up/lbl_popup2_uil";
				// Color addition is per channel, so alpha also adds up: grey's 0.5 RGB stays 0.5
				// while alpha becomes 2.
				m_fontColor = Color.grey + Color.black; // gray color
				fontIndex = ITEMUNLOCK;
				break;
			// The label names here are written directly rather than taken from p_dir, so the
			// returned call skips the single SetUILabels at the end.
			default:
				SetUILabels("UI Group Pop Up/lbl_popup_uil", mAchPopFonts[ACHUNLOCK], strlocalizedText, TextAnchor.MiddleCenter, m_fontColor);
				SetUILabels("UI Group Pop Up/lbl_popup2_uil", mAchPopFonts[ITEMUNLOCK], strlocalizedText, TextAnchor.MiddleCenter, m_fontColor);
				return;
		}
		
		SetUILabels(p_dir, mAchPopFonts[fontIndex], strlocalizedText, TextAnchor.MiddleCenter, m_fontColor);
	}
	
	/// <summary>
	/// Fills the four title and description slots for a page from localized strings, sets which
	/// arrows show, updates the icons, and then writes every slot to the UI.
	/// </summary>
	void DrawLabels(int page)
	{
		if(Application.loadedLevelName != "Achievements") { return; }
		
		// A page outside 1 to 4 keeps the previous slot strings and arrow state but still writes
		// them to the labels below.
		switch(page)
		{
			case PAGE_1:
				lbl_1 = Game.GetLocalizationManager().GetString(LocalizationManager.TTL_ACH_BORED);
				lbl_2 = Game.GetLocalizationManager().GetString(LocalizationManager.TTL_ACH_SAFE);
				lbl_3 = Game.GetLocalizationManager().GetString(LocalizationManager.TTL_ACH_DANGEROUS);
				lbl_4 = Game.GetLocalizationManager().GetString(LocalizationManager.TTL_ACH_CHILDPLAY);
				dsc_1 = Game.GetLocalizationManager().GetString(LocalizationManager.DESC_ACH_BORED);
				dsc_2 = Game.GetLocalizationManager().GetString(LocalizationManager.DESC_ACH_SAFE);
				dsc_3 = Game.GetLocalizationManager().GetString(LocalizationManager.DESC_ACH_DANGEROUS);
				dsc_4 = Game.GetLocalizationManager().GetString(LocalizationManager.DESC_ACH_CHILDPLAY);
				// The up arrow is hidden on page 1 and the down arrow on page 4, so the arrows
				// mark the ends of the range that HandleButtonEvent clamps to.
				EnableRenderer("Page_Up", false);
				EnableRenderer("Page_Down", true);
				DrawAchievements(PAGE_1);
				break;
				
			case PAGE_2:
				lbl_1 = Game.GetLocalizationManager().GetString(LocalizationManager.TTL_ACH_CROSSED);
				lbl_2 = Game.GetLocalizationManager().GetString(LocalizationManager.TTL_ACH_LIFTFINGER);
				lbl_3 = Game.GetLocalizationManager().GetString(LocalizationManager.TTL_ACH_EXPERTSMASHER);
				lbl_4 = Game.GetLocalizationManager().GetString(LocalizationManager.TTL_ACH_FASTANDFURIOUS);
				dsc_1 = Game.GetLocalizationManager().GetString(LocalizationManager.DESC_ACH_CROSSED);
				dsc_2 = Game.GetLocalizationManager().GetString(LocalizationManager.DESC_ACH_LIFTFINGER);
				dsc_3 = Game.GetLocalizationManager().GetString(LocalizationManager.DESC_ACH_EXPERTSMASHER);
				dsc_4 = Game.GetLocalizationManager().GetString(LocalizationManager.DESC_ACH_FASTANDFURIOUS);
				EnableRenderer("Page_Up", true);
				EnableRenderer("Page_Down", true);
				DrawAchievements(PAGE_2);
				break;
				
			case PAGE_3:
				lbl_1 = Game.GetLocalizationManager().GetString(LocalizationManager.TTL_ACH_KNIFEPOINT);
				lbl_2 = Game.GetLocalizationManager().GetString(LocalizationManager.TTL_ACH_TICKLISH);
				lbl_3 = Game.GetLocalizationManager().GetString(LocalizationManager.TTL_ACH_NODECAY);
				lbl_4 = Game.GetLocalizationManager().GetString(LocalizationManager.TTL_ACH_PENPRICK);
				dsc_1 = Game.GetLocalizationManager().GetString(LocalizationManager.DESC_ACH_KNIFEPOINT);
				dsc_2 = Game.GetLocalizationManager().GetString(LocalizationManager.DESC_ACH_TICKLISH);
				dsc_3 = Game.GetLocalizationManager().GetString(LocalizationManager.DESC_ACH_NODECAY);
				dsc_4 = Game.GetLocalizationManager().GetString(LocalizationManager.DESC_ACH_PENPRICK);
				EnableRenderer("Page_Up", true);
				EnableRenderer("Page_Down", true);
				DrawAchievements(PAGE_3);
				break;
				
			// Page 4 has only two achievements, so slots 3 and 4 are set to empty strings;
			// otherwise page 3's text would remain there.
			case PAGE_4:
				lbl_1 = Game.GetLocalizationManager().GetString(LocalizationManager.TTL_ACH_PENCILPUSHER);
				lbl_2 = Game.GetLocalizationManager().GetString(LocalizationManager.TTL_ACH_BUTTERFLYBLADE);
				lbl_3 = string.Empty;
				lbl_4 = string.Empty;
				dsc_1 = Game.GetLocalizationManager().GetString(LocalizationManager.DESC_ACH_PENCILPUSHER);
				dsc_2 = Game.GetLocalizationManager().GetString(LocalizationManager.DESC_ACH_BUTTERFLYBLADE);
				dsc_3 = string.Empty;
				dsc_4 = string.Empty;
				EnableRenderer("Page_Up", true);
				EnableRenderer("Page_Down", false);
				DrawAchievements(PAGE_4);
				break;
			
			default:
				break;
		}
		
		// Each title is written twice, black on the main label and red on a "_shade" label, both
		// with the title font.
		SetUILabels("UI Group Labels/lbl_ach1_uiL", mAchListFonts[ACHUNLOCK], lbl_1, TextAnchor.MiddleCenter, Color.black);
		SetUILabels("UI Group Labels/lbl_ach1_uiL_shade", mAchListFonts[ACHUNLOCK], lbl_1, TextAnchor.MiddleCenter, Color.red);
		SetUILabels("UI Group Labels/lbl_ach2_uiL", mAchListFonts[ACHUNLOCK], lbl_2, TextAnchor.MiddleCenter, Color.black);
		SetUILabels("UI Group Labels/lbl_ach2_uiL_shade", mAchListFonts[ACHUNLOCK], lbl_2, TextAnchor.MiddleCenter, Color.red);
		SetUILabels("UI Group Labels/lbl_ach3_uiL", mAchListFonts[ACHUNLOCK], lbl_3, TextAnchor.MiddleCenter, Color.black);
		SetUILabels("UI Group Labels/lbl_ach3_uiL_shade", mAchListFonts[ACHUNLOCK], lbl_3, TextAnchor.MiddleCenter, Color.red);
		SetUILabels("UI Group Labels/lbl_ach4_uiL", mAchListFonts[ACHUNLOCK], lbl_4, TextAnchor.MiddleCenter, Color.black);
		SetUILabels("UI Group Labels/lbl_ach4_uiL_shade", mAchListFonts[ACHUNLOCK], lbl_4, TextAnchor.MiddleCenter, Color.red);
		
		// Descriptions use the smaller slot 1 font.
		SetUILabels("UI Group Labels/lbl_ach1_uiL_dsc", mAchListFonts[ITEMUNLOCK], dsc_1, TextAnchor.MiddleCenter, Color.black);
		SetUILabels("UI Group Labels/lbl_ach2_uiL_dsc", mAchListFonts[ITEMUNLOCK], dsc_2, TextAnchor.MiddleCenter, Color.black);
		SetUILabels("UI Group Labels/lbl_ach3_uiL_dsc", mAchListFonts[ITEMUNLOCK], dsc_3, TextAnchor.MiddleCenter, Color.black);
		SetUILabels("UI Group Labels/lbl_ach4_uiL_dsc", mAchListFonts[ITEMUNLOCK], dsc_4, TextAnchor.MiddleCenter, Color.black);
	}
	
	/// <summary>
	/// Sets the unlock overlay and icon texture for the four slots of a page. It needs the
	/// materials and arrays from Init, so it runs only in the Achievements scene.
	/// </summary>
	void DrawAchievements(int page)
	{
		if(Application.loadedLevelName != "Achievements") { return; }
		
		// Disable all first
		EnableRenderer("Unlock_Achievement_List_1", false);
		EnableRenderer("Unlock_Achievement_List_2", false);
		EnableRenderer("Unlock_Achievement_List_3", false);
		EnableRenderer("Unlock_Achievement_List_4", false);
		
		// Each achievement counts as unlocked only when its PlayerPrefs int is exactly 1; a
		// missing key reads as 0 and shows the locked icon. For example, if BOREDTODEATH is stored
		// as 1, slot 1 shows its overlay and the bored_to_death unlocked texture.
		switch(page)
		{
			case PAGE_1:
				if(PlayerPrefs.GetInt("" + Achievements.BOREDTODEATH)== 1)
				{
					EnableRenderer("Unlock_Achievement_List_1", true);
					achIcon1.mainTexture = achIconsNormal[(int)Achievements.BOREDTODEATH];
				}
				else
					achIcon1.mainTexture = achIconsLocked[(int)Achievements.BOREDTODEATH];
				
				if(PlayerPrefs.GetInt("" + Achievements.SAFEHANDS)== 1)
				{
					EnableRenderer("Unlock_Achievement_List_2", true);
					achIcon2.mainTexture = achIconsNormal[(int)Achievements.SAFEHANDS];
				}
				else
					achIcon2.mainTexture = achIconsLocked[(int)Achievements.SAFEHANDS];
				
				if(PlayerPrefs.GetInt("" + Achievements.DANGEROUS)== 1)
				{
					EnableRenderer("Unlock_Achievement_List_3", true);
					achIcon3.mainTexture = achIconsNormal[(int)Achievements.DANGEROUS];
				}
				else
					achIcon3.mainTexture = achIconsLocked[(int)Achievements.DANGEROUS];
				
				if(PlayerPrefs.GetInt("" + Achievements.CHILDSPLAY)== 1)
				{
					EnableRenderer("Unlock_Achievement_List_4", true);
					achIcon4.mainTexture = achIconsNormal[(int)Achievements.CHILDSPLAY];
				}
				else
					achIcon4.mainTexture = achIconsLocked[(int)Achievements.CHILDSPLAY];
				
				// Slots 3 and 4 are re-enabled on pages 1 to 3 because page 4 hides them; without
				// this they would stay hidden after going back.
				EnableRenderer("Lock_Achievement_List_3", true);
				EnableRenderer("Ic_Achievement_3", true);
				EnableRenderer("Lock_Achievement_List_4", true);
				EnableRenderer("Ic_Achievement_4", true);
				break;
				
			case PAGE_2:
				if(PlayerPrefs.GetInt("" + Achievements.CROSSED)== 1)
				{
					EnableRenderer("Unlock_Achievement_List_1", true);
					achIcon1.mainTexture = achIconsNormal[(int)Achievements.CROSSED];
				}
				else
					achIcon1.mainTexture = achIconsLocked[(int)Achievements.CROSSED];
				
				if(PlayerPrefs.GetInt("" + Achievements.LIFTFINGER)== 1)
				{
					EnableRenderer("Unlock_Achievement_List_2", true);
					achIcon2.mainTexture = achIconsNormal[(int)Achievements.LIFTFINGER];
				}
				else
					achIcon2.mainTexture = achIconsLocked[(int)Achievements.LIFTFINGER];
				
				if(PlayerPrefs.GetInt("" + Achievements.EXPERTSMASHER)== 1)
				{
					EnableRenderer("Unlock_Achievement_List_3", true);
					achIcon3.mainTexture = achIconsNormal[(int)Achievements.EXPERTSMASHER];
				}
				else
					achIcon3.mainTexture = achIconsLocked[(int)Achievements.EXPERTSMASHER];
				
				if(PlayerPrefs.GetInt("" + Achievements.FASTANDFURIOUS)== 1)
				{
					EnableRenderer("Unlock_Achievement_List_4", true);
					achIcon4.mainTexture = achIconsNormal[(int)Achievements.FASTANDFURIOUS];
				}
				else
					achIcon4.mainTexture = achIconsLocked[(int)Achievements.FASTANDFURIOUS];
				
				EnableRenderer("Lock_Achievement_List_3", true);
				EnableRenderer("Ic_Achievement_3", true);
				EnableRenderer("Lock_Achievement_List_4", true);
				EnableRenderer("Ic_Achievement_4", true);
				break;
				
			case PAGE_3:
				if(PlayerPrefs.GetInt("" + Achievements.KNIFEPOINT)== 1)
				{
					EnableRenderer("Unlock_Achievement_List_1", true);
					achIcon1.mainTexture = achIconsNormal[(int)Achievements.KNIFEPOINT];
				}
				else
					achIcon1.mainTexture = achIconsLocked[(int)Achievements.KNIFEPOINT];
				
				if(PlayerPrefs.GetInt("" + Achievements.TICKLISH)== 1)
				{
					EnableRenderer("Unlock_Achievement_List_2", true);
					achIcon2.mainTexture = achIconsNormal[(int)Achievements.TICKLISH];
				}
				else
					achIcon2.mainTexture = achIconsLocked[(int)Achievements.TICKLISH];
				
				if(PlayerPrefs.GetInt("" + Achievements.NOTOOTHDECAY)== 1)
				{
					EnableRenderer("Unlock_Achievement_List_3", true);
					achIcon3.mainTexture = achIconsNormal[(int)Achievements.NOTOOTHDECAY];
				}
				else
					achIcon3.mainTexture = achIconsLocked[(int)Achievements.NOTOOTHDECAY];
				
				if(PlayerPrefs.GetInt("" + Achievements.PENPRICK)== 1)
				{
					EnableRenderer("Unlock_Achievement_List_4", true);
					achIcon4.mainTexture = achIconsNormal[(int)Achievements.PENPRICK];
				}
				else
					achIcon4.mainTexture = achIconsLocked[(int)Achievements.PENPRICK];
				
				EnableRenderer("Lock_Achievement_List_3", true);
				EnableRenderer("Ic_Achievement_3", true);
				EnableRenderer("Lock_Achievement_List_4", true);
				EnableRenderer("Ic_Achievement_4", true);
				break;
				
			// Only slots 1 and 2 are filled here, matching the two entries that DrawLabels places
			// on page 4.
			case PAGE_4:
				if(PlayerPrefs.GetInt("" + Achievements.PENCILPUSHER)== 1)
				{
					EnableRenderer("Unlock_Achievement_List_1", true);
					achIcon1.mainTexture = achIconsNormal[(int)Achievements.PENCILPUSHER];
				}
				else
					achIcon1.mainTexture = achIconsLocked[(int)Achievements.PENCILPUSHER];
				
				if(PlayerPrefs.GetInt("" + Achievements.BUTTERFLYBLADE)== 1)
				{
					EnableRenderer("Unlock_Achievement_List_2", true);
					achIcon2.mainTexture = achIconsNormal[(int)Achievements.BUTTERFLYBLADE];
				}
				else
					achIcon2.mainTexture = achIconsLocked[(int)Achievements.BUTTERFLYBLADE];
				
				// Hides the frames and icons of slots 3 and 4, whose textures still hold the
				// previous page's images.
				EnableRenderer("Lock_Achievement_List_3", false);
				EnableRenderer("Ic_Achievement_3", false);
				EnableRenderer("Lock_Achievement_List_4", false);
				EnableRenderer("Ic_Achievement_4", false);
				break;
		}
	}
	
	/// <summary>
	/// Marks an achievement unlocked and announces it. The caller is expected to check first that
	/// it is not yet set, since this method shows the pop-up and submits again on every call.
	/// </summary>
	void SetAchievements(Achievements pAchievements)
	{
		// The flag is stored before any UI or network work, so it persists even if a later step
		// throws.
		PlayerPrefs.SetInt("" + pAchievements, 1);
		switch(pAchievements)
		{
			case Achievements.BOREDTODEATH :
				SetPopUpValue(Game.GetLocalizationManager().GetString(LocalizationManager.TTL_ACH_BORED), "lbl_popup");
				// Submission happens only while NetworkHTTPInterface reports a connection;
				// otherwise nothing is queued, and only the local PlayerPrefs flag records the
				// unlock.
				if(NetworkHTTPInterface.isConnectedToServer) GameHall.GetInstance().submitAchievement("com.teldetra.games.zombievsknife_1", new string[]{"finger3d", "1"});
				HalfAchievementWin();
				break;
			case Achievements.SAFEHANDS :
				SetPopUpValue(Game.GetLocalizationManager().GetString(LocalizationManager.TTL_ACH_SAFE), "lbl_popup");
				if(NetworkHTTPInterface.isConnectedToServer) GameHall.GetInstance().submitAchievement("com.teldetra.games.zombievsknife_2", new string[]{"finger3d", "1"});
				HalfAchievementWin();
				break;
			case Achievements.DANGEROUS:
				SetPopUpValue(Game.GetLocalizationManager().GetString(LocalizationManager.TTL_ACH_DANGEROUS), "lbl_popup");
				if(NetworkHTTPInterface.isConnectedToServer) GameHall.GetInstance().submitAchievement("com.teldetra.games.zombievsknife_3", new string[]{"finger3d", "1"});
				HalfAchievementWin();
				break;
			case Achievements.CHILDSPLAY :
				SetPopUpValue(Game.GetLocalizationManager().GetString(LocalizationManager.TTL_ACH_CHILDPLAY), "lbl_popup");
				if(NetworkHTTPInterface.isConnectedToServer) GameHall.GetInstance().submitAchievement("com.teldetra.games.zombievsknife_4", new string[]{"finger3d", "1"});
				HalfAchievementWin();
				break;
			case Achievements.CROSSED :
				SetPopUpValue(Game.GetLocalizationManager().GetString(LocalizationManager.TTL_ACH_CROSSED), "lbl_popup");
				if(NetworkHTTPInterface.isConnectedToServer) GameHall.GetInstance().submitAchievement("com.teldetra.games.zombievsknife_5", new string[]{"finger3d", "1"});
				HalfAchievementWin();
				break;
			case Achievements.LIFTFINGER :
				SetPopUpValue(Game.GetLocalizationManager().GetString(LocalizationManager.TTL_ACH_LIFTFINGER), "lbl_popup");
				if(NetworkHTTPInterface.isConnectedToServer) GameHall.GetInstance().submitAchievement("com.teldetra.games.zombievsknife_6", new string[]{"finger3d", "1"});
				HalfAchievementWin();
				break;
			case Achievements.EXPERTSMASHER :
				SetPopUpValue(Game.GetLocalizationManager().GetString(LocalizationManager.TTL_ACH_EXPERTSMASHER), "lbl_popup");
				if(NetworkHTTPInterface.isConnectedToServer) GameHall.GetInstance().submitAchievement("com.teldetra.games.zombievsknife_7", new string[]{"finger3d", "1"});
				HalfAchievementWin();
				break;
			case Achievements.FASTANDFURIOUS :
				SetPopUpValue(Game.GetLocalizationManager().GetString(LocalizationManager.TTL_ACH_FASTANDFURIOUS), "lbl_popup");
				if(NetworkHTTPInterface.isConnectedToServer) GameHall.GetInstance().submitAchievement("com.teldetra.games.zombievsknife_8", new string[]{"finger3d", "1"});
				HalfAchievementWin();
				break;
			// These entries also fill the second pop-up label with an unlock message and use the
			// full-size window from ShowAchievementWin instead of the half-size one.
			case Achievements.KNIFEPOINT :
				SetPopUpValue(Game.GetLocalizationManager().GetString(LocalizationManager.TTL_ACH_KNIFEPOINT), "lbl_popup");
				SetPopUpValue(Game.GetLocalizationManager().GetString(LocalizationManager.DESC_UNLOCKSWAB), "lbl_popup2");
				if(NetworkHTTPInterface.isConnectedToServer) GameHall.GetInstance().submitAchievement("com.teldetra.games.zombievsknife_9", new string[]{"finger3d", "1"});
				ShowAchievementWin();
				break;
			case Achievements.TICKLISH :
				SetPopUpValue(Game.GetLocalizationManager().GetString(LocalizationManager.TTL_ACH_TICKLISH), "lbl_popup");
				SetPopUpValue(Game.GetLocalizationManager().GetString(LocalizationManager.DESC_UNLOCKTOOTHPICK), "lbl_popup2");
				if(NetworkHTTPInterface.isConnectedToServer) GameHall.GetInstance().submitAchievement("com.teldetra.games.zombievsknife_10", new string[]{"finger3d", "1"});
				ShowAchievementWin();
				break;
			case Achievements.NOTOOTHDECAY :
				SetPopUpValue(Game.GetLocalizationManager().GetString(LocalizationManager.TTL_ACH_NODECAY), "lbl_popup");
				SetPopUpValue(Game.GetLocalizationManager().GetString(LocalizationManager.DESC_UNLOCKBALLPEN), "lbl_popup2");
				if(NetworkHTTPInterface.isConnectedToServer) GameHall.GetInstance().submitAchievement("com.teldetra.games.zombievsknife_11", new string[]{"finger3d", "1"});
				ShowAchievementWin();
				break;
			case Achievements.PENPRICK :
				SetPopUpValue(Game.GetLocalizationManager().GetString(LocalizationManager.TTL_ACH_PENPRICK), "lbl_popup");
				SetPopUpValue(Game.GetLocalizationManager().GetString(LocalizationManager.DESC_UNLOCKPENCIL), "lbl_popup2");
				if(NetworkHTTPInterface.isConnectedToServer) GameHall.GetInstance().submitAchievement("com.teldetra.games.zombievsknife_12", new string[]{"finger3d", "1"});
				ShowAchievementWin();
				break;
			case Achievements.PENCILPUSHER :
				SetPopUpValue(Game.GetLocalizationManager().GetString(LocalizationManager.TTL_ACH_PENCILPUSHER), "lbl_popup");
				SetPopUpValue(Game.GetLocalizationManager().GetString(LocalizationManager.DESC_UNLOCKBALISONG), "lbl_popup2");
				if(NetworkHTTPInterface.isConnectedToServer) GameHall.GetInstance().submitAchievement("com.teldetra.games.zombievsknife_13", new string[]{"finger3d", "1"});
				ShowAchievementWin();
				break;
			// Unlike the other weapon achievements, this one sets only the headline label and uses
			// the half-size window.
			case Achievements.BUTTERFLYBLADE :
				SetPopUpValue(Game.GetLocalizationManager().GetString(LocalizationManager.TTL_ACH_BUTTERFLYBLADE), "lbl_popup");
				if(NetworkHTTPInterface.isConnectedToServer) GameHall.GetInstance().submitAchievement("com.teldetra.games.zombievsknife_14", new string[]{"finger3d", "1"});
				HalfAchievementWin();
				break;
		}
		
	}
	
	/// <summary>
	/// Shows the full-size pop-up background, plays the achievement sound and starts the timer that
	/// hides it.
	/// </summary>
	void ShowAchievementWin()
	{
		GameObject.Find("BG_Achievements").renderer.enabled = true;
		CoreScript.PlayAchieveSfx();
		StartCoroutine(HideAchievementWin());
	}
	
	/// <summary>
	/// Same as ShowAchievementWin but with the smaller background used for title-only pop-ups.
	/// </summary>
	void HalfAchievementWin()
	{
		GameObject.Find("BG_Achievements_Half").renderer.enabled = true;
		CoreScript.PlayAchieveSfx();
		StartCoroutine(HideAchievementWin());
	}
	
	/// <summary>
	/// Each Show or Half call starts its own copy. Whichever finishes first clears both labels and
	/// hides both backgrounds, so a second pop-up started within two seconds can be hidden before
	/// its own two seconds end.
	/// </summary>
	IEnumerator HideAchievementWin()
	{
	    // WaitForSeconds uses scaled time, so a Time.timeScale of 0 keeps the pop-up on screen
	    // until time resumes.
	    yield return new WaitForSeconds(2.0f);
		ClearPopUp();
		// Both backgrounds are hidden regardless of which one was shown, since the coroutine does
		// not record which it was.
		GameObject.Find("BG_Achievements").renderer.enabled = false;	
		GameObject.Find("BG_Achievements_Half").renderer.enabled = false;	
	}
	
	/// <summary>
	/// The named object must exist in the loaded scene and have a renderer; otherwise the lookup
	/// returns null and this throws.
	/// </summary>
	private static void EnableRenderer(string objectName, bool isEnabled)
	{
		GameObject.Find(objectName).renderer.enabled = isEnabled;
	}
	
	/// <summary>
	/// Checks the current score against exact milestones and unlocks the matching achievement once.
	/// A score that jumps past a milestone, for example from 24 to 26, never triggers it.
	/// </summary>
	public void CheckAchievementsScores()
	{
		// Each score milestone unlocks the next achievement in the list, in steps of 25 from 25 to
		// 200; for example, reaching exactly 125 unlocks CROSSED if it is not already set.
		switch(CoreScript.score)
		{
			case 25:
				// The != 1 check stops a repeated pop-up when the score reaches the same value
				// again in a later game.
				if(PlayerPrefs.GetInt("" + Achievements.BOREDTODEATH)!= 1) { SetAchievements(Achievements.BOREDTODEATH); }
				break;
			case 50:
				if(PlayerPrefs.GetInt("" + Achievements.SAFEHANDS)!= 1) { SetAchievements(Achievements.SAFEHANDS); }
				break;
			case 75:
				if(PlayerPrefs.GetInt("" + Achievements.DANGEROUS)!= 1) { SetAchievements(Achievements.DANGEROUS); }
				break;
			case 100:
				if(PlayerPrefs.GetInt("" + Achievements.CHILDSPLAY)!= 1) { SetAchievements(Achievements.CHILDSPLAY); }
				break;
			case 125:
				if(PlayerPrefs.GetInt("" + Achievements.CROSSED)!= 1) { SetAchievements(Achievements.CROSSED); }
				break;
			case 150:
				if(PlayerPrefs.GetInt("" + Achievements.LIFTFINGER)!= 1) { SetAchievements(Achievements.LIFTFINGER); }
				break;
			case 175:
				if(PlayerPrefs.GetInt("" + Achievements.EXPERTSMASHER)!= 1) { SetAchievements(Achievements.EXPERTSMASHER); }
				break;
			case 200:
				if(PlayerPrefs.GetInt("" + Achievements.FASTANDFURIOUS)!= 1) { SetAchievements(Achievements.FASTANDFURIOUS); }
				break;
			
			// At exactly 40 the achievement depends on the weapon in use. For example, "Pencil"
			// unlocks PENCILPUSHER, while any weapon name not listed unlocks nothing.
			case 40:
				switch(CoreScript.currWeapon)
				{
					case "BigKnife":
						if(PlayerPrefs.GetInt("" + Achievements.KNIFEPOINT)!= 1) { SetAchievements(Achievements.KNIFEPOINT); }
						break;
					case "Cottonbud":
						if(PlayerPrefs.GetInt("" + Achievements.TICKLISH)!= 1) { SetAchievements(Achievements.TICKLISH); }
						break;
					case "Toothpick":
						if(PlayerPrefs.GetInt("" + Achievements.NOTOOTHDECAY)!= 1) { SetAchievements(Achievements.NOTOOTHDECAY); }
						break;
					case "Ballpen":
						if(PlayerPrefs.GetInt("" + Achievements.PENPRICK)!= 1) { SetAchievements(Achievements.PENPRICK); }
						break;
					case "Pencil":
						if(PlayerPrefs.GetInt("" + Achievements.PENCILPUSHER)!= 1) { SetAchievements(Achievements.PENCILPUSHER); }
						break;
					case "Balisong":
						if(PlayerPrefs.GetInt("" + Achievements.BUTTERFLYBLADE)!= 1) { SetAchievements(Achievements.BUTTERFLYBLADE); }
						break;
				}
				break;
		}
	}
}
