using UnityEngine;

public class UIButton : MonoBehaviour
{
	public Texture2D normalState;
	public Texture2D hitState;

	public Texture2D Display
	{
		get { return renderer.material.mainTexture as Texture2D; }
		set { renderer.material.mainTexture = value; }
	}

	void OnMouseDown()
	{
		if (IsActive())
		{
			Display = hitState;
		}
	}

	//Released anywhere after a press, over the button or off it
	void OnMouseUp()
	{
		if (IsActive())
		{
			Display = normalState;
		}
	}

	void OnMouseUpAsButton()
	{
		if (IsActive())
		{
			Display = normalState;
			UIManager.GetInstance().RaiseEvent(new UIEvent(new object[] { name }));
		}
	}

	//Only an enabled button that can be seen is pressed
	private bool IsActive()
	{
		return enabled && renderer.enabled;
	}
}
