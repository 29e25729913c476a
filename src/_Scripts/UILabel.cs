using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string Value = string.Empty;
	public TextAnchor alignment;
	public Color fontColor;

	private string m_font;

	//the font that the label is drawn with, in the player's language or else English
	public Font fontAsset { get; private set; }

	public string font
	{
		get { return m_font; }
		set
		{
			m_font = value;
			fontAsset = Game.GetLocalizationManager().getFont(value);
		}
	}

	protected virtual void Awake()
	{
		Game.GetUIManager().controls[transform.parent.name + "/" + name] = this;
	}
}
