/*
 * A dialog shade that fades a sprite in when shown and out when hidden, each fade taking 0.4
 * seconds. Awake keeps the editor color as the visible target and starts the sprite fully
 * transparent. Show and Hide each stop whichever tween is still running, so only one fade acts on
 * the color at a time.
 */
using Tween;
using UnityEngine;

[AddComponentMenu("Belvania/Dialogs/Solid Color Shade")]
public class SolidColorShade : DialogShade
{
    const float TRANSITION_TIME = 0.4f;
    
    private Color _activeColor;
    private Color _hidedColor;
    private BaseTween _transition;
    
    public tk2dBaseSprite Shade;
    
    void Awake()
    {
        _hidedColor = _activeColor = Shade.color;
        _hidedColor.a = 0f;
        Shade.color = _hidedColor;
    }
    
    public override bool Show()
    {
        // Does nothing and returns false when the base shade refuses to show.
        if(!base.Show())
            return false;
        
        if(_transition != null)
            Shade.StopTween(_transition);
        
        // The object is activated before fading in because Hide deactivates it at the end of its
        // fade.
        Shade.gameObject.SetActive(true);
        
        _transition = new EaseExponentialIn(new ColorTo(_activeColor, TRANSITION_TIME, ColorChannels.RGBA));
        Shade.RunTween(_transition);
        
        return true;
    }
    
    public override bool Hide()
    {
        if(!base.Hide())
            return false;
        
        if(_transition != null)
            Shade.StopTween(_transition);
        
        // Deactivation is sequenced after the fade. If Show stops this tween partway, the
        // deactivate step never runs and the shade stays active.
        _transition = new Sequence(new EaseExponentialIn(new ColorTo(_hidedColor, TRANSITION_TIME, ColorChannels.RGBA)),
                                   new InvokeAction(() => Shade.gameObject.SetActive(false)));
        
        Shade.RunTween(_transition);
        
        return true;
    }
}
