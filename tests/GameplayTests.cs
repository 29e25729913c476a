/*
 * Plays the knife game from a started round: "tap" arms a strike and "hit" lands it on a named
 * collider. The checks read score text, renderer visibility, the static CoreScript flags, prefs,
 * and the captured output lines for sounds and platform calls. The shown hand comes from
 * CoreScript.isMaleHand, so collider and object names are built from it.
 */
using UnityEngine;
using Xunit;

public class GameplayTests : PlayTest
{
	/// <summary>
	/// The shown hand's first gap collider being enabled is taken as the sign that a tap has armed
	/// a strike.
	/// </summary>
	private static bool SpacesEnabled()
	{
		return Get(CoreScript.isMaleHand ? "SpacesM1" : "SpacesF1").collider.enabled;
	}

	// destroys the hand's animation controllers, counting them
	private static int Controllers(string p_hand)
	{
		int count = 0;
		// The loop stops only when GetComponent finds nothing, so each Destroy must remove the
		// component before the next check.
		for (GameObject hand = Get(p_hand); hand.GetComponent<AnimationController>() != null; count++)
		{
			Object.Destroy(hand.GetComponent<AnimationController>());
		}
		return count;
	}

	private static float SwingPerFrame()
	{
		// One "wait 0" runs a single frame; the absolute difference ignores which way the arm is
		// swinging.
		float before = ArmAngle();
		Play("wait 0");
		return System.Math.Abs(ArmAngle() - before);
	}

	[Fact]
	public void AGameStartsWithOneHandScoreZeroTheWeaponAndTheInitAnimation()
	{
		Open("MainMenu");
		Open("ZombieScene");
		string hand = CoreScript.isMaleHand ? "M" : "F";
		string other = CoreScript.isMaleHand ? "F" : "M";

		Assert.True(Shown(hand + "_zombie_hand"));
		Assert.True(Shown(hand + "_zombie_thumb"));
		Assert.False(Shown(other + "_zombie_hand"));
		Assert.Equal("00", Text("UI Score"));
		Assert.True(Shown("Weapon"));
		Assert.False(Shown("Cottonbud"));
		Assert.NotNull(TextureOf("Background"));
		Assert.True(Get(hand + "Zombie_hand").transform.FindChild("hand").animation.isPlaying);

		// While the init animation runs, a tap does not arm; three seconds later one does.
		Play("tap");
		Assert.False(SpacesEnabled());
		Play("wait 3", "tap");
		Assert.True(SpacesEnabled());
	}

	[Fact]
	public void ATapOnThePauseCornerDoesNotStrike()
	{
		StartGame();
		Play("tap 470 310");
		Assert.False(SpacesEnabled());
	}

	[Fact]
	public void TheWeaponSwingsBackAndForthAndFasterFromScore100()
	{
		StartGame();
		float slow = SwingPerFrame();
		// 25/60 is about 0.417 degrees a frame; after Stab(100) the rate becomes 35/60, about
		// 0.583.
		Assert.Equal(25.0F / 60.0F, slow, 3);
		Play("wait 8");
		// After eight seconds the angle is still inside (-180.5, 0), so the arm turns back instead
		// of running on.
		Assert.True(ArmAngle() < 0.0F && ArmAngle() > -180.5F);

		Stab(100);
		Play("wait 0.2");
		Assert.Equal(35.0F / 60.0F, SwingPerFrame(), 3);
	}

	[Fact]
	public void AStabInAFingerScoresBleedsAndCutsItOffAtTheFifteenth()
	{
		StartGame();
		string output = Stab(1, "Pinky");
		Assert.Equal("01", Text("UI Score"));
		Assert.Equal("01", Text("UI Score Shadow"));
		Assert.Contains("Sound: hand_stab", output);
		GameObject blood = Get("Blood(Clone)");
		Assert.Equal(Get(OfHand("Pinky")).transform.position.y + 0.25F, blood.transform.position.y, 3);

		// Thirteen more make fourteen pinky stabs with its cut animation still idle; the fifteenth
		// starts it, and the score reads 15.
		Stab(13, "Pinky");
		Transform pinky = Get(CoreScript.isMaleHand ? "MZombie_hand" : "FZombie_hand").transform.Find("fingers").Find("boneArm").Find("bonewrist").Find("Dummy001").Find("Bone012");
		Assert.False(pinky.animation.isPlaying);
		Stab(1, "Pinky");
		Assert.True(pinky.animation.isPlaying);
		Assert.Equal("15", Text("UI Score"));
	}

