using UnityEngine;
using System.Collections;

/// <summary>
/// Sweeps the weapon's grandparent back and forth, and reports hand, table and sphere contacts to
/// CoreScript.
/// </summary>
public class WeaponController : MonoBehaviour 
{
	private const float CURVE_MAGNITUDE = 8.0F;
	private const float CURVE_ELEVATION = 7.5F;
	private const float START_TIME = 1.5F;
	private const float RESUME_TIME = 0.2F;
	private const float REPEAT_TIME = 1.0F;
	private const float PAUSE_TIME = 0.1F;
	
	private const float START_POS_X = 0.0F;
	private const float START_POS_Z = 2.0F;
	private const float END_POS_X = 11.5F;
	private const float END_POS_Z = 1.0F;
	private const float HEIGHT = 7.5F;

	
	private Transform m_transform;
	private Transform m_weaponPointer;
	private bool m_isClockwise;
	private float m_repeatRate = REPEAT_TIME/150.0F;
	
	private int m_stepMultiplier;
	private float[] ROTATION_STEP = {25.0F, 35.0F, 45.0F, 60.0F};
	private float m_actualrotationStep;
	
	private float m_resumeMotion;
	
	private bool m_isFirstStrike = true;
	private float m_rotationY;
	private bool m_animate;
	
	void Awake()
	{
		m_transform = transform;
		SetVisibleWeapon();
		
		m_animate = true;
		m_isFirstStrike = true;
	}

	/// <summary>
	/// Inside FixedUpdate, Time.deltaTime is the fixed step. The pause counts down from PAUSE_TIME,
	/// and animation restarts once it reaches zero.
	/// </summary>
	void FixedUpdate()
	{
		if (m_resumeMotion > 0.0F)
		{
			m_resumeMotion -= Time.deltaTime;
			if (m_resumeMotion <= 0.0F)
			{
				m_animate = true;
			}
		}
	}
	
	void Update()
	{
		//set up conditions that it will not animate
		if (m_animate == false)
			return;
	
		if (CoreScript.isLose)
			return;
		
		// The step is in degrees per second, e.g. 25 * 0.02 s = 0.5 degrees per frame.
		// m_stepMultiplier must stay within 0..3.
		m_actualrotationStep = ROTATION_STEP[m_stepMultiplier] * Time.deltaTime;

		//Ping pong motion calculation
		if (m_isClockwise)
		{
			m_rotationY += m_actualrotationStep;

			if (m_rotationY > 0.0F)
			{
				m_isClockwise = false;
			}
		}
		else
		{
			m_rotationY -= m_actualrotationStep;
			if (m_rotationY < -180.0F) 
			{
				m_isClockwise = true;
			}
		}
		
		//Weapon reposition
		m_transform.localPosition = new Vector3(m_transform.localPosition.x, 0.0F, m_transform.localPosition.z);
		
		//Motion Calculation
		m_transform.parent.parent.localEulerAngles = new Vector3(0.0F, m_rotationY, 0.0F);
	}
	
	public void CheckScore()
	{
		// Only exact scores change speed, so a score that skips past a threshold keeps the current
		// tier.
		switch(CoreScript.score)
		{
			case 75:
				m_stepMultiplier = 0;
				break;
			case 100:
				m_stepMultiplier = 1;
				break;
			case 150:
				m_stepMultiplier = 2;
				break;
			case 200:
				m_stepMultiplier = 3;
				break;
		}
	}
	
	//Set up visible weapon based on player's preference
	private void SetVisibleWeapon()
	{
		// Hides every weapon first. The first enabled preference in this order wins; if none is
		// set, nothing is shown and currWeapon is left unchanged.
		this.renderer.enabled = false;
		ShowWeapon("Cottonbud", false);
		ShowWeapon("Ballpen", false);
		ShowWeapon("Balisong", false);
		ShowWeapon("Pencil", false);
		ShowWeapon("Toothpick", false);
		
		//Check if player enables the weapon and show the corresponding weapon
		if (PlayerPrefs.GetInt("Box_Weapon_BigKnife") == 1)
		{
			this.renderer.enabled = true;
			CoreScript.currWeapon = "BigKnife";
		}
		else if (PlayerPrefs.GetInt("Box_Weapon_CottonBud") == 1)
		{
			ShowWeapon("Cottonbud", true);
			CoreScript.currWeapon = "Cottonbud";
		}
		else if (PlayerPrefs.GetInt("Box_Weapon_Ballpen") == 1)
		{
			ShowWeapon("Ballpen", true);
			CoreScript.currWeapon = "Ballpen";
		}
		else if (PlayerPrefs.GetInt("Box_Weapon_Balisong") == 1)
		{
			ShowWeapon("Balisong", true);
			CoreScript.currWeapon = "Balisong";
		}
		else if (PlayerPrefs.GetInt("Box_Weapon_Pencil") == 1)
		{
			ShowWeapon("Pencil", true);
			CoreScript.currWeapon = "Pencil";
		}
		else if (PlayerPrefs.GetInt("Box_Weapon_Toothpick") == 1)
		{
			ShowWeapon("Toothpick", true);
			CoreScript.currWeapon = "Toothpick";
		}
	}
	
