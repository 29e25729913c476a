/*
 * Runs the main menu scene: it finds the menu buttons and dialog pieces by name, then each frame
 * reads one UI event and one Escape press and shows or hides dialogs to match. Start calls Init
 * first, because every later step uses the buttons, textures and audio source that Init fills in.
 * Opening a dialog enables the renderers of its scene objects, turns the main buttons off and sets
 * shared flags. TextLabels reads those flags each frame to create and enable the dialog text
 * labels. Settings such as mute, the rate prompt counter, the tutorial flag and weapon unlocks are
 * kept in PlayerPrefs.
 */
using UnityEngine;

/// <summary>
/// Each dialog is a fixed set of scene objects found by name with GameObject.Find, so the string
/// constants below must match the object names in the scene exactly.
/// </summary>
public class GameManager : MonoBehaviour {
    //Buttons
	//MAIN menu
	private const string m_btnPlay = "Btn_Play";
	private const string m_btnWeapons = "Btn_Weapons";
	private const string m_btnOptions = "Btn_Options";
	private const string m_btnSendFeedback = "Btn_SendFeedback";
	private const string m_btnMoreGames = "Btn_GameHall";
	private const string m_btnExit = "Btn_Exit";
	private const string m_btnCredits = "Btn_Credits";
	private const string m_btnAchievements = "Btn_Achievements";
	private const string m_btnLeaderboards = "Btn_Leaderboards";

    /// <summary>
    /// Holds the same name as m_btnMoreGames. Init uses that constant to find the button, and the
    /// event switch uses this one, so both refer to one scene object.
    /// </summary>
    private const string m_btnGameHall = "Btn_GameHall";

	//OPTIONS button state images
    private const int BGM_ENABLE = 0;
    private const int BGM_DISABLE = 1;
    private const int SFX_ENABLE = 2;
    private const int SFX_DISABLE = 3;

	//OPTION menu
	private const string m_bgOptions = "Bg_Options";
	private const string m_btnOptionsClose = "Btn_Options_Close";
    private const string m_btnTutorial = "Btn_Tutorial";
	private const string m_btnBgm = "Btn_BGM";
	private const string m_btnSfx = "Btn_SFX";

	//FEEDBACK menu
	private const string m_bgSendFeedback = "Bg_SendFeedback";
	private const string m_btnSendFeedbackNo = "Btn_SendFeedback_No";
	private const string m_btnSendFeedbackYes = "Btn_SendFeedback_Yes";
	private const string m_labelSendFeedback = "Label_SendFeedback";

    //MORE APPS menu
	private const string m_bgMoreApps = "Bg_MoreApps";
	private const string m_btnMoreAppsNo = "Btn_MoreApps_No";
	private const string m_btnMoreAppsYes = "Btn_MoreApps_Yes";

    //RATE APP menu
	private const string m_bgRateApp = "Bg_RateApp";
	private const string m_btnRateAppNo = "Btn_RateApp_No";
	private const string m_btnRateAppYes = "Btn_RateApp_Yes";
	private const string m_btnRateAppLater = "Btn_RateApp_Later";

	//EXIT menu
	private const string m_bgExit = "Bg_Exit";
	private const string m_btnExitNo = "Btn_Exit_No";
	private const string m_btnExitYes = "Btn_Exit_Yes";

	//CREDITS menu
	private const string m_bgCredits = "Bg_Credits";
	private const string m_btnCreditsYes = "Btn_Credits_Yes";
    private const string m_txtCredits = "Label_Credits";

	//WEAPONS menu
	private const string m_bgWeapons = "Bg_Weapons";
	private const string m_btnWeaponsClose = "Btn_Wapons_Close";
	
	/// <summary>
	/// Each weapon box name is also used as a PlayerPrefs key. Start reads them to decide whether
	/// any weapon is unlocked.
	/// </summary>
	private const string m_boxWpnBigKnife =  "Box_Weapon_BigKnife";
	private const string m_boxWpnCottonBud = "Box_Weapon_CottonBud";
	private const string m_boxWpnToothpick = "Box_Weapon_Toothpick";
	private const string m_boxWpnBallpen =   "Box_Weapon_Ballpen";
	private const string m_boxWpnPencil =    "Box_Weapon_Pencil";
	private const string m_boxWpnBalisong =  "Box_Weapon_Balisong";
	
	/// <summary>
	/// Lock overlays drawn over a weapon box. ShowItemsDialog shows each one only while its
	/// matching achievement key is not 1.
	/// </summary>
	private const string m_boxWpnCottonBudLock = "Box_Weapon_CottonBud_Locked";
	private const string m_boxWpnToothpickLock = "Box_Weapon_Toothpick_Locked";
	private const string m_boxWpnBallpenLock =   "Box_Weapon_Ballpen_Locked";
	private const string m_boxWpnPencilLock =    "Box_Weapon_Pencil_Locked";
	private const string m_boxWpnBalisongLock =  "Box_Weapon_Balisong_Locked";
	
