/*
 * Opens the achievements scene with the prefs the PlayTest constructor cleared, pages through it
 * by clicks, and reads its labels, icon textures and renderer visibility. There are four pages,
 * the last holding two entries. An unlock flag set in prefs before opening changes the mark and
 * icon, and both the button and the back key leave the scene.
 */
using UnityEngine;
using Xunit;

public class AchievementsScreenTests : PlayTest
{
	/// <summary>
	/// Icons are compared with Assert.Same, so the screen must show the very object Resources.Load
	/// returns from the locked or unlocked folder.
	/// </summary>
	private const string ICONS = "Textures/gui/achievementsmenu/icons/";

	[Fact]
	public void FourPagesOfTitlesDescriptionsAndLockedIcons()
	{
		Open("Achievements");
		Assert.Equal("Bored to Death", Label("UI Group Labels/lbl_ach1_uiL"));
		Assert.Equal("Bored to Death", Label("UI Group Labels/lbl_ach1_uiL_shade"));
		Assert.Equal("Child's Play", Label("UI Group Labels/lbl_ach4_uiL"));
		Assert.Equal("Score 25 points.", Label("UI Group Labels/lbl_ach1_uiL_dsc"));
		Assert.Same(Resources.Load(ICONS + "locked/bored_to_death"), TextureOf("Ic_Achievement_1"));
		Assert.False(Shown("Unlock_Achievement_List_1"));
		Assert.False(Shown("Page_Up"));

		Play("click Page_Down");
		Assert.Equal("Fingers Crossed", Label("UI Group Labels/lbl_ach1_uiL"));
		Assert.Equal("Score 200 points.", Label("UI Group Labels/lbl_ach4_uiL_dsc"));
		Assert.True(Shown("Page_Up"));

		// This reaches page four, which holds two entries, so slot three is blank and its lock and
		// icon are hidden.
		Play("click Page_Down", "click Page_Down");
		Assert.Equal("Pencil Pusher", Label("UI Group Labels/lbl_ach1_uiL"));
		Assert.Equal("Score 40 points with the Balisong.", Label("UI Group Labels/lbl_ach2_uiL_dsc"));
		Assert.Equal(string.Empty, Label("UI Group Labels/lbl_ach3_uiL"));
		Assert.False(Shown("Page_Down"));
		Assert.False(Shown("Lock_Achievement_List_3"));
		Assert.False(Shown("Ic_Achievement_4"));

		// Page_Down on the last page changes nothing; Page_Up then shows page three, whose fourth
		// slot is filled again.
		Play("click Page_Down");
		Assert.Equal("Pencil Pusher", Label("UI Group Labels/lbl_ach1_uiL"));
		Play("click Page_Up");
		Assert.Equal("Knife Point", Label("UI Group Labels/lbl_ach1_uiL"));
		Assert.True(Shown("Ic_Achievement_4"));
	}

	[Fact]
	public void AnUnlockedAchievementShowsItsMarkAndIcon()
	{
		PlayerPrefs.SetInt("BOREDTODEATH", 1);
		Open("Achievements");
		Assert.True(Shown("Unlock_Achievement_List_1"));
		Assert.False(Shown("Unlock_Achievement_List_2"));
		Assert.Same(Resources.Load(ICONS + "unlocked/bored_to_death"), TextureOf("Ic_Achievement_1"));
	}

	[Fact]
	public void TheBackButtonOrKeyReturnsToTheMainMenu()
	{
		Open("Achievements");
		Assert.Contains("Level loaded: MainMenu", Play("click Btn_Back_Achievements"));
		Open("Achievements");
		Assert.Contains("Level loaded: MainMenu", Play("back"));
	}
}
