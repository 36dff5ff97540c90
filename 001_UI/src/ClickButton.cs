/*
 * A button drawn as two sprites, a top face and a bottom base. The top is moved by an offset while
 * pressed and returned on release. Pressing also tells an enclosing ButtonGroup to make this
 * button the selected one. IsEnabled recolors both sprites, and IsSelected toggles the Selection
 * sprite's object.
 */
using UnityEngine;

public class ClickButton : Button
{
    #region prefab references
    [Header("Prefabs")]
    public tk2dBaseSprite Top;
    public tk2dBaseSprite Bottom;
    
    public tk2dBaseSprite Selection;
    
    public GameObject Content;
    #endregion
    
    #region properties settable in editor
    [Header("Settings")]
    public float PressOffset;
    public Color EnabledTopColor;
    public Color EnabledBottomColor;
    public Color DisabledTopColor;
    public Color DisabledBottomColor;
    #endregion
    
    #region protected functions
    protected override void Awake()
    {
        base.Awake();
        // With no offset set in the editor, the offset becomes the height gap between the two
        // sprites; for example, Top at y=10 and Bottom at y=4 give -6.
        if(PressOffset == 0f)
            PressOffset = Bottom.transform.localPosition.y - Top.transform.localPosition.y;

        // Rest position of the top sprite, captured once. Release restores it and each press
        // starts from it, so repeated presses don't accumulate.
        _position = Top.transform.localPosition;
    }
    
    protected override void PressEffect()
    {
        base.PressEffect();

        Top.transform.localPosition = Help.Translate(_position, 0f, PressOffset, 0f);

        // Looked up on every press, so the button works with or without a group.
        ButtonGroup parent = GetComponentInParent<ButtonGroup>();
        if(parent != null)
        {
            parent.SwitchSelection(this);
        }
    }
    
    protected override void ReleaseEffect()
    {
        base.ReleaseEffect();
        Top.transform.localPosition = _position;
    }
    #endregion //protected functions
    
    #region protected declarations
    protected Vector3 _position;
    #endregion //protected declarations

    #region properties
    public bool IsEnabled
    {
        get { return _isEnabled; }
        set
        {
            _isEnabled = value;
            // Colors are applied only when all four configured colors have nonzero alpha. If any
            // alpha is zero (for example a color left at 0,0,0,0), the product is 0 and the
            // sprites keep their current colors.
            if(EnabledTopColor.a * EnabledBottomColor.a * DisabledTopColor.a * DisabledBottomColor.a > 0)
            {
                if(_isEnabled == true)
                {
                    Top.color = EnabledTopColor;
                    Bottom.color = EnabledBottomColor;
                }
                else
                {
                    Top.color = DisabledTopColor;
                    Bottom.color = DisabledBottomColor;
                }
            }
        }
    }
    
    public bool IsSelected
    {
        get { return _isSelected; }
        set
        {
            _isSelected = value;
            // The Selection sprite is optional; without one, only the flag changes.
            if(Selection != null)
                Selection.gameObject.SetActive(_isSelected);
        }
    }
    
    protected bool _isEnabled = true;
    protected bool _isSelected = true;
    
    #endregion //properties
}
