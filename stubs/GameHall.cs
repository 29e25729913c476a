// Stand-in for the publisher's game-hall SDK (GameHall, NetworkHTTPInterface), a server not to be had here:
// the device is offline unless the player's `online` (or a test) says so; the hall and the achievement
// submissions print the call.
using UnityEngine;

public class NetworkHTTPInterface
{
	public static bool isConnectedToServer;
}

public class GameHall
{
	private static GameHall s_instance;

	public static GameHall GetInstance()
	{
		return s_instance ?? (s_instance = new GameHall());
	}

	public void showHall()
	{
		Debug.Log("GameHall.showHall()");
	}

	public void submitAchievement(string p_achievementId, string[] p_params)
	{
		Debug.Log("GameHall.submitAchievement(" + p_achievementId + ", " + string.Join(", ", p_params) + ")");
	}
}
