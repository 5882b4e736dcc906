using UnityEngine;

/// <summary>
/// Simple script which can be used to ensure a consistent screen height across mobile devices of varying aspect ratios.
/// Define the desired resolution height which will be applied to the device rendering the game when it first starts,
/// and the script will calculate an aspect ratio appropriate height target for that resolution.
/// </summary>
[AddComponentMenu( "Daikon Forge/Examples/General/Set Mobile Resolution" )]
public class SetMobileResolution : MonoBehaviour
{
    /// <summary>
    /// Start runs once, on the first frame the component is enabled, so the resolution is set only
    /// at startup and later screen changes are not followed.
    /// </summary>
    private void Start()
    {

        // only perform resolution change when this is a standalone player, because we shouldn't muck with the editor :)
        if( Application.isPlaying && !Application.isEditor )
            SetScreenResolutionZ( 720 );

    }
    /// <summary>
    /// Specify your desired resolution height, and this method will determine the correct
    /// aspect ratio for the device rendering this game then calculate the appropriate width to
    /// match, and apply the resulting fullscreen resolution.
    /// </summary>
    /// <param name="newHeight">New Height.</param>
    public static void SetScreenResolutionZ( int newHeight )
    {

        // get ratio between width and height
        float aspectRatio = (float)Screen.width / (float)Screen.height;

        // calculate appropriate height based on aspect ratio
        Vector2 newResolution = new Vector2( (int)(newHeight * aspectRatio), newHeight );
        // The width is the current aspect ratio times the height, truncated toward zero: a
        // 1920x1080 screen gives 720 * 1.777… = 1280, so 1280x720.
        print( newResolution );
        // apply new resolution
        Screen.SetResolution( (int)newResolution.x, (int)newResolution.y, true );

    }

}
