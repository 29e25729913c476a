/*
 * Drives the knife's movement animation and raises or lowers its holder through static methods
 * that other scripts call without holding a reference. Awake must run before any of them, since it
 * stores the holder and finds the child named Big Knife in the static fields they all use.
 */
using UnityEngine;

public class WeaponLerpController : MonoBehaviour {
	
	private const string MOVE = "weapon_movement";
	private const string HIT = "weapon_strike";
	
	/// <summary>
	/// These are static, so the last instance to run Awake owns them for every caller.
	/// </summary>
	private static Transform mHolder;
	private static Transform mWeapon;
	
	private static AnimationState mAnimState;
	
	void Awake()
	{
		mHolder = transform;
		
		SetVisibleWeapon();
	}
	

	void Start()
	{
	}
	
	void FixedUpdate()
	{
	}
	
	
	public static void InitAnimation ()
	{
		mWeapon.animation.Play(MOVE);
	}
	
	/// <summary>
	/// PlayAnim raises the holder by 3 units and PauseAnim lowers it by 3, so the calls must
	/// alternate or the height drifts.
	/// </summary>
	public static void PlayAnim()
	{
		mHolder.transform.localPosition = new Vector3(mHolder.transform.localPosition.x, mHolder.transform.localPosition.y + 3.0F, mHolder.transform.localPosition.z);
		mWeapon.animation[MOVE].speed = 1.0F;
	}
	
	public static void PauseAnim()
	{
		mWeapon.animation[MOVE].speed = 0.0F;
		mHolder.transform.localPosition = new Vector3(mHolder.transform.localPosition.x, mHolder.transform.localPosition.y - 3.0F, mHolder.transform.localPosition.z);
	}
	
	/// <summary>
	/// Reads 0 while paused and 1 after PlayAnim, which tells the two states apart.
	/// </summary>
	public static float animSpeed{
		get {
			return mWeapon.animation[MOVE].speed;
			}
	}

	
	//Set up visible weapon based on player's preference
	private void SetVisibleWeapon()
	{
		mWeapon = this.transform.FindChild("Big Knife");
	}
	
	//This function is to show the selected weapon.
	//Several objects that are inside this object will also be shown at once
	private void ShowWeapon(string p_weapon, bool isShow)
	{
		GameObject.Find(p_weapon).renderer.enabled = isShow;
		
		if (string.CompareOrdinal(p_weapon, "Balisong") == 0)
		{
			GameObject.Find("balisonghandleA").renderer.enabled = isShow;
			GameObject.Find("balisonghandleB").renderer.enabled = isShow;
		}
	}
	
	public void WeaponStrike()
	{
	}
}
