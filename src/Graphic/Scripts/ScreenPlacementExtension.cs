/*
 * Moves a transform onto one of nine screen anchors (corners, edge midpoints or centre),
 * optionally inset by a pixel offset. Every public overload, whether it starts from a GameObject
 * or a Transform, forwards to DoScreenPlacement, filling in a zero offset and Camera.main for any
 * argument it omits. That method turns the anchored screen point into a world point through the
 * camera and writes it straight into the target's position, so calling it every frame keeps the
 * target pinned when the screen size changes.
 */
using UnityEngine;

public static class ScreenPlacementExtension 
{
    /// <summary>
    /// With no offset or camera given, the target lands exactly on the anchor as seen through
    /// Camera.main.
    /// </summary>
    public static void ScreenPlacement(this GameObject target, ScreenPosition position)
    {
        DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
    }

    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Camera renderingCamera)
    {
        DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
    }

    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge)
    {
        DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
    }

    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
    {
        DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
    }

    public static void ScreenPlacement(this Transform target, ScreenPosition position)
    {
        DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
    }

    public static void ScreenPlacement(this Transform target, ScreenPosition position, Camera renderingCamera)
    {
        DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
    }

    public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge)
    {
        DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
    }

    public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
    {
        DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
    }

    /// <summary>
    /// Offsets are measured inward from the anchored edge: x is added on the left and middle
    /// columns and subtracted on the right, while y is subtracted on the upper and middle rows and
    /// added on the lower row. For example, UpperRight on an 800 by 480 screen with offset (10, 20)
    /// gives screen point (790, 460). The z given to ScreenToWorldPoint is the target's z minus the
    /// camera's z, a distance from the camera, so the target keeps its depth when the camera faces
    /// along the world z axis.
    /// </summary>
    private static void DoScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
    {
        // Store the calculated position.
        Vector3 calcPosition = Vector3.zero;

        // Calculate the z potition of the placement object.
        float zPosition = -renderingCamera.transform.position.z + target.position.z;

        // Execute a switch statement for the different screen positions.
        switch (position)
        {
            // A position that matches none of the cases leaves calcPosition at zero, so the target
            // is moved to the world origin.
            case ScreenPosition.UpperLeft:
                calcPosition = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, zPosition));
                break;
            case ScreenPosition.UpperMiddle:
                // Screen.width / 2 is integer division, so on an odd width such as 481 the middle
                // column sits at pixel 240.
                calcPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, zPosition));
                break;
            case ScreenPosition.UpperRight:
                calcPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, zPosition));
                break;

            case ScreenPosition.Left:
                // In the middle row a positive y offset moves the target down from the centre
                // line, the same direction as on the upper row.
                calcPosition = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, zPosition));
                break;
            case ScreenPosition.Middle:
                calcPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, zPosition));
                break;
            case ScreenPosition.Right:
                calcPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, zPosition));
                break;

            case ScreenPosition.LowerLeft:
                calcPosition = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, pixelsFromEdge.y, zPosition));
                break;
            case ScreenPosition.LowerMiddle:
                calcPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, pixelsFromEdge.y, zPosition));
                break;
            case ScreenPosition.LowerRight:
                calcPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, pixelsFromEdge.y, zPosition));
                break;
        }

        // Set the new position.
        target.transform.position = calcPosition;
    }
}