	//LABELS
    private const string m_labelSendFeedbackDir = "UI Group SendFeedback/Label_SendFeedback";
    private const string m_labelMoreAppsDir = "UI Group MoreApps/Label_MoreApps";
    private const string m_labelCreditsDir = "UI Group Credits/Label_Credits";
    private const string m_labelRateAppDir = "UI Group RateApp/Label_RateApp";

	/// <summary>
	/// Text for the scrolling credits label. The blank lines at the start and end let the text
	/// scroll in from empty space and out to empty space.
	/// </summary>
	private const string CREDITS_CONTENT = 
"\n\n\n\n\n\n\n\n\n\n" +
"Finger Vs. Knife: Zombie Edition\n\n" +
"Version 8.16.2.2.102\n\n" + 

":: Studio Manager ::\n" +
"Sam Rivera\n\n" +

":: Creation Team ::\n" +
"Producer:\n" +
" Alex Moreno\n\n" +
"Product Manager:\n" +
" Chris Dalton\n\n" +
"Game Designer:\n" +
" Sam Rivera\n\n" +
"Content Manager:\n" +
" Jamie Ford\n\n" +
"Lead Programmer:\n" +
" Robin Hale\n\n" +
"Programmer:\n" +
" Taylor Brooks\n\n" +
"Tools Lead Programmer:\n" +
" Morgan Reed\n\n" +
"Tools Programmers:\n" +
" Casey Lane, Jordan Price\n\n" +
"Lead Artist:\n" +
" Drew Carter\n\n" +
"Artists:\n" +
" Kim Porter, Pat Quinn\n\n" +
"Sound Engineer:\n" +
" Lee Harper\n\n" +
"Quality Assurance:\n" +
" Dana Fox, Blake Stone, Riley Ward\n\n" +

":: Update Team ::\n" +
"Producer:\n" +
" Avery Cole\n\n" +

"Game Designer:\n" +
" Skyler Grant\n\n" +

"Lead Programmer:\n" +
" Robin Hale\n\n" +

"Programmer:\n" +
" Casey Lane\n\n" +

"Lead Artist:\n" +
" Drew Carter\n\n" +

"Artists:\n" +
" Kim Porter, Jesse Knight\n\n" +

"Sound Engineer:\n" +
" Lee Harper\n\n" +

"Quality Assurance:\n" +
" Dana Fox, Blake Stone\n\n\n" +

"Support Email: support@studio.example\n\n" +

"Developed by DORRITOR PH\n" +
"© 2013 DORRITOR\n\n\n\n\n\n\n\n\n\n" +
"\n\n\n\n\n\n\n\n\n"
;

	//MAIN BUTTONS ARRAY
	//Please maintain sequence
	private const int MAINBTN_PLAY =  0;
	/// <summary>
	/// Slots in mainBtn. Init fills the array in this order and EnableCommonButtons toggles every
	/// slot, so a new main button needs a new index here and a larger array.
	/// </summary>
	private const int MAINBTN_WEAPONS = 1;
	private const int MAINBTN_OPTIONS = 2;
	private const int MAINBTN_FDBK = 3;
	private const int MAINBTN_EXIT = 4;
	private const int MAINBTN_CREDITS = 5;
	private const int MAINBTN_ACH = 6;
	private const int MAINBTN_HISCORES = 7;
    private const int MAINBTN_DORRITOR = 8;

	//AUDIO
	public AudioClip gameButtonClip;
	/// <summary>
	/// Added at runtime by Init for the button click sound, apart from the music AudioSource that
	/// PlayMusic mutes.
	/// </summary>
	private AudioSource m_gameButtonSource;
	
	/// <summary>
	/// True while any dialog is open, so Escape closes dialogs instead of opening the exit dialog.
	/// It is one flag for all dialogs, and each Show*Dialog call overwrites it with its own
	/// argument.
	/// </summary>
	private bool  m_isPopUpDialog;
    /// <summary>
    /// Gates TextLabels. HideDialog clears it, so after a hide the labels are no longer synced each
    /// frame, which is why HideDialog disables the label directly.
    /// </summary>
    private bool  m_showDialogTexts;
	private bool  m_showMoreAppsDialog;
	private bool  m_showRateAppDialog;
	private bool  m_showFeedbackDialog;
	private bool  m_showCreditsDialog;
	
	/// <summary>
	/// Message text that the Show*Dialog methods set. It is copied into a label only when
	/// TextLabels first creates that label.
	/// </summary>
	private string m_msgSendFeedback = " ";
	private string m_msgMoreApps = " ";
	private string m_msgRateApp = " ";
	private string m_msgCredits = " ";
	
	private GameObject m_titleMaterial;
	
	private UILabel m_MoreAppsLabel;
	private UILabel m_RateAppsLabel;	
	private UILabel m_FeedbackAppsLabel;
    /// <summary>
    /// Created lazily by TextLabels the first time credits are shown, so code that runs before that
    /// must check it for null.
    /// </summary>
    private UIAutoScrollLabel m_CreditsLabel;

    private Texture2D[] optionsStateImg = new Texture2D[4];
    private UIButton btnBGM;
    private UIButton btnSFX;

	//MAIN BUTTONS ARRAY
	//Please maintain sequence
	private UIButton[] mainBtn = new UIButton[9];
            
