using UnityEngine;

public class UIAutoScrollLabel : UILabel
{
	private const float SCROLL_SPEED = 0.5F;

	public bool isShowing;

	private Vector3 m_startPosition;

	protected override void Awake()
	{
		base.Awake();
		m_startPosition = transform.localPosition;
	}

	//Scrolls the text up while showing, back to the start when not
	void Update()
	{
		if (isShowing)
		{
			transform.Translate(0.0F, SCROLL_SPEED * Time.deltaTime, 0.0F, Space.Self);
		}
		else
		{
			transform.localPosition = m_startPosition;
		}
	}
}
