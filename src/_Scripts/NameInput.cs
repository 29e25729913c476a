/*
 * Lets the player spell a five-letter name from arrow-button UI events. Left and right move a
 * cursor across five text boxes, and up and down cycle the letter under it. Accept saves the name
 * with CoreScript.score as the high score, then calls CoreScript.MoveGameOverBtn.
 */
using UnityEngine;

public class NameInput : MonoBehaviour
{
	private const string LETTERS = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
	private const int NAME_LENGTH = 5;

	private TextMesh[] m_letterBoxes = new TextMesh[NAME_LENGTH];
	/// <summary>
	/// Each box's index into LETTERS, all 0 at start to match the "A" that Awake shows.
	/// </summary>
	private int[] m_letters = new int[NAME_LENGTH];
	private int m_box;

	void Awake()
	{
		for (int idx = 0; idx < NAME_LENGTH; idx++)
		{
			m_letterBoxes[idx] = GameObject.Find("LetterBox" + (idx + 1)).GetComponent<TextMesh>();
			m_letterBoxes[idx].text = LETTERS[0].ToString();
		}
	}

	void Update()
	{
		UIEvent uiEvent = UIManager.GetInstance().getEvent();
		if (uiEvent == null)
			return;

		object[] param = uiEvent.param as object[];
		switch (param[0].ToString())
		{
		case "Btn_Up_Arrow":
			ChangeLetter(1);
			break;
		case "Btn_Down_Arrow":
			// Stepping by 25 is one step back modulo 26 and keeps the index from going negative,
			// so A at 0 goes to (0 + 25) % 26 = 25, which is Z.
			ChangeLetter(LETTERS.Length - 1);
			break;
		case "Btn_Left_Arrow":
			if (m_box > 0)
				m_box--;
			break;
		case "Btn_Right_Arrow":
			if (m_box < NAME_LENGTH - 1)
				m_box++;
			break;
		case "Btn_Accept":
			HighScore.Instance.SaveHighScore(GetName(), CoreScript.score);
			CoreScript.MoveGameOverBtn();
			break;
		}
	}

	private void ChangeLetter(int p_step)
	{
		m_letters[m_box] = (m_letters[m_box] + p_step) % LETTERS.Length;
		m_letterBoxes[m_box].text = LETTERS[m_letters[m_box]].ToString();
	}

	private string GetName()
	{
		string playerName = string.Empty;
		// The name comes from the shown texts, which ChangeLetter keeps in step with m_letters.
		foreach (TextMesh letterBox in m_letterBoxes)
		{
			playerName += letterBox.text;
		}
		return playerName;
	}
}