	/// <summary>
	/// Selects the branch in ShowDialog and HideDialog.
	/// </summary>
	public enum DialogType {
        OPTION_DIALOG,
		EXIT_DIALOG,
        FEEDBACK_DIALOG,
        ITEMS_DIALOG,
        MORE_APPS_DIALOG,
        RATE_APP_DIALOG,
        CREDITS_DIALOG,
    }

	/// <summary>
	/// Unity calls this once. Init must run first because ToggleBGMButton, ToggleSFXButton and the
	/// counter dialogs all use the fields it sets.
	/// </summary>
	void Start () {
		Init();
		
		//initial weapon container was all locked. set it to reg. weapon, big knife
		if (PlayerPrefs.GetInt(m_boxWpnBigKnife) == 0 && PlayerPrefs.GetInt(m_boxWpnCottonBud) == 0 &&
			PlayerPrefs.GetInt(m_boxWpnBallpen) == 0 && PlayerPrefs.GetInt(m_boxWpnBalisong) == 0  && 
			PlayerPrefs.GetInt(m_boxWpnPencil) == 0 && PlayerPrefs.GetInt(m_boxWpnToothpick) == 0) {

			PlayerPrefs.SetInt(m_boxWpnBigKnife, 1);
		}

        AdLayoutManager adLayoutManager = AdController.GetInstance().GetAdManager();
        adLayoutManager.DisplayAds();
        adLayoutManager.ChangeAdsPos(81);

        // isBGMMute reads 0 when unset, so music starts unmuted on a first run.
        PlayMusic(PlayerPrefs.GetInt("isBGMMute"));
        
        // Cleared on every main menu start, so it reads 1 only after the tutorial button below
        // sets it.
        PlayerPrefs.SetInt("TutorialFromMM", 0);

        ToggleBGMButton();
        ToggleSFXButton();

        // Either counter can open a dialog right away. Both go through ShowDialog, which needs the
        // mainBtn array from Init.
        RateAppCounter();
        RunCounter();
	}

	/// <summary>
	/// The order matters: button events and Escape change the dialog flags first, so TextLabels
	/// creates or syncs the labels in the same frame.
	/// </summary>
	void Update () {
        HandleButtonEvents();
        HandleNativeButton();
        TextLabels();
	}
	
	/// <summary>
	/// Loads the title texture for the current language, then caches the main buttons, the click
	/// sound source, the option button images and the BGM and SFX buttons.
	/// </summary>
	private void Init() {

        m_titleMaterial = GameObject.Find("Bg_MainmenuTitle");

        string prefix = "Textures/gui/mainmenu/images/fvkz_";
        string lang = LocalizationManager.GetInstance().GetLanguage();

        Texture2D tex = Resources.Load(prefix + lang) as Texture2D;

        // If there is no texture for the exact language code, related codes are folded into one
        // base code. For example, "ZH_TW" becomes "ZH", and an unknown code such as "FR" falls
        // back to "EN" before the second load.
        if (tex == null)
        {
            switch (lang)
            {
                case "HE":
                case "IW":
                    lang = "HE";
                    break;
                case "ZH":
                case "ZH_TW":
                case "ZH_HANT":
                    lang = "ZH";
                    break;
                default:
                    lang = "EN";
                    break;
            }
            tex = Resources.Load(prefix + lang) as Texture2D;
        }

        m_titleMaterial.renderer.material.mainTexture = tex;
		
		//Getting the MAIN buttons
    	mainBtn[MAINBTN_PLAY] = GameObject.Find(m_btnPlay).GetComponent<UIButton>();
		mainBtn[MAINBTN_WEAPONS] = GameObject.Find(m_btnWeapons).GetComponent<UIButton>();
		mainBtn[MAINBTN_OPTIONS] = GameObject.Find(m_btnOptions).GetComponent<UIButton>();
		mainBtn[MAINBTN_FDBK] = GameObject.Find(m_btnSendFeedback).GetComponent<UIButton>();
		mainBtn[MAINBTN_EXIT] = GameObject.Find(m_btnExit).GetComponent<UIButton>();
	    mainBtn[MAINBTN_CREDITS] = GameObject.Find(m_btnCredits).GetComponent<UIButton>();
		mainBtn[MAINBTN_ACH] = GameObject.Find(m_btnAchievements).GetComponent<UIButton>();
		mainBtn[MAINBTN_HISCORES] = GameObject.Find(m_btnLeaderboards).GetComponent<UIButton>();
        mainBtn[MAINBTN_DORRITOR] = GameObject.Find(m_btnMoreGames).GetComponent<UIButton>();
		
		m_gameButtonSource = gameObject.AddComponent<AudioSource>();
		m_gameButtonSource.clip = gameButtonClip;
		m_gameButtonSource.volume = 0.2f;
		// A pan level of 0 makes the click sound fully 2D, so its volume does not depend on where
		// the object sits in the scene.
		m_gameButtonSource.panLevel = 0.0f;
		m_gameButtonSource.playOnAwake = false;

        string prefixImg = "Textures/gui/optionsmenu/";
        optionsStateImg[BGM_ENABLE] = Resources.Load(prefixImg + "buttons/btn_music_hit") as Texture2D;
        optionsStateImg[BGM_DISABLE] = Resources.Load(prefixImg + "buttons/btn_music") as Texture2D;
        optionsStateImg[SFX_ENABLE] = Resources.Load(prefixImg + "buttons/btn_sound_hit") as Texture2D ;
        optionsStateImg[SFX_DISABLE] = Resources.Load(prefixImg + "buttons/btn_sound") as Texture2D;

        btnBGM = GameObject.Find(m_btnBgm).GetComponent<UIButton>();
        btnSFX = GameObject.Find(m_btnSfx).GetComponent<UIButton>();
    }

