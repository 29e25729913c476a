using UnityEngine;

public class HighScore
{
	private const string PREF_SCORE = "highScore";
	private const string PREF_NAME = "highScoreName";

	private static HighScore m_inst = null;

	public static HighScore Instance
	{
		get
		{
			if (m_inst == null)
			{
				m_inst = new HighScore();
			}
			return m_inst;
		}
	}

	//A final score is a high score when it beats the best one kept
	public bool IsFinalScoreValid(int p_score)
	{
		return p_score > PlayerPrefs.GetInt(PREF_SCORE);
	}

	public void SaveHighScore(string p_name, int p_score)
	{
		PlayerPrefs.SetInt(PREF_SCORE, p_score);
		PlayerPrefs.SetString(PREF_NAME, p_name);
		PlayerPrefs.Save();
	}
}
