/*
 * Turns this object every frame to face the highest-depth perspective camera found at Start,
 * optionally turning it half a turn about Y and keeping only its yaw.
 */
using UnityEngine;

public sealed class LookAtCamera : MonoBehaviour
{
    private Transform cameraTransform;
    private Transform myTransform;

    public bool flipAroundYAxis = true;
    public bool lockY;

    void Start( )
    {
        float highestDepth = 0.0f;
        foreach ( Camera cam in Camera.allCameras )
        {
            if ( cam.orthographic == true )
                continue;

            // The null check lets the first perspective camera win even at negative depth. After
            // that, only a strictly greater depth replaces it. For example, depths -1 then 0 pick
            // 0.
            if ( cameraTransform == null || cam.depth > highestDepth )
            {
                cameraTransform = cam.transform;
                highestDepth = cam.depth;
            }
        }

        myTransform = transform;
    }

    void Update( )
    {
        if ( cameraTransform == null )
            return;

        myTransform.LookAt( cameraTransform.position, Vector3.up );

        if ( flipAroundYAxis == true )
            myTransform.rotation = Quaternion.Euler( 0, 180, 0 ) * myTransform.rotation;

        if ( lockY == true )
            myTransform.rotation = Quaternion.Euler( 0, myTransform.rotation.eulerAngles.y, 0 );
    }
}
