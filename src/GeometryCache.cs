using UnityEngine;

/// <summary>
/// Remembers the camera that visibility tests are made against, so several points can be tested
/// against the same view.
/// </summary>
public static class GeometryCache
{
    private static Camera sCamera;
    private static bool sUseCamera;

    /// <summary>
    /// Sets the camera for the following tests; with use false the tests pass everything.
    /// </summary>
    public static void SetCameraInfo(bool use, Camera camera)
    {
        sUseCamera = use;
        sCamera = camera;
    }

    /// <summary>
    /// True when a box of half size extents around position is at least partly in front of the
    /// camera and inside its view.
    /// </summary>
    public static bool InCameraScreen(Vector3 position, Vector3 extents)
    {
        if (!sUseCamera || sCamera == null)
        {
            return true;
        }
        for (int i = 0; i < 8; i++)
        {
            Vector3 corner = position + new Vector3((i & 1) == 0 ? -extents.x : extents.x, (i & 2) == 0 ? -extents.y : extents.y, (i & 4) == 0 ? -extents.z : extents.z);
            Vector3 view = sCamera.WorldToViewportPoint(corner);
            if (view.z > 0f && view.x >= 0f && view.x <= 1f && view.y >= 0f && view.y <= 1f)
            {
                return true;
            }
        }
        return false;
    }
}