	[Fact]
	public void AStabBetweenTheFingersMarksTheTable()
	{
		StartGame();
		string output = Play("tap", "hit " + (CoreScript.isMaleHand ? "SpacesM2" : "SpacesF2"));
		Assert.NotNull(Get("WoodStab(Clone)"));
		Assert.Contains("Sound: wood", output);
		Assert.False(CoreScript.isLose);
	}

	[Fact]
	public void AStabInTheHandEndsTheGameAndTheFailScreenShows15SecondsLater()
	{
		StartGame();
		Vector3 rest = Get("Main Camera").transform.position;
		// Hits on SphereCollider1 and SphereCollider7 end the game, and the extra frame starts the
		// camera shake. The camera is back at rest by 1.4 s, and Img_Fail appears between 1.4 and
		// 1.6 s. A score of 00 against a best of 0 skips the name input.
		string output = Play("tap", "hit SphereCollider1", "hit SphereCollider7", "wait 0");
		Assert.True(CoreScript.isLose);
		Assert.Contains("Sound: game_over", output);
		Assert.True(Shown("Dim_Mask"));
		Assert.NotEqual(rest.x, Get("Main Camera").transform.position.x);
		Play("wait 1.4");
		Assert.Equal(rest.x, Get("Main Camera").transform.position.x);
		Assert.False(Shown("Img_Fail"));
		Play("wait 0.2");
		Assert.True(Shown("Img_Fail"));
		Assert.True(Shown("Btn_Home"));
		Assert.Equal("00", Text("UI Score GameOver"));
		Assert.False(Shown("Bg_Inputname"));
	}

	[Fact]
	public void TwoMissesAfterOneTapEndTheGame()
	{
		StartGame();
		string spaces = CoreScript.isMaleHand ? "SpacesM" : "SpacesF";
		Play("tap", "hit " + spaces + "1", "hit " + spaces + "2");
		Assert.False(CoreScript.isLose);
		Play("tap", "hit " + spaces + "3");
		Assert.False(CoreScript.isLose);
		Play("hit " + spaces + "4");
		Assert.True(CoreScript.isLose);
	}

	[Fact]
	public void AHighScoreTakesAFiveLetterNameAndShowsTheButtons()
	{
		StartGame();
		// Three points beat the best of 0 left by the cleared prefs, so the name input opens
		// instead of the fail image.
		GameOverAfter(3);
		Assert.True(Shown("Bg_Inputname"));
		Assert.True(Shown("LetterBox5"));
		Assert.False(Shown("Img_Fail"));

		// Box one starts at A: Up makes B, Right moves to box two, Down wraps A to Z, Left
		// returns, and Up makes C, leaving CZAAA.
		Play("click Btn_Up_Arrow", "click Btn_Right_Arrow", "click Btn_Down_Arrow", "click Btn_Left_Arrow", "click Btn_Up_Arrow");
		Assert.Equal("C", Text("LetterBox1"));
		Assert.Equal("Z", Text("LetterBox2"));
		Play("click Btn_Accept");

		Assert.Equal(3, PlayerPrefs.GetInt("highScore"));
		Assert.Equal("CZAAA", PlayerPrefs.GetString("highScoreName"));
		Assert.False(Shown("Bg_Inputname"));
		Assert.True(Shown("Btn_Home"));
		Assert.True(Shown("Btn_Reset_Fail"));
		Assert.True(Shown("HighScoreText"));
	}

	[Fact]
	public void AScoreThatOnlyEqualsTheBestShowsTheFailScreen()
	{
		PlayerPrefs.SetInt("highScore", 3);
		StartGame();
		GameOverAfter(3);
		Assert.False(Shown("Bg_Inputname"));
		Assert.True(Shown("Img_Fail"));
	}

	[Fact]
	public void TheBackKeyOnTheNameInputSkipsToTheButtonsWithoutSaving()
	{
		StartGame();
		GameOverAfter(1);
		Play("back");
		Assert.True(Shown("Btn_Home"));
		Assert.Equal(0, PlayerPrefs.GetInt("highScore"));
	}

	[Fact]
	public void PauseSlidesTheMenuDownStopsTheWeaponAndResumes()
	{
		StartGame();
		Play("click Btn_Pause");
		Assert.True(Shown("Btn_SlideUp"));
		Assert.False(Shown("Btn_Pause"));
		Assert.True(Shown("Dim_Mask"));
		Assert.Equal(0.0F, SwingPerFrame());
		Play("tap");
		Assert.False(SpacesEnabled());

		// The extra 0.2 s lets the slide-up finish before play resumes.
		Play("click Btn_SlideUp", "wait 0.2");
		Assert.True(Shown("Btn_Pause"));
		Assert.False(Shown("Dim_Mask"));
		Assert.NotEqual(0.0F, SwingPerFrame());

		Play("back");
		Assert.Equal(0.0F, SwingPerFrame());
		Play("back", "wait 0.2");
		Assert.NotEqual(0.0F, SwingPerFrame());

		Play("pause");
		Assert.True(Shown("Dim_Mask"));
		Assert.Equal(0.0F, SwingPerFrame());
	}