    private void QuitGame() {
        Application.Quit();
    }

    private void RunCounter()
    {

        // The dialog shows only when the stored count is exactly 3. Raising it to 4 and saving at
        // once stops this check from matching again on later starts.
        if (PlayerPrefs.GetInt("runCounter") == 3)
        {
            PlayerPrefs.SetInt("runCounter", PlayerPrefs.GetInt("runCounter", 0) + 1);
            PlayerPrefs.Save();

            ShowDialog(DialogType.MORE_APPS_DIALOG);
        }
    }

	private void RateAppCounter()
	{
		
		// The prompt shows only when the counter is exactly 5. The dialog's buttons later set it
		// to 0 (Later) or 200 (No or Yes), and neither value equals 5.
		if(PlayerPrefs.GetInt("rateAppCounter") == 5 && PlayerPrefs.GetInt("rateAppCounter") < 100)
        {      
            ShowDialog(DialogType.RATE_APP_DIALOG);
		}
	}

    /// <summary>
    /// Any value other than 1, including a missing key, counts as music on. The hit state holds the
    /// opposite image to the normal one. For example, with isBGMMute at 0, normal shows
    /// btn_music_hit and hit shows btn_music.
    /// </summary>
    private void ToggleBGMButton()
    {

        if (PlayerPrefs.GetInt("isBGMMute") != 1)
        {
            btnBGM.Display = optionsStateImg[BGM_ENABLE];
            btnBGM.normalState = optionsStateImg[BGM_ENABLE];
            btnBGM.hitState = optionsStateImg[BGM_DISABLE];
        } 
        else
        {
            btnBGM.Display = optionsStateImg[BGM_DISABLE];
            btnBGM.normalState = optionsStateImg[BGM_DISABLE];
            btnBGM.hitState = optionsStateImg[BGM_ENABLE];
        }
    }

    /// <summary>
    /// Same scheme as ToggleBGMButton, using isSFXMute and the two sound images.
    /// </summary>
    private void ToggleSFXButton()
    {
        
        if (PlayerPrefs.GetInt("isSFXMute") != 1)
        {
            btnSFX.Display = optionsStateImg[SFX_ENABLE];
            btnSFX.normalState = optionsStateImg[SFX_ENABLE];
            btnSFX.hitState = optionsStateImg[SFX_DISABLE];
        }
        else
        {
            btnSFX.Display = optionsStateImg[SFX_DISABLE];
            btnSFX.normalState = optionsStateImg[SFX_DISABLE];
            btnSFX.hitState = optionsStateImg[SFX_ENABLE];
        }
    }

    /// <summary>
    /// Turns off the main buttons, then opens the requested dialog. The dialogs that show text also
    /// raise m_showDialogTexts and their own flag, so TextLabels will create or enable their label
    /// on the next pass.
    /// </summary>
    private void ShowDialog(DialogType pDialogType) {
        EnableCommonButtons(false);
        
        switch (pDialogType) { 
            case DialogType.EXIT_DIALOG: 
                ShowExitDialog(true);
	            break; 
            case DialogType.OPTION_DIALOG:
                ShowOptionsDialog(true);
	            break;
            case DialogType.FEEDBACK_DIALOG:
                m_showDialogTexts = true;
				m_showFeedbackDialog = true;
                ShowFeedbackDialog(true);
	            break;
            case DialogType.ITEMS_DIALOG:
		        ShowItemsDialog(true);
	            break;
		    case DialogType.MORE_APPS_DIALOG:
                m_showDialogTexts = true;
				m_showMoreAppsDialog = true;
		        ShowMoreAppsDialog(true);
	            break;
		    case DialogType.RATE_APP_DIALOG:
                m_showDialogTexts = true;
				m_showRateAppDialog = true;
		        ShowRateAppDialog(true);
	            break;
		    case DialogType.CREDITS_DIALOG:
                // The credits label may not exist yet. If it is null, TextLabels creates it later
                // and sets isShowing itself.
                if(m_CreditsLabel != null)
                {
                   m_CreditsLabel.isShowing = true;
                    
                }
                m_showDialogTexts = true;
		        m_showCreditsDialog = true;
                ShowCreditsDialog(true);
                break;
	        default: 
		       break;
        }
    }
    
