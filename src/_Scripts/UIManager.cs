using UnityEngine;
using System.Collections.Generic;

public class UIEvent
{
	//[0] is the name of the control that raised it
	public object param;

	public UIEvent(object[] p_param)
	{
		param = p_param;
	}
}

public class UIManager
{
	private static UIManager m_inst = null;

	//the labels by "parent/name"
	public Dictionary<string, UILabel> controls = new Dictionary<string, UILabel>();

	private UIEvent m_event;
	private int m_eventFrame = -1;

	public static UIManager GetInstance()
	{
		if (m_inst == null)
		{
			m_inst = new UIManager();
		}
		return m_inst;
	}

	//Every caller in the same frame gets the same event
	public UIEvent getEvent()
	{
		return m_eventFrame == Time.frameCount ? m_event : null;
	}

	public void RaiseEvent(UIEvent p_event)
	{
		m_event = p_event;
		m_eventFrame = Time.frameCount;
	}
}