	//This function is to show the selected weapon.
	//Several objects that are inside this object will also be shown at once
	private void ShowWeapon(string p_weapon, bool isShow)
	{
		// GameObject.Find returns null for missing or inactive objects, and this line then throws.
		GameObject.Find(p_weapon).renderer.enabled = isShow;
		
		if (string.CompareOrdinal(p_weapon, "Balisong") == 0)
		{
			GameObject.Find("balisonghandleA").renderer.enabled = isShow;
			GameObject.Find("balisonghandleB").renderer.enabled = isShow;
		}
	}
	
	
	
	//this resume the motion of the weapon
	public IEnumerator ResumeMotion()
	{
		// Only restarts the pause timer; FixedUpdate re-enables motion when it runs out.
		m_resumeMotion = PAUSE_TIME;
		return null;
	}
	
	//weapon control when it starts striking the hand
	public void StrikeWeapon()
	{
		m_resumeMotion = PAUSE_TIME; //This is to set the time where forward motion of the weapon will not recognized by CoreScript
		
		m_animate = false;

		//Move down the position of the weapon during collision for some tweaks in case that it won't hit the hand colliders.
		if(m_transform.localPosition.y == 0.0F)
			m_transform.Translate(0.0F, -3.0F, 0.0F, Space.Self);
	}
	
	public void MissStrikeWeapon()
	{
		// Drops without checking height, unlike StrikeWeapon.
		m_transform.Translate(0.0F, -3.0F, 0.0F, Space.Self);
	}
	
	public void PauseMotion()
	{
		m_animate = false;
	}
	
	public void Reset()
	{
		//Restore to original position.
		m_transform.localPosition = new Vector3(0.0F, 0.0F, 0.0F);
		
		//Call to reset the angle of rotation of upperarm
		m_transform.parent.parent.localEulerAngles = new Vector3(0.0F, (0.0F), 0.0F);

		//Reset all variables
		m_rotationY = 0.0F;
		m_stepMultiplier =0;
		m_actualrotationStep = 0.0F;
		
		// Returns to the initial state: turning toward negative angles, with the next non-hand
		// contact treated as the first strike.
		m_isClockwise = false;
		
		m_animate = true;
		m_isFirstStrike = true;
	}
	
	void WeaponTrigger()
	{
		CoreScript.GameOver();
	}
	
	//Returns the repeat rate decreased by the given speed.
	private float SpeedUpWeapon(float p_speed)
	{
		return m_repeatRate - p_speed;	
	}

	/// <summary>
	/// Hand hits score and update speed. The first non-hand contact of any kind uses up the
	/// first-strike flag; after that, every table contact counts as a miss.
	/// </summary>
	void OnTriggerEnter(Collider pCollider)
	{
		if (string.CompareOrdinal(pCollider.tag, "Hand") == 0)
		{
			CoreScript.PlayHandStabSfx();
			CoreScript.SetScore();
			CoreScript.ShowHandStab(getBloodPosition(pCollider));
            CheckScore();
			switch ((pCollider).name) 
			{
				case "FPinkyCollider":
				case "MPinkyCollider":
					CoreScript.SetPinkyScore();
					break;
				case "FIndexCollider":
				case "MIndexCollider":
					CoreScript.SetIndexScore();
					break;
				case "FThumbCollider":
				case "MThumbCollider":
					CoreScript.SetThumbScore();
					break;
				case "FRingCollider":
				case "MRingCollider":
					CoreScript.SetRingScore();
					break;
				case "FMiddleCollider":
				case "MMiddleCollider":
					CoreScript.SetMiddleScore();
					break;
			}
		}
		else
		{	
			if (string.CompareOrdinal(pCollider.tag, "Sphere") == 0)
			{
				CoreScript.PlayHandSfx(); //Play sfx for hand hitted
				WeaponTrigger();
			}
			
			//A stab between the fingers marks the table
			if ((pCollider.name).Contains("Spaces"))
			{
				CoreScript.InstWoodStab(m_transform.position);
				CoreScript.PlayWoodSfx();
			}
			
			//Activate miss condition if it is not the first strike
			if (m_isFirstStrike == true)
			{
				m_isFirstStrike = false;
			}
			else if ((pCollider.name).Contains("Spaces"))
			{
				CoreScript.CheckMiss();
			}
		}
	}
	
	
	//For blood position
	private Vector3 bloodPos = new Vector3(0,0,0);
	private Vector3 getBloodPosition(Collider pCollider)
	{
		// Places the blood mark 0.25 above the finger collider.
		bloodPos = new Vector3(pCollider.transform.position.x,
					pCollider.transform.position.y + 0.25F,
					pCollider.transform.position.z);
		return bloodPos;
	}
}