    /// <summary>
    /// Turns the main buttons back on, then hides the dialog. For the text dialogs it disables the
    /// label directly, because m_showDialogTexts is cleared at the end and TextLabels stops syncing
    /// the labels.
    /// </summary>
    private void HideDialog(DialogType pDialogType) {
	    EnableCommonButtons(true);
	    
	    switch (pDialogType) { 
            case DialogType.EXIT_DIALOG: 
                ShowExitDialog(false);
                break; 
            case DialogType.OPTION_DIALOG:
                ShowOptionsDialog(false);
                break;
            case DialogType.FEEDBACK_DIALOG:
				m_showFeedbackDialog = false;
				m_FeedbackAppsLabel.enabled = false;
                ShowFeedbackDialog(false);
                break;
            case DialogType.ITEMS_DIALOG:
                ShowItemsDialog(false);
                break;
            case DialogType.MORE_APPS_DIALOG:
				m_showMoreAppsDialog = false;
                m_MoreAppsLabel.enabled = false;
                ShowMoreAppsDialog(false);
                break;
            case DialogType.RATE_APP_DIALOG:
				m_showRateAppDialog = false;
                m_RateAppsLabel.enabled = false;
                ShowRateAppDialog(false);
                break;
            case DialogType.CREDITS_DIALOG:
				m_CreditsLabel.isShowing = false;
		        m_showCreditsDialog = false;
                ShowCreditsDialog(false);
                break;
            default: 
                break;
        }
		
		m_showDialogTexts = false;
    }
    
    /// <summary>
    /// Opens the Android email composer through the Etcetera plugin, with a fixed recipient and
    /// subject and an empty body.
    /// </summary>
    private void ShowEmailComposer()
    {
		EtceteraAndroid.showEmailComposer( "support@studio.example", "User Feedback: Finger Vs Knife 3D: Zombie Edition", string.Empty, true );

    }		

	private void MoreAppsFeatured()
	{
        Application.OpenURL("http://apps.example/featured.php");
	}

	private void MoreApps()
	{
        Application.OpenURL("https://play.google.com/store/apps/developer?id=DORRITOR+play");
	}
	
