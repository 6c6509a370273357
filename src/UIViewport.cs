using UnityEngine;

// Sets the camera's viewport rect to cover the area between the two specified corners in the UI.
[ RequireComponent( typeof( Camera ) ) ]
[ AddComponentMenu( "NGUI/UI/Viewport Camera" ) ]
[ ExecuteInEditMode ]
public class UIViewport : MonoBehaviour
{
    // Camera used to project the corners to screen space.
    public Camera sourceCamera;

    // Corners of the area that the camera will be placed in.
    public Transform topLeft;

    public Transform bottomRight;

    public float fullSize = 1.0f;

    // This gameObject's camera.
    private Camera mCam;

    #region Unity API

    void Start()
    {
        mCam = GetComponent< Camera >();

        if ( sourceCamera == null )
        {
            sourceCamera = Camera.main;
        }
    }

    void LateUpdate()
    {
        if ( topLeft != null && bottomRight != null )
        {
            // Only topLeft's active state hides the frame; bottomRight's state is not checked.
            if ( topLeft.gameObject.activeInHierarchy )
            {
                Vector3 topLeftScreen     = sourceCamera.WorldToScreenPoint( topLeft.position );
                Vector3 bottomRightScreen = sourceCamera.WorldToScreenPoint( bottomRight.position );

                // Viewport rect is normalized 0..1 with y measured from the bottom, so bottomRight
                // supplies the origin's y. Example: on a 1000x500 screen, corners at (200,400) and
                // (600,100) give x 0.2, y 0.2, width 0.4, height 0.6.
                var pixelRect = new Rect( topLeftScreen.x    / Screen.width,
                                         // Switcheroo top/bottom
                                         bottomRightScreen.y / Screen.height,
                                         ( bottomRightScreen.x - topLeftScreen.x ) / Screen.width,
                                         ( topLeftScreen.y     - bottomRightScreen.y ) / Screen.height );

                // Ortho size scales with the fraction of screen height covered, so content keeps
                // its on-screen scale; a rect 0.6 high with fullSize 1 gives 0.6.
                var newSize = fullSize * pixelRect.height;

                // Assign only on change to avoid redundant camera updates each frame.
                if ( pixelRect != mCam.rect )
                {
                    mCam.rect = pixelRect;
                }

                if ( mCam.orthographicSize != newSize )
                {
                    mCam.orthographicSize = newSize;
                }

                mCam.enabled = true;
            }
            else
            {
                mCam.enabled = false;
            }
        }
    }

    #endregion
}
