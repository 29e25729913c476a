/*
 * Keeps a cheat on/off flag in PlayerPrefs and shows it on a toggle button whose textures swap
 * with the state. Start must run before enableCheat is set, because the setter redraws the static
 * button that Start finds.
 */
using UnityEngine;

public class CheatsController : MonoBehaviour 
{
    public Texture2D activateImage;
    public Texture2D deactivateImage;
    public const string PREF_CHEAT = "cheatState";

    public static bool enableCheat
    {
        get
        {
            // Stored as 1 or 0. A missing key reads as 0, so cheats start off.
            return (PlayerPrefs.GetInt(PREF_CHEAT, 0) == 1);
        }
        set
        {
            PlayerPrefs.SetInt(PREF_CHEAT, (value ? 1 : 0));

            SetButtonDisplay();
            SetupCheats();
        }
    }

    static UnityEngine.Texture2D[] buttonTextures = new UnityEngine.Texture2D[4];
	
	private const int ACTIVATE_NORMAL = 0;
	private const int ACTIVATE_HIT = 1;
	private const int DEACTIVATE_NORMAL = 2;
	private const int DEACTIVATE_HIT = 3;

    /// <summary>
    /// Static, so the last CheatsController to run Start owns the button.
    /// </summary>
    static UIButton btnCheat;

    void Start()
    {
        // The hit texture is always the opposite of the normal one, so a press previews the state
        // the button will switch to.
        buttonTextures[ACTIVATE_NORMAL] = activateImage;
        buttonTextures[ACTIVATE_HIT] = deactivateImage;
        buttonTextures[DEACTIVATE_NORMAL] = deactivateImage;
        buttonTextures[DEACTIVATE_HIT] = activateImage;

        //assign button
        btnCheat = transform.FindChild("Btn_Cheat").GetComponent<UIButton>();

        SetButtonDisplay();
    }

    static void SetButtonDisplay()
    {
        if (enableCheat)
        {
            btnCheat.Display = buttonTextures[ACTIVATE_NORMAL];
            btnCheat.normalState = buttonTextures[ACTIVATE_NORMAL];
            btnCheat.hitState = buttonTextures[ACTIVATE_HIT];
        }
        else
        {
            btnCheat.Display = buttonTextures[DEACTIVATE_NORMAL];
            btnCheat.normalState = buttonTextures[DEACTIVATE_NORMAL];
            btnCheat.hitState = buttonTextures[DEACTIVATE_HIT];
        }
    }

    static void SetupCheats()
    {
    }
}
