/*
 * Moves this object once, at start, so it sits a fixed pixel Distance from the chosen screen edge
 * as seen by the gun camera. It projects the world position into screen space, replaces one screen
 * axis with the edge offset, and projects the result back into the world. The projected z is
 * always kept, so the object's depth from the camera does not change.
 */
using UnityEngine;

public class AlignObjectToScreen : MonoBehaviour
{
    public AlignType AlignTo;
    public float Distance;
    /// <summary>
    /// World position captured at Start, before the object is moved; every projection is taken from
    /// this point.
    /// </summary>
    private Vector3 mStartPosition;
    /// <summary>
    /// Screen-space point (x, y in pixels, z as depth) that is projected back into the world.
    /// </summary>
    private Vector3 mBaseScreenPos;

    // Use this for initialization
    void Start()
    {
        mStartPosition = transform.position;
        // For example, with Top, a 1080-pixel-high screen and Distance 100, y becomes 980 and x
        // and z come from the original projection.
        switch (AlignTo)
        {
            case AlignType.Top:
                mBaseScreenPos = new Vector3(GunManager.Instance.GunCamera.WorldToScreenPoint(mStartPosition).x,
                Screen.height - Distance, GunManager.Instance.GunCamera.WorldToScreenPoint(mStartPosition).z);
                break;
            case AlignType.Bottom:
                mBaseScreenPos = new Vector3(GunManager.Instance.GunCamera.WorldToScreenPoint(mStartPosition).x,
                Distance, GunManager.Instance.GunCamera.WorldToScreenPoint(mStartPosition).z);
                break;
            case AlignType.Left:
                mBaseScreenPos = new Vector3(Distance, GunManager.Instance.GunCamera.WorldToScreenPoint(mStartPosition).y,
                GunManager.Instance.GunCamera.WorldToScreenPoint(mStartPosition).z);
                break;
            case AlignType.Right:
                mBaseScreenPos = new Vector3(Screen.width - Distance, GunManager.Instance.GunCamera.WorldToScreenPoint(mStartPosition).y,
                GunManager.Instance.GunCamera.WorldToScreenPoint(mStartPosition).z);
                break;
                // none projects and unprojects the point unchanged, so the object only snaps to
                // its projected position.
                case AlignType.none:
                mBaseScreenPos = GunManager.Instance.GunCamera.WorldToScreenPoint(mStartPosition);
                break;
            default:
                // An unlisted value leaves mBaseScreenPos at Vector3.zero, so the unprojection
                // below uses the screen origin at zero depth.
                break;
        }
        transform.position = GunManager.Instance.GunCamera.ScreenToWorldPoint(mBaseScreenPos);
    }
}
