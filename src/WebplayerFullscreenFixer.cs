/*
 * While windowed, records Screen.currentResolution each frame. Once fullscreen, if the current
 * resolution differs from that record, it requests fullscreen at the recorded size.
 */
using UnityEngine;

public class WebplayerFullscreenFixer : MonoBehaviour
{
    private int nonFullScreenResolutionx;
    private int nonFullScreenResolutiony;

    void Update()
    {
        if (!Screen.fullScreen)
        {
            nonFullScreenResolutionx = Screen.currentResolution.width;
            nonFullScreenResolutiony = Screen.currentResolution.height;
        }
        else if (nonFullScreenResolutionx != Screen.currentResolution.width ||
            nonFullScreenResolutiony != Screen.currentResolution.height)
        {
            Screen.SetResolution(nonFullScreenResolutionx, nonFullScreenResolutiony, true);
        }
    }
}
