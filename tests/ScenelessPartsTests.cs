/*
 * Builds each component's objects by hand, attaches the component and runs frames with "wait 0"
 * before reading results. The components covered are a cheat toggle tied to a pref and a button's
 * images, the screen placement of an object, and a weapon holder's animation controls.
 */
using UnityEngine;
using Xunit;

// components that no scene of this source holds: each test makes the objects it finds and runs frames
public class ScenelessPartsTests : PlayTest
{
	[Fact]
	public void CheatsStoreTheirStateAndSwapTheButtonImages()
	{
		Texture2D activate = new Texture2D();
		Texture2D deactivate = new Texture2D();
		GameObject panel = new GameObject("Cheats");
		GameObject button = new GameObject("Btn_Cheat", typeof(MeshRenderer), typeof(UIButton));
		button.transform.parent = panel.transform;
		CheatsController cheats = panel.AddComponent<CheatsController>();
		cheats.activateImage = activate;
		cheats.deactivateImage = deactivate;
		// After one frame, with cheats off in the cleared prefs, the button shows the deactivate
		// image.
		Play("wait 0");
		UIButton cheatButton = button.GetComponent<UIButton>();
		Assert.Same(deactivate, cheatButton.Display);

		// Setting the static flag writes PREF_CHEAT as 1 or 0 and swaps the button's normal and
		// hit images.
		CheatsController.enableCheat = true;
		Assert.Equal(1, PlayerPrefs.GetInt(CheatsController.PREF_CHEAT));
		Assert.True(CheatsController.enableCheat);
		Assert.Same(activate, cheatButton.Display);
		Assert.Same(deactivate, cheatButton.hitState);

		CheatsController.enableCheat = false;
		Assert.Equal(0, PlayerPrefs.GetInt(CheatsController.PREF_CHEAT));
		Assert.Same(deactivate, cheatButton.normalState);
	}

	[Theory]
	[InlineData(ScreenPosition.UpperLeft, -6.0F, 4.0F)]
	[InlineData(ScreenPosition.UpperMiddle, 1.5F, 4.0F)]
	[InlineData(ScreenPosition.UpperRight, 6.0F, 4.0F)]
	[InlineData(ScreenPosition.Left, -6.0F, -1.0F)]
	[InlineData(ScreenPosition.Middle, 1.5F, -1.0F)]
	[InlineData(ScreenPosition.Right, 6.0F, -1.0F)]
	[InlineData(ScreenPosition.LowerLeft, -6.0F, -4.0F)]
	[InlineData(ScreenPosition.LowerMiddle, 1.5F, -4.0F)]
	[InlineData(ScreenPosition.LowerRight, 6.0F, -4.0F)]
	public void ScreenPlacementKeepsAnObjectAtItsCornerOrEdge(ScreenPosition p_position, float p_x, float p_y)
	{
		GameObject uiCamera = new GameObject("UI Camera", typeof(Camera));
		uiCamera.transform.position = new Vector3(0.0F, 0.0F, -10.0F);
		GameObject placed = new GameObject("Placed");
		placed.transform.position = new Vector3(0.0F, 0.0F, 2.0F);
		ScreenPlacement placement = placed.AddComponent<ScreenPlacement>();
		placement.position = p_position;
		// The UI camera sits 12 units in front of the object, and the offset is 48 by 32 pixels.
		// With these, the nine positions land on an x of -6, 1.5 or 6 and a y of 4, -1 or -4,
		// while z stays 2.
		placement.pixelOffset = new Vector2(48.0F, 32.0F);

		Play("wait 0", "wait 0");
		Assert.Equal(p_x, placed.transform.position.x, 3);
		Assert.Equal(p_y, placed.transform.position.y, 3);
		Assert.Equal(2.0F, placed.transform.position.z, 3);
	}

	[Fact]
	public void WeaponLerpPlaysRaisesLowersAndGivesItsSpeed()
	{
		GameObject holder = new GameObject("Weapon Holder");
		GameObject knife = new GameObject("Big Knife", typeof(Animation));
		knife.transform.parent = holder.transform;
		// InitAnimation plays the child's weapon_movement clip. PlayAnim lifts the holder to y 3,
		// and PauseAnim drops it to 0 with animSpeed 0.
		knife.animation.AddClip(new AnimationClip("weapon_movement", 1.0F), "weapon_movement");
		holder.AddComponent<WeaponLerpController>();

		WeaponLerpController.InitAnimation();
		Assert.True(knife.animation.isPlaying);
		WeaponLerpController.PlayAnim();
		Assert.Equal(3.0F, holder.transform.localPosition.y);
		WeaponLerpController.PauseAnim();
		Assert.Equal(0.0F, holder.transform.localPosition.y);
		Assert.Equal(0.0F, WeaponLerpController.animSpeed);
	}
}
