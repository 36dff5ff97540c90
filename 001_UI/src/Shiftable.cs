/*
 * Moves a UI content transform down by the ad banner height, scaled by the canvas scale factor,
 * while a banner is shown and ads have not been removed. The position is reset from those flags on
 * each FixedUpdate, so buying ad removal moves the content back.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shiftable : MonoBehaviour
{
    /// <summary>
    /// Set by AppDelegate's Appodeal.BannerShown handler.
    /// </summary>
    public static bool BannerShown = false;
    
    public Transform content;
    public CanvasScaler scaler;
    
    private Vector3 defaultPosition;
    private Vector3 shiftedPosition;

    private void Start()
    {
        defaultPosition = content.localPosition;
        // Example: BannerHeight 50 and scaleFactor 2 put the shifted position 100 units below the
        // default.
        shiftedPosition = defaultPosition + Vector3.down * Units.BannerHeight * scaler.scaleFactor;

        if(BannerShown && !Player.IsNoAdsPurchased)
            content.localPosition = shiftedPosition;
    }

    private void FixedUpdate()
    {
        if(!BannerShown || Player.IsNoAdsPurchased)
            content.localPosition = defaultPosition;
        else
            content.localPosition = shiftedPosition;
    }
}
