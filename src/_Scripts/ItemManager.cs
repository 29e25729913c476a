/*
 * Each frame, takes the UI event raised this frame and, when it names one of the weapon boxes and
 * that box's lock is not showing, stores that box as the selected weapon in the player
 * preferences.
 */
using UnityEngine;

public class ItemManager : MonoBehaviour
{
	private const string LOCK_SUFFIX = "_Locked";

	//the weapon preferences that WeaponController reads
	private static readonly string[] WEAPON_BOXES = {"Box_Weapon_BigKnife", "Box_Weapon_CottonBud", "Box_Weapon_Toothpick",
		"Box_Weapon_Ballpen", "Box_Weapon_Pencil", "Box_Weapon_Balisong"};

	void Update()
	{
		UIEvent uiEvent = UIManager.GetInstance().getEvent();
		if (uiEvent == null)
			return;

		string box = (uiEvent.param as object[])[0].ToString();
		if (System.Array.IndexOf(WEAPON_BOXES, box) < 0 || IsLocked(box))
			return;

		foreach (string weapon in WEAPON_BOXES)
		{
			// Writes 1 for the pressed box and 0 for every other one, so only one weapon flag is
			// set.
			PlayerPrefs.SetInt(weapon, weapon == box ? 1 : 0);
		}
		PlayerPrefs.Save();
	}

	//A weapon is locked while its lock is shown
	private bool IsLocked(string p_box)
	{
		GameObject boxLock = GameObject.Find(p_box + LOCK_SUFFIX);
		return boxLock != null && boxLock.renderer.enabled;
	}
}
