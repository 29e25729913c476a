/*
 * Static shortcuts that hand back the shared localization and UI manager instances.
 */
using UnityEngine;

public class Game
{
	public static ILocalizedResource GetLocalizationManager()
	{
		return LocalizationManager.GetInstance();
	}

	public static UIManager GetUIManager()
	{
		return UIManager.GetInstance();
	}
}