	[Fact]
	public void PauseMenuResetRestartsAndHomeGoesToTheMainMenu()
	{
		StartGame();
		Stab(2);
		Play("click Btn_Pause", "click Btn_Reset");
		Assert.Equal("00", Text("UI Score"));
		Assert.Null(Get("Blood(Clone)"));
		Assert.False(Shown("Dim_Mask"));
		// A second reset must not stack controllers: each hand carries at most one.
		Play("click Btn_Pause", "click Btn_Reset");
		Assert.InRange(Controllers("FZombie_hand"), 0, 1);
		Assert.InRange(Controllers("MZombie_hand"), 0, 1);

		// Home waits before loading: the game scene is still loaded at 2.9 s, and MainMenu is
		// loaded by 3.1 s.
		Play("click Btn_Pause", "click Btn_IGM_Home", "wait 2.9");
		Assert.Equal("ZombieScene", Application.loadedLevelName);
		Play("wait 0.2");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void AfterTheGameResetRestartsAndHomeOrBackGoesToTheMainMenu()
	{
		// A best of 100 sends each of these game overs straight to the fail screen.
		PlayerPrefs.SetInt("highScore", 100);
		StartGame();
		GameOverAfter(0);
		Play("click Btn_Reset_Fail");
		Assert.False(CoreScript.isLose);
		Assert.False(Shown("Img_Fail"));
		Assert.Equal("00", Text("UI Score"));
		// After the reset, the init animation runs again, so three seconds pass before a stab
		// scores.
		Play("wait 3");
		Stab(1);
		Assert.Equal("01", Text("UI Score"));

		GameOverAfter(0);
		Assert.Contains("Level loaded: MainMenu", Play("click Btn_Home", "wait 3.1"));

		StartGame();
		GameOverAfter(0);
		Assert.Contains("Level loaded: MainMenu", Play("back"));
	}

	[Fact]
	public void AchievementsEarnedInPlayPopUpSoundAndHide()
	{
		StartGame();
		// Twenty-five points unlock the first achievement. Offline, nothing is submitted, and the
		// half popup hides within two seconds, leaving a single space as its label.
		string output = Stab(25);
		Assert.Equal(1, PlayerPrefs.GetInt("BOREDTODEATH"));
		Assert.Equal("Bored to Death", Label("UI Group Pop Up/lbl_popup_uil"));
		Assert.True(Shown("BG_Achievements_Half"));
		Assert.Contains("Sound: achievement", output);
		Assert.DoesNotContain("GameHall.submitAchievement", output);

		Play("wait 2");
		Assert.False(Shown("BG_Achievements_Half"));
		Assert.Equal(" ", Label("UI Group Pop Up/lbl_popup_uil"));

		// The round goes on to 25 + 15 = 40 points. Online, the Knife Point unlock also names
		// Cotton Bud and is submitted to the game hall.
		output = Play("online") + Stab(15);
		Assert.Equal(1, PlayerPrefs.GetInt("KNIFEPOINT"));
		Assert.Equal("Knife Point", Label("UI Group Pop Up/lbl_popup_uil"));
		Assert.Equal("Cotton Bud unlocked!", Label("UI Group Pop Up/lbl_popup2_uil"));
		Assert.True(Shown("BG_Achievements"));
		Assert.Contains("GameHall.submitAchievement(com.teldetra.games.zombievsknife_9, finger3d, 1)", output);
	}

	[Fact]
	public void SoundsFollowTheMenuOptions()
	{
		StartGame();
		Assert.True(Get("Core").GetComponent<AudioSource>().isPlaying);
		Assert.Contains("Sound: hand_stab", Stab(1));

		// Mute prefs are read when a game starts, so StartGame runs again after they are set.
		PlayerPrefs.SetInt("isBGMMute", 1);
		PlayerPrefs.SetInt("isSFXMute", 1);
		StartGame();
		Assert.False(Get("Core").GetComponent<AudioSource>().isPlaying);
		Assert.DoesNotContain("Sound:", Stab(1) + GameOverAfter(0));
	}
}
