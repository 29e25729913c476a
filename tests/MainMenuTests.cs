/*
 * Opens the main menu under chosen prefs and UI culture, then clicks its buttons and dialogs. The
 * checks cover the prefs it writes, renderer visibility and texture names. Captured output lines
 * show scene loads, platform calls, opened URLs and quitting. Music() reads the GameManager's
 * audio source to check muting.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class MainMenuTests : PlayTest
{
	private static AudioSource Music()
	{
		return Get("GameManager").GetComponent<AudioSource>();
	}

	[Fact]
	public void MainMenuOpensWithTheBigKnifeTheAdsTheMusicAndTheTitle()
	{
		// With no weapon stored, opening writes BigKnife as the choice. It also shows the ads at
		// position 81 and picks the title texture by a language suffix.
		string output = Open("MainMenu");

		Assert.Equal(1, PlayerPrefs.GetInt("Box_Weapon_BigKnife"));
		Assert.Contains("currentActivity.displayAds()", output);
		Assert.Contains("currentActivity.changeAdsPos(81)", output);
		Assert.False(Music().mute);
		Assert.Equal("fvkz_EN", TextureOf("Bg_MainmenuTitle").name);
	}

	[Fact]
	public void MainMenuKeepsTheChosenWeaponAndTheMutedMusic()
	{
		PlayerPrefs.SetInt("Box_Weapon_Pencil", 1);
		PlayerPrefs.SetInt("isBGMMute", 1);
		Open("MainMenu");

		Assert.Equal(0, PlayerPrefs.GetInt("Box_Weapon_BigKnife"));
		Assert.True(Music().mute);
	}

	[Fact]
	public void TitleFallsBackFromTheDeviceLanguageToItsFamilyThenEnglish()
	{
		// zh-TW falls back to its language family, ZH, while fr-FR has no match and gets EN.
		// Engine.Reset clears the world between the two opens, since the PlayTest constructor runs
		// once per test.
		CultureInfo.CurrentUICulture = new CultureInfo("zh-TW");
		Open("MainMenu");
		Assert.Equal("fvkz_ZH", TextureOf("Bg_MainmenuTitle").name);

		Engine.Reset();
		CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
		Open("MainMenu");
		Assert.Equal("fvkz_EN", TextureOf("Bg_MainmenuTitle").name);
	}

	[Fact]
	public void PlayLoadsTheTutorialOnTheFirstRunThenTheGame()
	{
		Open("MainMenu");
		// The cleared prefs leave isFirstRun unset, so Play goes to the tutorial; with it at 1,
		// Play starts the game.
		Assert.Contains("Level loaded: Tutorial", Play("click Btn_Play"));

		PlayerPrefs.SetInt("isFirstRun", 1);
		Open("MainMenu");
		Assert.Contains("Level loaded: ZombieScene", Play("click Btn_Play"));
	}

	[Fact]
	public void OptionsToggleMusicAndSoundAndClose()
	{
		Open("MainMenu");
		Play("click Btn_Options");
		Assert.True(Shown("Bg_Options"));
		// While the options dialog is up, the Play button loads nothing.
		Assert.DoesNotContain("Level loaded", Play("click Btn_Play"));

		Play("click Btn_BGM", "click Btn_SFX");
		Assert.Equal(1, PlayerPrefs.GetInt("isBGMMute"));
		Assert.Equal(1, PlayerPrefs.GetInt("isSFXMute"));
		Assert.True(Music().mute);
		// Muted buttons show the plain texture, unmuted ones the _hit texture.
		Assert.Equal("btn_music", TextureOf("Btn_BGM").name);
		Assert.Equal("btn_sound", TextureOf("Btn_SFX").name);

		Play("click Btn_BGM");
		Assert.Equal(0, PlayerPrefs.GetInt("isBGMMute"));
		Assert.Equal("btn_music_hit", TextureOf("Btn_BGM").name);

		Play("click Btn_Options_Close");
		Assert.False(Shown("Bg_Options"));
		Assert.False(Shown("Btn_BGM"));
	}

	[Fact]
	public void OptionsTutorialLoadsTheTutorial()
	{
		Open("MainMenu");
		string output = Play("click Btn_Options", "click Btn_Tutorial");

		Assert.Contains("Level loaded: Tutorial", output);
		Assert.Equal(1, PlayerPrefs.GetInt("TutorialFromMM"));
	}

	[Fact]
	public void WeaponsRefuseALockedWeaponAndTakeAnUnlockedOne()
	{
		Open("MainMenu");
		Play("click Btn_Weapons");
		Assert.True(Shown("Box_Weapon_CottonBud"));
		Assert.True(Shown("Box_Weapon_CottonBud_Locked"));
		// Cotton Bud stays locked until KNIFEPOINT is 1; clicking it before then keeps BigKnife.
		Play("click Box_Weapon_CottonBud");
		Assert.Equal(1, PlayerPrefs.GetInt("Box_Weapon_BigKnife"));

		PlayerPrefs.SetInt("KNIFEPOINT", 1);
		Open("MainMenu");
		Play("click Btn_Weapons");
		Assert.False(Shown("Box_Weapon_CottonBud_Locked"));
		Assert.True(Shown("Box_Weapon_Toothpick_Locked"));
		Play("click Box_Weapon_CottonBud");
		Assert.Equal(1, PlayerPrefs.GetInt("Box_Weapon_CottonBud"));
		Assert.Equal(0, PlayerPrefs.GetInt("Box_Weapon_BigKnife"));

		// Once the weapons box is closed, its boxes no longer change the choice, and a new game
		// uses the stored Cotton Bud.
		Play("click Btn_Wapons_Close");
		Assert.False(Shown("Box_Weapon_CottonBud"));
		Play("click Box_Weapon_BigKnife");
		Assert.Equal(1, PlayerPrefs.GetInt("Box_Weapon_CottonBud"));

		StartGame();
		Assert.Equal("Cottonbud", CoreScript.currWeapon);
		Assert.True(Shown("Cottonbud"));
		Assert.False(Shown("Weapon"));
	}

	[Fact]
	public void SendFeedbackShowsItsTextComposesOnYesAndClosesOnNo()
	{
		Open("MainMenu");
		Play("click Btn_SendFeedback");
		Assert.True(Shown("Bg_SendFeedback"));
		Assert.Equal("Do you want to send us your feedback?", Label("UI Group SendFeedback/Label_SendFeedback"));
		Assert.Equal("typewriter22", Get("Label_SendFeedback").GetComponent<UILabel>().fontAsset.name);

		// Yes opens the email composer; No hides the dialog and also disables its label.
		Assert.Contains("Email composer: to support@studio.example", Play("click Btn_SendFeedback_Yes"));

		Play("click Btn_SendFeedback_No");
		Assert.False(Shown("Bg_SendFeedback"));
		Assert.False(Get("Label_SendFeedback").GetComponent<UILabel>().enabled);
	}

	[Fact]
	public void MoreGamesShowsAToastOfflineAndTheHallOnline()
	{
		Open("MainMenu");
		// The PlayTest constructor leaves the game offline, so the button shows a toast; after
		// "online" it opens the hall.
		Assert.Contains("Toast: No Internet Connection", Play("click Btn_GameHall"));
		Assert.Contains("GameHall.showHall()", Play("online", "click Btn_GameHall"));
	}

	[Fact]
	public void ExitDialogOpensByButtonOrBackKeyClosesAndQuits()
	{
		Open("MainMenu");
		Play("click Btn_Exit");
		Assert.True(Shown("Bg_Exit"));
		Play("click Btn_Exit_No");
		Assert.False(Shown("Bg_Exit"));

		// The back key opens and closes the exit dialog, and it closes the options dialog too.
		Play("back");
		Assert.True(Shown("Bg_Exit"));
		Play("back");
		Assert.False(Shown("Bg_Exit"));

		Play("click Btn_Options", "back");
		Assert.False(Shown("Bg_Options"));

		Assert.Contains("Application.Quit", Play("click Btn_Exit", "click Btn_Exit_Yes"));
	}

	[Fact]
	public void CreditsScrollWhileShownAndGoBackWhenClosed()
	{
		Open("MainMenu");
		Transform credits = Get("Label_Credits").transform;
		float start = credits.localPosition.y;
		// While the credits show, their label scrolls upward; closing them puts it back at its
		// start height.
		Play("click Btn_Credits", "wait 1");

		Assert.True(Shown("Bg_Credits"));
		Assert.Contains("Finger Vs. Knife: Zombie Edition", Label("UI Group Credits/Label_Credits"));
		Assert.True(credits.localPosition.y > start);

		Play("click Btn_Credits_Yes");
		Assert.False(Shown("Bg_Credits"));
		Assert.Equal(start, credits.localPosition.y);
	}

	[Fact]
	public void AchievementsAndLeaderboardsButtonsLoadTheirScenes()
	{
		Open("MainMenu");
		Assert.Contains("Level loaded: Achievements", Play("click Btn_Achievements"));
		Open("MainMenu");
		Assert.Contains("Level loaded: Leaderboards", Play("click Btn_Leaderboards"));
	}

	[Theory]
	[InlineData("click Btn_RateApp_Yes", 200, true)]
	[InlineData("click Btn_RateApp_No", 200, false)]
	[InlineData("click Btn_RateApp_Later", 0, false)]
	[InlineData("back", 200, false)]
	public void RateAppAnswersSetTheCounter(string p_answer, int p_counter, bool p_opensStore)
	{
		// A counter of 5 brings up the rate dialog. Yes, No and the back key set the counter to
		// 200, Later sets it to 0, and only Yes opens the store page.
		PlayerPrefs.SetInt("rateAppCounter", 5);
		Open("MainMenu");
		Assert.True(Shown("Bg_RateApp"));
		Assert.Equal("Enjoying the game? Please rate it!", Label("UI Group RateApp/Label_RateApp"));

		string output = Play(p_answer);
		Assert.Equal(p_counter, PlayerPrefs.GetInt("rateAppCounter"));
		Assert.Equal(p_opensStore, output.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.tacotyph.games.zombievsknife"));
		Assert.False(Shown("Bg_RateApp"));
	}

	[Fact]
	public void MoreAppsShowsOnceAtTheThirdRun()
	{
		// At runCounter 3 the dialog shows and the counter moves to 4, so the next open shows
		// nothing.
		PlayerPrefs.SetInt("runCounter", 3);
		Open("MainMenu");
		Assert.True(Shown("Bg_MoreApps"));
		Assert.Equal(4, PlayerPrefs.GetInt("runCounter"));
		Assert.Equal("Do you want to see our featured apps?", Label("UI Group MoreApps/Label_MoreApps"));
		Assert.Contains("OpenURL: http://apps.example/featured.php", Play("click Btn_MoreApps_Yes"));
		Assert.False(Shown("Bg_MoreApps"));

		Open("MainMenu");
		Assert.False(Shown("Bg_MoreApps"));
	}

	[Fact]
	public void MoreAppsNoCloses()
	{
		PlayerPrefs.SetInt("runCounter", 3);
		Open("MainMenu");
		// No closes the dialog without opening any page.
		Assert.DoesNotContain("OpenURL", Play("click Btn_MoreApps_No"));
		Assert.False(Shown("Bg_MoreApps"));
	}
}