	private void RateApp()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.tacotyph.games.zombievsknife");
	}	
	
	/// <summary>
	/// Takes at most one UI event per frame. The event's param is treated as an object array whose
	/// first item is the button name. The click sound plays for every event before the switch, even
	/// for names that match no case.
	/// </summary>
	private void HandleButtonEvents() {
        UIEvent uiEvent = UIManager.GetInstance().getEvent();
        
	    if (uiEvent != null) {
            object[] arrObj = uiEvent.param as object[];
			PlayButtonSound(); //Common sfx when button pressed
			
            switch (arrObj[0].ToString()) {
                case m_btnPlay: //Play game
                    // A forced garbage collection runs before each async scene load in this
                    // switch.
                    System.GC.Collect();
                    // isFirstRun reads 0 when the key was never set, so the first Play goes to the
                    // tutorial scene.
                    if (PlayerPrefs.GetInt("isFirstRun") == 0)
                    {                        
                        Application.LoadLevelAsync("Tutorial");
                    }
                    else
                    {
                        Application.LoadLevelAsync("ZombieScene");
                    }                    
                break;
                case m_btnGameHall: //More games from DORRITOR
				
				// With no server connection, a toast is shown instead of opening the game hall.
				if(NetworkHTTPInterface.isConnectedToServer == false)
				{	
					EtceteraAndroid.showToast("No Internet Connection",false);
				}	
				else				
					GameHall.GetInstance().showHall();
				break;
                case m_btnOptions: //Options here..
                    ShowDialog(DialogType.OPTION_DIALOG);
                break;
                case m_btnOptionsClose:
                    HideDialog(DialogType.OPTION_DIALOG);
                break;
                case m_btnBgm:
                    // Flips between 0 and 1. Any other stored value becomes 0, which means
                    // unmuted.
                    PlayerPrefs.SetInt("isBGMMute", PlayerPrefs.GetInt("isBGMMute") == 0 ? 1 : 0);
                    PlayMusic(PlayerPrefs.GetInt("isBGMMute"));
                    ToggleBGMButton();
                break;
                case m_btnSfx:
                    PlayerPrefs.SetInt("isSFXMute", PlayerPrefs.GetInt("isSFXMute") == 0 ? 1 : 0);
                    ToggleSFXButton();
                break;
                case m_btnSendFeedback: //Send Feedback here..
                    ShowDialog(DialogType.FEEDBACK_DIALOG);
                break;				
                case m_btnSendFeedbackNo:
                    HideDialog(DialogType.FEEDBACK_DIALOG);
                break;                      
                case m_btnSendFeedbackYes:
                    ShowEmailComposer();
                break;
                case m_btnMoreAppsNo:
                    HideDialog(DialogType.MORE_APPS_DIALOG);
                break;    
                case m_btnMoreAppsYes:
                    HideDialog(DialogType.MORE_APPS_DIALOG);
					MoreAppsFeatured();
                break;
                case m_btnRateAppLater:
                    // Resetting to 0 leaves the prompt off until the counter reaches exactly 5
                    // again.
                    PlayerPrefs.SetInt("rateAppCounter", 0);
                    HideDialog(DialogType.RATE_APP_DIALOG);
                break;
                case m_btnRateAppNo:
                    // 200 is a value other than 5, so RateAppCounter will not show the prompt
                    // while it stays there.
                    PlayerPrefs.SetInt("rateAppCounter", 200);
                    HideDialog(DialogType.RATE_APP_DIALOG);
                break;
                case m_btnRateAppYes:
                    PlayerPrefs.SetInt("rateAppCounter", 200);
                    HideDialog(DialogType.RATE_APP_DIALOG);
                    RateApp();
                break;
                case m_btnExit: //Exit app dialog here..
                    ShowDialog(DialogType.EXIT_DIALOG);                    
                break;
                case m_btnExitNo:
                    HideDialog(DialogType.EXIT_DIALOG); 
                break;					
                case m_btnExitYes:
                    QuitGame();
                 break;
                case m_btnWeapons:
                    ShowDialog(DialogType.ITEMS_DIALOG);
                break;
                case m_btnWeaponsClose:
	               	HideDialog(DialogType.ITEMS_DIALOG);
                break;                	
				case m_btnAchievements:
                    System.GC.Collect();
                    Application.LoadLevelAsync("Achievements");
                break;
				case m_btnLeaderboards:
                    System.GC.Collect();
                    Application.LoadLevelAsync("Leaderboards");
                break;				
                case m_btnCredits:
                    ShowDialog(DialogType.CREDITS_DIALOG);
                break;                	
                case m_btnCreditsYes:
	               	HideDialog(DialogType.CREDITS_DIALOG);
                break;                	
                case m_btnTutorial:
	                // Set so the tutorial scene can tell it was opened from the options menu,
	                // unlike the first-run path from Play.
	                PlayerPrefs.SetInt("TutorialFromMM", 1);
	                System.GC.Collect();
	               	Application.LoadLevelAsync("Tutorial");
                break;  
                default:
                    break;
                }
            }
	}
	
	/// <summary>
	/// The named object must exist in the scene. If Find returns null, reading .renderer throws.
	/// </summary>
	private void EnableRenderer(string objectName, bool isEnabled) {
		GameObject.Find(objectName).renderer.enabled = isEnabled;
	}
	
	/// <summary>
	/// Handles the Android back key, which Unity reports as Escape. With a dialog open, it closes
	/// every dialog. Otherwise it opens the exit dialog.
	/// </summary>
	private void HandleNativeButton() {
		if ( Input.GetKeyDown( KeyCode.Escape)) {
			
			if (m_isPopUpDialog) { //This is a dialog
			
				// The text dialogs go through HideDialog so their labels are disabled too. Items,
				// exit and options only need their renderers turned off, so they are hidden every
				// time, open or not.
				if (m_showCreditsDialog) {
					HideDialog( DialogType.CREDITS_DIALOG );
					m_showCreditsDialog = false;
				}

				if (m_showFeedbackDialog) {
					HideDialog( DialogType.FEEDBACK_DIALOG );
					m_showFeedbackDialog = false;
				}
			
				if (m_showMoreAppsDialog) {
					HideDialog(DialogType.MORE_APPS_DIALOG);
					m_showMoreAppsDialog = false;
				}	

				ShowItemsDialog(false);
				ShowExitDialog(false); 				
				ShowOptionsDialog(false);
				
				if (m_showRateAppDialog) {
					// If the rate dialog is really on screen, back counts as "No" and the prompt
					// is suppressed with 200.
					if (GameObject.Find(m_bgRateApp).renderer.enabled) {
						PlayerPrefs.SetInt("rateAppCounter", 200);
					}				
					
					HideDialog(DialogType.RATE_APP_DIALOG);
					m_showRateAppDialog = false;
				}
				
				ShowRateAppDialog(false);
				m_showDialogTexts = false;			
			} else {
				// Calls ShowExitDialog directly rather than ShowDialog. ShowExitDialog still turns
				// off the main buttons itself.
				ShowExitDialog(true);	
			}		
		}
	}
	
	/// <summary>
	/// Sets every slot of mainBtn, so all nine must have been filled by Init before any dialog
	/// opens or closes.
	/// </summary>
	private void EnableCommonButtons(bool isEnabled) {
		
		mainBtn[MAINBTN_PLAY].enabled = isEnabled;
		mainBtn[MAINBTN_WEAPONS].enabled = isEnabled;
		mainBtn[MAINBTN_OPTIONS].enabled = isEnabled;
		mainBtn[MAINBTN_FDBK].enabled = isEnabled;
		mainBtn[MAINBTN_EXIT].enabled = isEnabled;
		mainBtn[MAINBTN_CREDITS].enabled = isEnabled;
		mainBtn[MAINBTN_ACH].enabled = isEnabled;
		mainBtn[MAINBTN_HISCORES].enabled = isEnabled;
        mainBtn[MAINBTN_DORRITOR].enabled = isEnabled;
	}
	
	private void ShowFeedbackDialog(bool isGoingToShow) {
	   EnableCommonButtons(!isGoingToShow);
	   EnableRenderer(m_bgSendFeedback, isGoingToShow);
	   EnableRenderer(m_btnSendFeedbackNo, isGoingToShow);
	   EnableRenderer(m_btnSendFeedbackYes, isGoingToShow);
        
       // The localized message is read here. The label takes it only when TextLabels first creates
       // the label, so later shows keep the first text.
       m_msgSendFeedback = isGoingToShow? Game.GetLocalizationManager().GetString(LocalizationManager.MSG_FEEDBACK): string.Empty;
		m_isPopUpDialog = isGoingToShow;
    }
	
	/// <summary>
	/// Unlike the other dialogs, this one does not toggle the main buttons. ShowDialog, HideDialog
	/// and TextLabels handle that.
	/// </summary>
	private void ShowMoreAppsDialog(bool isGoingToShow) {
	   EnableRenderer(m_bgMoreApps, isGoingToShow);
	   EnableRenderer(m_btnMoreAppsNo, isGoingToShow);
	   EnableRenderer(m_btnMoreAppsYes, isGoingToShow);
	   
	    m_msgMoreApps = isGoingToShow? Game.GetLocalizationManager().GetString(LocalizationManager.MSG_MOREAPPS): string.Empty;
		m_isPopUpDialog = isGoingToShow;
    }

	private void ShowRateAppDialog(bool isGoingToShow) {
	   EnableRenderer(m_bgRateApp, isGoingToShow);
	   EnableRenderer(m_btnRateAppNo, isGoingToShow);
	   EnableRenderer(m_btnRateAppYes, isGoingToShow);
	   EnableRenderer(m_btnRateAppLater, isGoingToShow);
	   
	    m_msgRateApp = isGoingToShow? Game.GetLocalizationManager().GetString(LocalizationManager.MSG_RATEAPP): string.Empty;
		m_isPopUpDialog = isGoingToShow;
    }
    
	/// <summary>
	/// The tutorial button lives inside the options dialog, so its renderer goes on and off with
	/// the dialog.
	/// </summary>
	private void ShowOptionsDialog(bool isGoingToShow) {
	   EnableCommonButtons(!isGoingToShow); 
	   EnableRenderer(m_bgOptions, isGoingToShow);
	   EnableRenderer(m_btnOptionsClose, isGoingToShow);
	   EnableRenderer(m_btnBgm, isGoingToShow);
	   EnableRenderer(m_btnSfx, isGoingToShow);
       EnableRenderer(m_btnTutorial, isGoingToShow);
	   m_isPopUpDialog = isGoingToShow;
    }
    
	private void ShowExitDialog(bool isGoingToShow) {
	   EnableCommonButtons(!isGoingToShow);
	   EnableRenderer(m_bgExit, isGoingToShow);
	   EnableRenderer(m_btnExitNo, isGoingToShow);
	   EnableRenderer(m_btnExitYes, isGoingToShow);
	   m_isPopUpDialog = isGoingToShow;
    }
	
	private void ShowCreditsDialog(bool isGoingToShow) {
	   EnableCommonButtons(!isGoingToShow);
	   EnableRenderer(m_bgCredits, isGoingToShow);
	   EnableRenderer(m_btnCreditsYes, isGoingToShow);
       if (m_CreditsLabel != null)
       {
           m_CreditsLabel.isShowing = isGoingToShow;
       }
       // The credits text is set only while showing. TextLabels copies it into the scrolling label
       // on first creation.
       m_msgCredits = isGoingToShow ? CREDITS_CONTENT : string.Empty;                  

        m_isPopUpDialog = isGoingToShow;
    }
	
	
	private void ShowItemsDialog(bool isGoingToShow) {
	   EnableCommonButtons(!isGoingToShow);
	   EnableRenderer(m_bgWeapons, isGoingToShow);
	   EnableRenderer(m_btnWeaponsClose, isGoingToShow);
	   
	   //Items are independent of the dialog, always show only what can be seen
	   EnableRenderer(m_boxWpnBigKnife, isGoingToShow);
	   EnableRenderer(m_boxWpnCottonBud, isGoingToShow);
	   EnableRenderer(m_boxWpnToothpick, isGoingToShow);
	   EnableRenderer(m_boxWpnBallpen, isGoingToShow);
	   EnableRenderer(m_boxWpnPencil, isGoingToShow);
	   EnableRenderer(m_boxWpnBalisong, isGoingToShow);
	   
	   // The lock key is the achievement enum's name, made by string concatenation. Each weapon's
	   // lock depends on a different achievement, such as the cotton bud on KNIFEPOINT. When
	   // hiding, only the locks of unearned achievements are touched.
	   if ( PlayerPrefs.GetInt( "" + AchievementScript.Achievements.KNIFEPOINT ) != 1) {
		   EnableRenderer(m_boxWpnCottonBudLock, isGoingToShow);
     	}

   	    if ( PlayerPrefs.GetInt( "" + AchievementScript.Achievements.TICKLISH ) != 1) {
		   EnableRenderer(m_boxWpnToothpickLock, isGoingToShow);
     	}

 		if ( PlayerPrefs.GetInt( "" + AchievementScript.Achievements.NOTOOTHDECAY ) != 1) {
		   EnableRenderer(m_boxWpnBallpenLock, isGoingToShow);
     	}

	 	if ( PlayerPrefs.GetInt( "" + AchievementScript.Achievements.PENPRICK ) != 1) {
		   EnableRenderer(m_boxWpnPencilLock, isGoingToShow);
     	}

        if (PlayerPrefs.GetInt("" + AchievementScript.Achievements.PENCILPUSHER) != 1)
        {
            EnableRenderer(m_boxWpnBalisongLock, isGoingToShow);
        }
	   	   
	   // The ItemManager component is enabled only while the weapons dialog is open.
	   GameObject.Find("ItemManager").GetComponent<ItemManager>().enabled = isGoingToShow;
	   
	   m_isPopUpDialog = isGoingToShow;
    }
    
	/// <summary>
	/// Runs every frame while m_showDialogTexts is set. It first matches each existing label to its
	/// dialog flag. Then it creates any label whose dialog is flagged but has no label yet, and
	/// fills in its font, text, alignment and colour.
	/// </summary>
	private void TextLabels() {
		if (!m_showDialogTexts)
		    return;
        
		if (m_FeedbackAppsLabel != null) {
			m_FeedbackAppsLabel.enabled = m_showFeedbackDialog;
		}
		if (m_MoreAppsLabel != null) {
			m_MoreAppsLabel.enabled = m_showMoreAppsDialog;
		}
		if (m_RateAppsLabel != null) {
			m_RateAppsLabel.enabled = m_showRateAppDialog;
		}
		if (m_CreditsLabel != null) {
			m_CreditsLabel.isShowing = m_showCreditsDialog;
		}	
        
		//Create if does not exist
		string lang = Game.GetLocalizationManager().GetLanguage();

		if (m_FeedbackAppsLabel == null && m_showFeedbackDialog) { //Not false
            m_FeedbackAppsLabel = GetUILabel(m_labelSendFeedbackDir);
            // English uses a typewriter font. Other languages use a Unicode font so that non-Latin
            // text can be drawn.
            m_FeedbackAppsLabel.font = lang == "EN" ? "typewriter22" : "ARIALUNI23";
            m_FeedbackAppsLabel.Value = m_msgSendFeedback;
            m_FeedbackAppsLabel.alignment = TextAnchor.MiddleCenter;
            m_FeedbackAppsLabel.fontColor = Color.black;
		} 

		if (m_MoreAppsLabel == null && m_showMoreAppsDialog) { //Not false
			// Turns the main buttons off again when the label is first created, in case the dialog
			// opened without ShowDialog having done so.
			EnableCommonButtons(false);
			m_MoreAppsLabel = GetUILabel(m_labelMoreAppsDir);
            m_MoreAppsLabel.font = lang == "EN" ? "typewriter34" : "ARIALUNI23";
            m_MoreAppsLabel.Value = m_msgMoreApps;
            m_MoreAppsLabel.alignment = TextAnchor.MiddleCenter;
            m_MoreAppsLabel.fontColor = Color.black;
		} 

		if (m_RateAppsLabel == null && m_showRateAppDialog) { //Not false
			EnableCommonButtons(false);						
			m_RateAppsLabel = GetUILabel(m_labelRateAppDir);
            m_RateAppsLabel.font = lang == "EN" ? "typewriter22" : "ARIALUNI23";
            m_RateAppsLabel.Value = m_msgRateApp;	
            m_RateAppsLabel.alignment = TextAnchor.MiddleCenter;
            m_RateAppsLabel.fontColor = Color.black;
		} 
		
		// The credits use the scrolling label type. isShowing is set right away so it starts
		// scrolling in the frame it is created.
		if (m_CreditsLabel == null && m_showCreditsDialog) { //Not false
			m_CreditsLabel = GetUIScrollingLabel(m_labelCreditsDir);
		    m_CreditsLabel.isShowing = true;
		    m_CreditsLabel.font = "greenfuz25";
            m_CreditsLabel.Value = m_msgCredits;
            m_CreditsLabel.alignment = TextAnchor.MiddleCenter;
            m_CreditsLabel.fontColor = Color.black;
		}
    }
    
	/// <summary>
	/// Looks up a control by its path in the UI manager's controls collection.
	/// </summary>
	private UILabel GetUILabel(string p_dir) {
		return Game.GetUIManager().controls[p_dir];
    }

    private UIAutoScrollLabel GetUIScrollingLabel(string p_dir) {
        // Uses "as", so the result is null if the control at that path is not a UIAutoScrollLabel.
        return Game.GetUIManager().controls[p_dir] as UIAutoScrollLabel;
    }

	private void PlayButtonSound() {
		// Plays only when isSFXMute is exactly 0. An unset key also reads 0.
		if (PlayerPrefs.GetInt("isSFXMute") == 0) {
			m_gameButtonSource.Play();
		}
	}

    /// <summary>
    /// Mutes or unmutes the AudioSource that GetComponent returns on this object. 0 means unmuted
    /// and any other value means muted.
    /// </summary>
    private void PlayMusic(int isMute)
    {
        if (isMute == 0)
        {
            GetComponent<AudioSource>().mute = false;

        } else
        {
            GetComponent<AudioSource>().mute = true;
        }

    }
    
}
