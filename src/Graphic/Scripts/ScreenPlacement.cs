using UnityEngine;

public class ScreenPlacement : MonoBehaviour 
{
    public ScreenPosition position;
    public Vector2 pixelOffset;

    private Camera       m_uiCamera;                // Reference to the UI camera.
    private const float  m_baseWidth  = 480.0F;     // The iPhone and Android base screen width.
    private const float  m_baseHeight = 320.0F;     // The iPhone and Android base screen height.

    private void Start()
    {   
        // Get a reference to the UI camera.
        this.m_uiCamera = GameObject.Find("UI Camera").GetComponent<Camera>();

        // Factor in the screen resolution while applying offset.
        this.pixelOffset.x = this.pixelOffset.x * Screen.width / m_baseWidth;
        this.pixelOffset.y = this.pixelOffset.y * Screen.height / m_baseHeight;
    }

    private void Update()
    {
        // Do screen placement.
        ScreenPlacementExtension.ScreenPlacement(this.transform, position, pixelOffset, m_uiCamera);
    }
}
