/*
 * Runs one round of a Unity game in which a weapon strikes between the fingers of a zombie hand on
 * a table, and handles its HUD, pause menu and game-over screens. Awake calls Init, which finds
 * scene objects, picks a random hand and background, and zeroes the counters. Each frame,
 * HandleButtons reacts to UI events and Escape, then CheckUserInput turns a click into a weapon
 * strike. Most state is static so that public static entry points such as SetScore, CheckMiss, the
 * finger score setters and GameOver can work without an instance reference, which means Init must
 * run before any of them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CoreScript : MonoBehaviour
{
	/// <summary>
	/// Indices into the five-element finger renderer arrays. ShowRandomHand and ResetGame use them
	/// to reach all five entries.
	/// </summary>
	private const int PINKY = 0;
	private const int RING = 1;
	private const int MIDDLE = 2;
	private const int INDEX = 3;
	private const int THUMB = 4;
	
	/// <summary>
	/// Resources folder prefix; BackgroundLoader appends a file name to it.
	/// </summary>
	private const string PATH_BGTABLE = "Textures/gameplay/table/";
	
	/// <summary>
	/// Slots in bgTextures. RandomBackground pairs slot 0 with morgueHUD and slot 1 with graveHUD.
	/// </summary>
	private const int BG_MORGUE = 0;
	private const int BG_GRAVE = 1;
	
	/// <summary>
	/// Cap for each per-finger hit counter. The cut-finger animation fires once, when a counter
	/// first reaches this value, and later hits on that finger are ignored.
	/// </summary>
	private const int MAX_FINGER_HIT = 15;
	
	/// <summary>
	/// Indices into graveHUD and morgueHUD: the score box texture and the pause menu texture.
	/// </summary>
	private const int BG_SCORE = 0;
	private const int BG_IGMMENU = 1;

	/// <summary>
	/// Drives what Escape does in HandleButtons.
	/// </summary>
	public enum ScreenState
	{
		Gameplay,
		Fail,
		NameInput
	}
	public GameObject blood;
	public GameObject uiScore;
	public GameObject uiScoreShadow;
	public GameObject woodStab;
		
	public static int score = 0;

	/// <summary>
	/// CheckUserInput resets this to 0 on every accepted click, and CheckMiss increments it. The
	/// game ends on the second CheckMiss after a click: 0 to 1 is tolerated, 1 to 2 calls GameOver.
	/// </summary>
	public static int missCounter = 0;
	/// <summary>
	/// While true, CheckUserInput ignores clicks and OnApplicationPause does nothing.
	/// </summary>
	public static bool isLose = false;
	public static bool isMaleHand = false;
	public static ScreenState HUDState {get; set;}

	public static string currWeapon;

	/// <summary>
	/// Filled by GetRenderers in the order of its name arrays, not in the order of the finger
	/// constants.
	/// </summary>
	private static SkinnedMeshRenderer[] femaleFingersRenderer = new SkinnedMeshRenderer[5];
	private static SkinnedMeshRenderer[] maleFingersRenderer = new SkinnedMeshRenderer[5];

	private static WeaponController weaponController;
	private static AnimationController animController;

	private static SoundManager soundManager;

	private static AchievementScript achievement;

	/// <summary>
	/// Flipped by ShowDropdownMenu. While true, clicks do not strike.
	/// </summary>
	private static bool isDropdownVisible = false;

	/// <summary>
	/// Set by Awake and ResetGame, and cleared by Btn_Reset just before ResetGame.
	/// OnApplicationPause acts only while it is true.
	/// </summary>
	private static bool m_gameStart = false;
	
	/// <summary>
	/// Static copies of the inspector prefabs, so static methods can instantiate them.
	/// </summary>
	private static GameObject s_blood;
	private static GameObject s_woodStab;

	private static GameObject femaleHandObj;
	private static GameObject maleHandObj;
	private static SkinnedMeshRenderer femaleHandRenderer;
	private static SkinnedMeshRenderer maleHandRenderer;

	private static Texture[] graveHUD = new Texture[2];
	private static Texture[] morgueHUD = new Texture[2];

	/// <summary>
	/// Per-finger hit counts, each capped at MAX_FINGER_HIT.
	/// </summary>
	private static int m_pinkyStabCtr = 0;
	private static int m_ringStabCtr = 0;
	private static int m_middleStabCtr = 0;
	private static int m_indexStabCtr = 0;
	private static int m_thumbStabCtr = 0;

	/// <summary>
	/// Holds four slots, but only BG_MORGUE and BG_GRAVE are ever loaded.
	/// </summary>
	private Texture[] bgTextures = new Texture[4];

	private string strObjHand;
	/// <summary>
	/// Screen-pixel thresholds set in Init. A click whose x and y both exceed them, which is the
	/// top-right corner because mouse y counts from the bottom, is ignored. At 1280x720, clicks
	/// with x &gt; 1088 and y &gt; 540 are skipped.
	/// </summary>
	private float m_ignoredCornerLeft;
	private float m_ignoredCornerBottom;
	private static Transform m_fingersColliderGrp;
	private static Transform m_tableHitColliderGrp;
	private static Transform m_spacesColliderGrp;
	private static GameObject m_tableBg;
	private static GameObject m_bgScore;
	private static GameObject m_bgPauseMenu;
	private static GameObject m_btnSlideUp;
	private static GameObject m_btnPause;
	private static GameObject m_btnIGMReset;
	private static GameObject m_btnIGMHome;
	
	private static TextMesh m_scoreTextHUD;
	private static TextMesh m_scoreShadowTextHUD;
	private static TextMesh m_scoreTextGameOver;
	private static TextMesh m_scoreShadowTextGameOver;

	private static NameInput m_nameInputCore;
	private GameObject m_fingersCollider;
	/// <summary>
	/// Makes GameOver run its body only once per round. Init and ResetGame clear it.
	/// </summary>
	private static bool m_gameOverLockMethod = false;
	private UIEvent m_uiEvent;
	/// <summary>
	/// Lets static GameOver start a coroutine on this component.
	/// </summary>
	private static MonoBehaviour m_instance;

	/// <summary>
	/// Init must come first, because SetTextScore writes to TextMesh references that Init assigns.
	/// </summary>
	private void Awake()
	{
		Init();
		SetTextScore(0);
		m_gameStart = true;
	}

	/// <summary>
	/// Buttons are handled before input, so a UI event read this frame makes CheckUserInput skip
	/// the click that caused it.
	/// </summary>
	private void Update()
	{
		HandleButtons();
		CheckUserInput();
	}

	/// <summary>
	/// During an active round, opens the pause menu at once. It places items directly instead of
	/// tweening, and marks the dropdown visible so the next toggle closes it.
	/// </summary>
	private void OnApplicationPause()
	{
		if(m_gameStart && !isLose)
		{
			weaponController.PauseMotion();
			m_bgPauseMenu.transform.position = new Vector3(1.4f,-8999.5f,1);
			m_btnIGMHome.transform.position =new Vector3(1.4f,-8999.25f,0.7f);
			m_btnIGMReset.transform.position = new Vector3(1.4f,-8999.6f,0.7f);
			m_btnPause.transform.position = new Vector3(1.4f,-8999.9f,0.7f);
			m_btnSlideUp.transform.position = new Vector3(1.4f,-8999.9f,0.7f);
			ShowDimMask(true);
			EnableDropdownMenu(true);
			// As in the open branch of ShowDropdownMenu, Pause is hidden and SlideUp stays
			// visible.
			m_btnPause.renderer.enabled = false;
			isDropdownVisible = true;
		}      
	}

	/// <summary>
	/// Ends the round: shakes the screen, stops the music, plays the game-over sound, freezes the
	/// weapon, hides the HUD score, switches off all collider spaces, dims the screen and hides the
	/// pause menu. The debriefing popup follows after a delay.
	/// </summary>
	public static void GameOver()
	{
		if(m_gameOverLockMethod)
			return;
		ShakeScreenEffect.Shake();
		soundManager.PauseBGM();
		soundManager.PlayGameOverSfx();
		m_gameOverLockMethod = true;
		weaponController.PauseMotion();
		isLose = true;
		GameObject.Find("BG Score").renderer.enabled = false;
		GameObject.Find("UI Score").renderer.enabled = false;
		GameObject.Find("UI Score Shadow").renderer.enabled = false;
		// EnableColliders first turns off all space colliders and sets up the finger and table
		// colliders. The next call then leaves the active hand's space colliders off as well.
		EnableColliders();
		EnableChanceFingerColliders(false);
		ShowDimMask(true);
		EnableDropdownMenu(false);
		m_instance.StartCoroutine(DelayDebriefingPopup());
	}

	/// <summary>
	/// Waits 1.5 seconds so the shake and sound play before the popup appears.
	/// </summary>
	private static IEnumerator DelayDebriefingPopup()
	{
		yield return new WaitForSeconds(1.5f);
		SetupDebriefingPopup();
	}

	/// <summary>
	/// Pads the score to two digits, for example 7 becomes "07" and 12 stays "12". A score above 0
	/// that HighScore accepts opens the name-input panel. Any other score shows the fail image and
	/// the end buttons.
	/// </summary>
	private static void SetupDebriefingPopup()
	{
		//Score
		if(score<10)
		{
			m_scoreTextGameOver.text = "0"+score;
			m_scoreShadowTextGameOver.text = "0"+score;
		}
		else
		{
			m_scoreTextGameOver.text = ""+score;
			m_scoreShadowTextGameOver.text = ""+score;
		}

		if(score>0 && HighScore.Instance.IsFinalScoreValid(score))
		{
			MoveUITo("UI Score GameOver",-8999.58f);
			MoveUITo("UI Score GameOver Shadow",-8999.58f);
			EnableRenderer("Bg_GameOver",false);
			//Identify user has achieve high score
			if(!m_nameInputCore.enabled)
				m_nameInputCore.enabled = true;
			EnableRenderer("Bg_Inputname",true);
			EnableRenderer("Btn_Accept",true);
			EnableRenderer("Btn_Down_Arrow",true);
			EnableRenderer("Btn_Left_Arrow",true);
			EnableRenderer("Btn_Right_Arrow",true);
			EnableRenderer("Btn_Up_Arrow",true);
			EnableRenderer("LetterBox1",true);
			EnableRenderer("LetterBox2",true);
			EnableRenderer("LetterBox3",true);
			EnableRenderer("LetterBox4",true);
			EnableRenderer("LetterBox5",true);
			HUDState = ScreenState.NameInput;
		}
		else
		{
			EnableRenderer("HighScoreText",false);
			EnableRenderer("HighScoreTextShadow",false);
			EnableRenderer("Img_Fail",true);
			MoveUITo("Img_Fail",-8999.5f);
			// Also sets HUDState to Fail. HUDState was still Gameplay here, so the high-score text
			// stays hidden.
			MoveGameOverBtn();
		}
		EnableRenderer("UI Score GameOver",true);
		EnableRenderer("UI Score GameOver Shadow",true);
		GameObject.Find("BG Score").renderer.enabled = false;
		GameObject.Find("UI Score").renderer.enabled = false;
		GameObject.Find("UI Score Shadow").renderer.enabled = false;

		// Removes the animation component from the active hand. Init and ResetGame add one back if
		// it is missing.
		if(isMaleHand)
		{
			Destroy(maleHandObj.GetComponent<AnimationController>());
		}
		else
		{
			Destroy(femaleHandObj.GetComponent<AnimationController>());
		}
	}

	/// <summary>
	/// Leaves the name-input panel, or shows the fail layout directly: it tweens the buttons and
	/// the score into view and hides every input control. High-score text is shown only if HUDState
	/// was NameInput on entry, because HUDState is set to Fail at the end.
	/// </summary>
	public static void MoveGameOverBtn()
	{
		EnableRenderer("Btn_Home",true);
		EnableRenderer("Btn_Reset_Fail",true);
		//Buttons shoot out
		MoveUITo("Btn_Home",-9000.45f);
		MoveUITo("Btn_Reset_Fail",-9000.45f);
		MoveUITo("HighScoreText",-8999.5f);
		MoveUITo("HighScoreTextShadow",-8999.5f);
		MoveUITo("UI Score GameOver",-9000f);
		MoveUITo("UI Score GameOver Shadow",-9000f);
		MoveUITo("Bg_GameOver",-9000f);
		EnableRenderer("Bg_GameOver",true);
		EnableRenderer("HighScoreText",HUDState==ScreenState.NameInput);
		EnableRenderer("HighScoreTextShadow",HUDState==ScreenState.NameInput);
		EnableRenderer("Bg_Inputname",false);
		EnableRenderer("Btn_Accept",false);
		EnableRenderer("Btn_Down_Arrow",false);
		EnableRenderer("Btn_Left_Arrow",false);
		EnableRenderer("Btn_Right_Arrow",false);
		EnableRenderer("Btn_Up_Arrow",false);
		EnableRenderer("LetterBox1",false);
		EnableRenderer("LetterBox2",false);
		EnableRenderer("LetterBox3",false);
		EnableRenderer("LetterBox4",false);
		EnableRenderer("LetterBox5",false);
		m_nameInputCore.enabled = false;
		HUDState = ScreenState.Fail;
	}

	/// <summary>
	/// A second call since the last accepted click plays the missed strike and the hand sound, then
	/// ends the game.
	/// </summary>
	public static void CheckMiss()
	{
		missCounter++;
		if(missCounter>1)
		{		
			weaponController.MissStrikeWeapon();
			soundManager.PlayHandAudio();
			GameOver();		
		}
	}
	
	/// <summary>
	/// Spawns a blood effect at the hit point. DestroyBloodEffects first clears all of them once
	/// ten exist, which limits how many pile up.
	/// </summary>
	public static void ShowHandStab(Vector3 pPosition)
	{
		DestroyBloodEffects();
		Instantiate(s_blood, pPosition, Quaternion.identity);		
	}
	
	public static void PlayWoodSfx()
	{
		soundManager.PlayWoodAudio();
	}
	
	public static void PlayAchieveSfx()
	{
		soundManager.PlayAchieveAudio();
	}

	public static void PlayHandSfx()
	{
		soundManager.PlayHandAudio();
	}

	public static void PlayHandStabSfx()
	{
		soundManager.PlayHandStabAudio();
	}
	
	private void PlayButtonSfx()
	{
		soundManager.PlayButtonAudio();
	}
	
	/// <summary>
	/// For example, a counter at 14 rises to 15 and starts the cut animation. At 15 the call does
	/// nothing. The four setters below follow the same pattern.
	/// </summary>
	public static void SetPinkyScore()
	{
		if(m_pinkyStabCtr < MAX_FINGER_HIT)
		{
			m_pinkyStabCtr++;
			if(m_pinkyStabCtr == MAX_FINGER_HIT)
			{
				animController.AnimateCutFinger(AnimationController.Finger.PINKY);
			}
		}
	}
	
	public static void SetIndexScore()
	{
		if(m_indexStabCtr < MAX_FINGER_HIT)
		{
			m_indexStabCtr++;
			if(m_indexStabCtr == MAX_FINGER_HIT)
			{
				animController.AnimateCutFinger(AnimationController.Finger.INDEX);	
			}
		}
	}
	
	public static void SetThumbScore()
	{
		if(m_thumbStabCtr < MAX_FINGER_HIT)
		{
			m_thumbStabCtr++;
			if(m_thumbStabCtr == MAX_FINGER_HIT)
			{
				animController.AnimateCutFinger(AnimationController.Finger.THUMB);
			}
		}
	}
	
	public static void SetMiddleScore()
	{
		if(m_middleStabCtr < MAX_FINGER_HIT)
		{
			m_middleStabCtr++;
			if(m_middleStabCtr == MAX_FINGER_HIT)
			{
				animController.AnimateCutFinger(AnimationController.Finger.MIDDLE);
			}
		}
	}
	
	public static void SetRingScore()
	{
		if(m_ringStabCtr < MAX_FINGER_HIT)
		{
			m_ringStabCtr++;
			if(m_ringStabCtr == MAX_FINGER_HIT)
			{
				animController.AnimateCutFinger(AnimationController.Finger.RING);
			}
		}
	}
	
	/// <summary>
	/// Moves the spawn point down 4 world units on y before creating the wood-stab effect.
	/// </summary>
	public static void InstWoodStab(Vector3 pPosition)
	{
		pPosition.y -= 4f;
		Instantiate(s_woodStab,pPosition, Quaternion.identity);
	}
		
	private static void ShowDimMask(bool isShow)
	{
		GameObject.Find("Dim_Mask").renderer.enabled = isShow;
	}

	/// <summary>
	/// Changes visibility only; menu positions are left to ShowDropdownMenu and OnApplicationPause.
	/// </summary>
	private static void EnableDropdownMenu(bool doShow)
	{
		  m_bgPauseMenu.renderer.enabled = doShow;
		  m_btnPause.renderer.enabled = doShow;
		  m_btnSlideUp.renderer.enabled = doShow;
		  m_btnIGMReset.renderer.enabled = doShow;
		  m_btnIGMHome.renderer.enabled = doShow;
	}

	/// <summary>
	/// Tweens each game-over element to one unit above its shown y, for example Btn_Home goes from
	/// -9000.45 to -8999.45, then hides it and restores the HUD score.
	/// </summary>
	private static void ResetGameOverMenu()
	{
		MoveUITo("Img_Fail",-8998.5f);
 		MoveUITo("Btn_Home",-8999.45f);
		MoveUITo("Btn_Reset_Fail",-8999.45f);
		MoveUITo("UI Score GameOver",-8999f);
		MoveUITo("UI Score GameOver Shadow",-8999f);
		MoveUITo("Bg_GameOver",-8999f);
		EnableRenderer("Img_Fail",false);
		EnableRenderer("Btn_Home",false);
		EnableRenderer("Btn_Reset_Fail",false);
		EnableRenderer("UI Score GameOver",false);
		EnableRenderer("UI Score GameOver Shadow",false);
		EnableRenderer("Bg_GameOver",false);
		EnableRenderer("HighScoreText",false);
		EnableRenderer("HighScoreTextShadow",false);
		ShowDimMask(false);
		GameObject.Find("BG Score").renderer.enabled = true;
		GameObject.Find("UI Score").renderer.enabled = true;
		GameObject.Find("UI Score Shadow").renderer.enabled = true;
	}

	/// <summary>
	/// Order matters here. GetRenderers must run before ShowRandomHand, which enables the
	/// renderers. ShowRandomHand sets isMaleHand, which EnableColliders and the choice of
	/// AnimationController read. m_bgScore and m_bgPauseMenu and both loaders must be ready before
	/// RandomBackground.
	/// </summary>
	private void Init()
	{
		m_instance = this;
		m_gameOverLockMethod = false;
		// Beyond 85% of the width and 75% of the height counts as the ignored corner.
		m_ignoredCornerLeft = Screen.width *0.85f;
		m_ignoredCornerBottom = Screen.height *0.75f;
		HUDState = ScreenState.Gameplay;
		m_bgScore = GameObject.Find("BG Score");
		
		m_bgPauseMenu = GameObject.Find("Bg_Pause_Menu");
		m_btnPause = GameObject.Find("Btn_Pause");
		m_btnSlideUp = GameObject.Find("Btn_SlideUp");
		m_btnIGMReset = GameObject.Find("Btn_Reset");
		m_btnIGMHome = GameObject.Find("Btn_IGM_Home");
		PlayerPrefs.SetInt("isFirstRun",1);
		m_scoreTextHUD = (TextMesh)uiScore.GetComponent(typeof(TextMesh));
		m_scoreShadowTextHUD = (TextMesh)uiScoreShadow.GetComponent(typeof(TextMesh));

		m_scoreTextGameOver = (TextMesh)GameObject.Find("UI Score GameOver").GetComponent(typeof(TextMesh));
		m_scoreShadowTextGameOver = (TextMesh)GameObject.Find("UI Score GameOver Shadow").GetComponent(typeof(TextMesh));

		soundManager = GetComponent<SoundManager>();

		weaponController = GameObject.Find("Weapon").GetComponent<WeaponController>();

		m_nameInputCore = GameObject.Find("NameInputCore").GetComponent<NameInput>();
		m_nameInputCore.enabled = false;

		achievement = GetComponent<AchievementScript>();
		achievement.enabled = false;

		m_fingersColliderGrp = GameObject.Find("Collider group").transform;
		m_tableHitColliderGrp = GameObject.Find("Sphere Collider Group").transform;
		m_spacesColliderGrp = GameObject.Find("Spaces Group").transform;
		femaleHandObj = GameObject.Find("FZombie_hand");
		maleHandObj = GameObject.Find("MZombie_hand");

		GetRenderers();
		ShowRandomHand();

		// Reuses the hand's AnimationController if it has one, and adds one otherwise.
		if(isMaleHand)
		{			
			if(maleHandObj.GetComponent<AnimationController>() == null)
				maleHandObj.AddComponent<AnimationController>();
			animController = maleHandObj.GetComponent<AnimationController>();
		}
		else
		{
			if(femaleHandObj.GetComponent<AnimationController>() == null)
				femaleHandObj.AddComponent<AnimationController>();
			animController = femaleHandObj.GetComponent<AnimationController>();
		}
		EnableColliders();

		m_tableBg = GameObject.Find("Background");
		
		BackgroundLoader(BG_MORGUE, "table_morgue");
		BackgroundLoader(BG_GRAVE, "table_grave");
		HUDLoader();
		RandomBackground();
		
		s_blood = blood;
		s_woodStab = woodStab;
		
		isLose = false;
		isDropdownVisible = false;
		
		score = 0;
		missCounter = 0;
		
		m_pinkyStabCtr = 0;
		m_ringStabCtr = 0;
		m_middleStabCtr = 0;
		m_indexStabCtr = 0;
		m_thumbStabCtr = 0;
		animController.InitAnimation();
	}

	/// <summary>
	/// Loads the named scene after a 3-second delay.
	/// </summary>
	IEnumerator LoadLevel(string p_level)
	{
		yield return new WaitForSeconds(3f);
		Application.LoadLevel(p_level);
	}

	/// <summary>
	/// Reads at most one UI event per frame. Its first parameter is the name of the pressed button.
	/// Escape opens the menu during play, loads the main menu on the fail screen, and leaves name
	/// input.
	/// </summary>
	private  void HandleButtons()
	{		
		m_uiEvent = UIManager.GetInstance().getEvent();
		if(m_uiEvent != null)
		{
			System.GC.Collect();
			object[] param = m_uiEvent.param as object[];
			PlayButtonSfx();
			switch(param[0].ToString())
			{			
			case "Btn_Home":
			case "Btn_IGM_Home":		
				StartCoroutine(LoadLevel("MainMenu"));
				break;
				
			// ResetGame sets isDropdownVisible to true and calls ShowDropdownMenu, so this closes
			// the menu and resumes the weapon.
			case "Btn_Reset":
				isDropdownVisible = false;
				m_gameStart = false;
				ResetGame();
				
			break;
			
			case "Btn_Reset_Fail":
				ResetGame();

				break;
			
			// Both buttons toggle the same menu.
			case "Btn_SlideUp":
			case "Btn_Pause":
				ShowDropdownMenu();
				break;
						
			}
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			switch (HUDState)
			{
				case ScreenState.Gameplay:
					ShowDropdownMenu();
					break;
				case ScreenState.Fail:
					System.GC.Collect();
					Application.LoadLevelAsync("MainMenu");
					break;
				case ScreenState.NameInput:
					MoveGameOverBtn();
					break;
			}
		}
	}
	
	/// <summary>
	/// Toggles the pause menu. Opening tweens the items down into view, swaps Pause for SlideUp,
	/// freezes the weapon and dims the screen. Closing reverses each step.
	/// </summary>
	private void ShowDropdownMenu()
	{
		EnableDropdownMenu(true);
		if(!isDropdownVisible)
		{
			MoveUITo("Bg_Pause_Menu",-8999.5f);
			MoveUITo("Btn_Pause",-8999.88f);
			MoveUITo("Btn_SlideUp",-8999.88f);			
			MoveUITo("Btn_Reset",-8999.57f);
			MoveUITo("Btn_IGM_Home",-8999.25f);
			m_btnPause.renderer.enabled = false;
			m_btnSlideUp.renderer.enabled = true;
			weaponController.PauseMotion();			
			ShowDimMask(true);
		}
		else
		{
			MoveUITo("Bg_Pause_Menu",-8998.78f);
			MoveUITo("Btn_Pause",-8999.16f);
			MoveUITo("Btn_SlideUp",-8999.16f);			
			MoveUITo("Btn_Reset",-8998.85f);
			MoveUITo("Btn_IGM_Home",-8998.53f);
			m_btnPause.renderer.enabled = true;
			m_btnSlideUp.renderer.enabled = false;
			weaponController.ResumeMotion();
			ShowDimMask(false);
			
		}
		isDropdownVisible = !isDropdownVisible;
	}
	
	/// <summary>
	/// The integer Random.Range excludes its maximum, so ctr is 0 or 1. This only enables the
	/// chosen hand. ResetGame disables both hands beforehand.
	/// </summary>
	private void ShowRandomHand()
	{
		var ctr = UnityEngine.Random.Range(0,2); //0 - Female/1 - Male
		
		if(ctr == 0) //Female Hand
		{
			femaleHandRenderer.enabled = true;
			femaleFingersRenderer[PINKY].enabled = true;
			femaleFingersRenderer[RING].enabled = true;
			femaleFingersRenderer[MIDDLE].enabled = true;
			femaleFingersRenderer[INDEX].enabled = true;
			femaleFingersRenderer[THUMB].enabled = true;
			isMaleHand = false;
		}
		else
		{
			maleHandRenderer.enabled = true;
			maleFingersRenderer[PINKY].enabled = true;
			maleFingersRenderer[RING].enabled = true;
			maleFingersRenderer[MIDDLE].enabled = true;
			maleFingersRenderer[INDEX].enabled = true;
			maleFingersRenderer[THUMB].enabled = true;
			isMaleHand = true;
		}
	}
	
	/// <summary>
	/// A click strikes only when the round is live, the menu is closed, no UI event arrived this
	/// frame, no hand animation is playing, and the click is outside the ignored corner.
	/// </summary>
	private void CheckUserInput()
	{
		if(isLose || isDropdownVisible)
			return;
		
		if (Input.GetMouseButtonDown(0))
		{
			//Do not respond to user input when popup is opened
			if (m_uiEvent != null)
				return;
			
			if(animController.IsAnimationPlaying())
				return;

			System.GC.Collect();

			Vector2 mousePos = Input.mousePosition;
			if(mousePos.x > m_ignoredCornerLeft && mousePos.y > m_ignoredCornerBottom)
					return;

			// Each strike starts a fresh miss count before the space colliders are turned on and
			// the weapon moves.
			missCounter = 0;

			EnableChanceFingerColliders(true);
			weaponController.StrikeWeapon();
		}
	}

	/// <summary>
	/// Same 0-or-1 choice as the hand. The HUD and pause-menu textures follow the table so they
	/// match.
	/// </summary>
	private void RandomBackground()
	{
		var ctr = UnityEngine.Random.Range(0,2);//0 - Morgue/1 - Grave
		m_tableBg.renderer.material.mainTexture = bgTextures[ctr];
		if(ctr == 0)
		{
			m_bgScore.renderer.material.mainTexture = morgueHUD[BG_SCORE];
			m_bgPauseMenu.renderer.material.mainTexture = morgueHUD[BG_IGMMENU];
		}
		else
		{
			m_bgScore.renderer.material.mainTexture = graveHUD[BG_SCORE];
			m_bgPauseMenu.renderer.material.mainTexture = graveHUD[BG_IGMMENU];
		}
		
	}
	
	/// <summary>
	/// Adds one point, refreshes the HUD and lets AchievementScript check the new total.
	/// </summary>
	public static void SetScore()
	{
		score++;
		SetTextScore(score);
		achievement.CheckAchievementsScores();
	}
	
	/// <summary>
	/// Scores below 10 get a leading zero, so 5 shows as "05".
	/// </summary>
	private static void SetTextScore(int score)
	{		
		if(score<10)
		{
			m_scoreTextHUD.text = "0"+score;
			m_scoreShadowTextHUD.text = "0"+score;
		}
		else
		{
			m_scoreTextHUD.text = ""+score;
			m_scoreShadowTextHUD.text = ""+score;
		}
	}
	
	private void BackgroundLoader(int index, string filename)
	{
		bgTextures[index] = Resources.Load(PATH_BGTABLE+filename) as Texture;
	}
	
	private void HUDLoader()
	{
		string strPath = "Textures/gui/gamehud/background/";
		graveHUD[BG_SCORE] = Resources.Load(strPath+"Gravebg_box_score") as Texture;
		graveHUD[BG_IGMMENU] = Resources.Load(strPath+"Gravebg_pause_menu") as Texture;
		morgueHUD[BG_SCORE] = Resources.Load(strPath+"Morguebg_box_score") as Texture;
		morgueHUD[BG_IGMMENU] = Resources.Load(strPath+"Morguebg_pause_menu") as Texture;
	}
	
	/// <summary>
	/// Tweens only the y position with an ease-out. A name that is not found is silently skipped.
	/// </summary>
	private static void MoveUITo(string p_uiName, float p_position) 
	{
		GameObject go = GameObject.Find(p_uiName);
     	if(go != null) 
  		{
         	iTween.MoveTo(go, iTween.Hash("y", p_position, "easetype", iTween.EaseType.easeOutQuint)); 
     	}
   	}

	/// <summary>
	/// Unlike MoveUITo, this does not check for a missing object. GameObject.Find returns null, so
	/// reading renderer would throw.
	/// </summary>
	private static void EnableRenderer(string objectName, bool isEnabled)
	{
		GameObject.Find(objectName).renderer.enabled = isEnabled;
	}

	/// <summary>
	/// Turns off all ten space colliders. It enables the active hand's finger colliders and table
	/// spheres (M with 1 to 6 for the male hand, F with 7 to 12 for the female hand) and disables
	/// the other hand's set.
	/// </summary>
	private static void EnableColliders()
	{
		m_spacesColliderGrp.FindChild("SpacesM1").collider.enabled = false;
		m_spacesColliderGrp.FindChild("SpacesM2").collider.enabled = false;
		m_spacesColliderGrp.FindChild("SpacesM3").collider.enabled = false;
		m_spacesColliderGrp.FindChild("SpacesM4").collider.enabled = false;
		m_spacesColliderGrp.FindChild("SpacesM5").collider.enabled = false;
		
		m_spacesColliderGrp.FindChild("SpacesF1").collider.enabled = false;
		m_spacesColliderGrp.FindChild("SpacesF2").collider.enabled = false;
		m_spacesColliderGrp.FindChild("SpacesF3").collider.enabled = false;
		m_spacesColliderGrp.FindChild("SpacesF4").collider.enabled = false;
		m_spacesColliderGrp.FindChild("SpacesF5").collider.enabled = false;

		m_fingersColliderGrp.FindChild("MPinkyCollider").collider.enabled = isMaleHand;
		m_fingersColliderGrp.FindChild("MRingCollider").collider.enabled = isMaleHand;
		m_fingersColliderGrp.FindChild("MMiddleCollider").collider.enabled = isMaleHand;
		m_fingersColliderGrp.FindChild("MIndexCollider").collider.enabled = isMaleHand;
		m_fingersColliderGrp.FindChild("MThumbCollider").collider.enabled = isMaleHand;

		m_tableHitColliderGrp.FindChild("SphereCollider1").collider.enabled = isMaleHand;
		m_tableHitColliderGrp.FindChild("SphereCollider2").collider.enabled = isMaleHand;
		m_tableHitColliderGrp.FindChild("SphereCollider3").collider.enabled = isMaleHand;
		m_tableHitColliderGrp.FindChild("SphereCollider4").collider.enabled = isMaleHand;
		m_tableHitColliderGrp.FindChild("SphereCollider5").collider.enabled = isMaleHand;
		m_tableHitColliderGrp.FindChild("SphereCollider6").collider.enabled = isMaleHand;

		m_fingersColliderGrp.FindChild("FPinkyCollider").collider.enabled = !isMaleHand;
		m_fingersColliderGrp.FindChild("FRingCollider").collider.enabled = !isMaleHand;
		m_fingersColliderGrp.FindChild("FMiddleCollider").collider.enabled = !isMaleHand;
		m_fingersColliderGrp.FindChild("FIndexCollider").collider.enabled = !isMaleHand;
		m_fingersColliderGrp.FindChild("FThumbCollider").collider.enabled = !isMaleHand;

		m_tableHitColliderGrp.FindChild("SphereCollider7").collider.enabled = !isMaleHand;
		m_tableHitColliderGrp.FindChild("SphereCollider8").collider.enabled = !isMaleHand;
		m_tableHitColliderGrp.FindChild("SphereCollider9").collider.enabled = !isMaleHand;
		m_tableHitColliderGrp.FindChild("SphereCollider10").collider.enabled = !isMaleHand;
		m_tableHitColliderGrp.FindChild("SphereCollider11").collider.enabled = !isMaleHand;
		m_tableHitColliderGrp.FindChild("SphereCollider12").collider.enabled = !isMaleHand;
	}
	
	/// <summary>
	/// Switches only the active hand's five space colliders. CheckUserInput turns them on before a
	/// strike, and GameOver turns them off.
	/// </summary>
	public static void EnableChanceFingerColliders(bool p_isEnabled)
	{
		if(isMaleHand)
		{
			m_spacesColliderGrp.FindChild("SpacesM1").collider.enabled = p_isEnabled;
			m_spacesColliderGrp.FindChild("SpacesM2").collider.enabled = p_isEnabled;
			m_spacesColliderGrp.FindChild("SpacesM3").collider.enabled = p_isEnabled;
			m_spacesColliderGrp.FindChild("SpacesM4").collider.enabled = p_isEnabled;
			m_spacesColliderGrp.FindChild("SpacesM5").collider.enabled = p_isEnabled;
		}
		else
		{
			m_spacesColliderGrp.FindChild("SpacesF1").collider.enabled = p_isEnabled;
			m_spacesColliderGrp.FindChild("SpacesF2").collider.enabled = p_isEnabled;
			m_spacesColliderGrp.FindChild("SpacesF3").collider.enabled = p_isEnabled;
			m_spacesColliderGrp.FindChild("SpacesF4").collider.enabled = p_isEnabled;
			m_spacesColliderGrp.FindChild("SpacesF5").collider.enabled = p_isEnabled;
		}
	}

	/// <summary>
	/// Caches the hand and finger SkinnedMeshRenderers of both hand objects. Finger slots follow
	/// the name arrays: middle, pinky, pointer, ring, thumb.
	/// </summary>
	private void GetRenderers()
	{
		var femaleFingersArr = new string[]{"F_zombie_middle", "F_zombie_pinky", "F_zombie_pointer", 
			"F_zombie_ring", "F_zombie_thumb"};
		var femaleFingersGrp = femaleHandObj.transform.FindChild("fingers");
		var femaleHand = femaleHandObj.transform.FindChild("hand");
		
		var maleFingersArr = new string[]{"M_zombie_middle", "M_zombie_pinky", "M_zombie_pointer", 
			"M_zombie_ring", "M_zombie_thumb"};
		var maleFingersGrp = maleHandObj.transform.FindChild("fingers");
		var maleHand = maleHandObj.transform.FindChild("hand");
		
		var fingerCount = 5;
		for(int cnt=0;cnt<fingerCount;cnt++)
		{
			femaleFingersRenderer[cnt] = femaleFingersGrp.FindChild(femaleFingersArr[cnt]).
				GetComponent<SkinnedMeshRenderer>();
			maleFingersRenderer[cnt] = maleFingersGrp.FindChild(maleFingersArr[cnt]).
				GetComponent<SkinnedMeshRenderer>();
		}
		femaleHandRenderer = femaleHand.FindChild("F_zombie_hand").
			GetComponent<SkinnedMeshRenderer>();
		
		maleHandRenderer = maleHand.FindChild("M_zombie_hand").
			GetComponent<SkinnedMeshRenderer>();
	}
	
	/// <summary>
	/// Restarts in place without reloading the scene. It clears the locks and counters, hides the
	/// game-over screen, closes the menu, hides both hands, picks a new hand and background,
	/// restarts the audio, and removes the spawned effects.
	/// </summary>
	private void ResetGame()
	{
		System.GC.Collect();	
		m_gameStart = true;
		m_gameOverLockMethod = false;
		ShakeScreenEffect.StopShake();
		weaponController.Reset();
		score = 0;
		missCounter = 0;
		m_pinkyStabCtr = 0;
		m_ringStabCtr = 0;
		m_middleStabCtr = 0;
		m_indexStabCtr = 0;
		m_thumbStabCtr = 0;
		HUDState = ScreenState.Gameplay;
		ResetGameOverMenu();
		// Forcing true makes ShowDropdownMenu take its closing branch, which resumes the weapon
		// and clears the dim mask.
		isDropdownVisible = true;		
		ShowDropdownMenu();	
		femaleHandRenderer.enabled = false;
		maleHandRenderer.enabled = false;
		femaleFingersRenderer[PINKY].enabled = false;
		femaleFingersRenderer[RING].enabled = false;
		femaleFingersRenderer[MIDDLE].enabled = false;
		femaleFingersRenderer[INDEX].enabled = false;
		femaleFingersRenderer[THUMB].enabled = false;
		
		maleFingersRenderer[PINKY].enabled = false;
		maleFingersRenderer[RING].enabled = false;
		maleFingersRenderer[MIDDLE].enabled = false;
		maleFingersRenderer[INDEX].enabled = false;
		maleFingersRenderer[THUMB].enabled = false;
		ShowRandomHand();
		EnableColliders();
		RandomBackground();
		soundManager.ResetHandSfx();
		soundManager.PlayBGM();
		
		// Removes every blood and wood-stab object left from the last round.
		var tags = GameObject.FindGameObjectsWithTag("Blood");
		foreach (var tag in tags)
			Destroy(tag);
		var woodTags = GameObject.FindGameObjectsWithTag("WoodStab");
		foreach (var tag in woodTags)
			Destroy(tag);

		s_blood = blood;
		s_woodStab = woodStab;
		isLose = false;
		
		m_scoreTextHUD.text = "00";
		m_scoreShadowTextHUD.text = "00";
		
		// A new AnimationController is needed when SetupDebriefingPopup destroyed the one on the
		// hand chosen now.
		if(isMaleHand)
		{
			if(maleHandObj.GetComponent<AnimationController>() == null)
				maleHandObj.AddComponent<AnimationController>();
			animController = maleHandObj.GetComponent<AnimationController>();
		}
		else
		{
			if(femaleHandObj.GetComponent<AnimationController>() == null)
				femaleHandObj.AddComponent<AnimationController>();
			animController = femaleHandObj.GetComponent<AnimationController>();
		}
		animController.InitAnimation();
	}

	public static bool isGameStart
	{
		get{
			return m_gameStart;
		}
	}

	/// <summary>
	/// Destroys blood objects only when exactly ten exist. With 9 nothing happens, and with 10 all
	/// are destroyed before ShowHandStab adds one.
	/// </summary>
	public static void DestroyBloodEffects()
	{
		var tags = GameObject.FindGameObjectsWithTag("Blood");
		int tagLength = tags.Length;

		if(tagLength == 10)
		{
			for(int index = 0; index<tagLength;index++)
				Destroy(tags[index]);
		}
	}
}
