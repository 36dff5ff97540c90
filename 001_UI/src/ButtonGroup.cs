/*
 * Moves a selection highlight between this object's ClickButton children using the Horizontal and
 * Vertical input axes. Update reads the stick and asks GetNearestElement for the closest button
 * lying in the pushed direction. It moves IsSelected onto that button, then blocks further moves
 * until a cooldown runs out. ClickButton.PressEffect calls SwitchSelection, so pointer presses and
 * stick navigation share one selected button.
 */
using System.Collections.Generic;
using UnityEngine;

public class ButtonGroup : MonoBehaviour
{
    #region private declarations
    /// <summary>
    /// Candidate data for one button: its angle from the input direction and its distance from the
    /// selected button.
    /// </summary>
    private struct Sample
    {
        public ClickButton button;
        public float angle;
        public float distance;
    }
    
    private List<ClickButton> buttons = new List<ClickButton>();
    private ClickButton selected;
    /// <summary>
    /// Remaining cooldown in seconds; navigation happens only when this is exactly zero.
    /// </summary>
    private float time;
    #endregion

    #region properties settable in editor
    [Header("Settings")]
    public float selectionDelay = 0.5f;
    /// <summary>
    /// Half-width, in degrees, of the cone in which a button counts as lying in the pushed
    /// direction; 45 gives a 90-degree cone.
    /// </summary>
    public float maxAngle = 45.0f;
    #endregion
    
    #region private functions
    /// <summary>
    /// Buttons are collected once, here, so buttons added later are never navigated to. The first
    /// one found becomes the initial selection.
    /// </summary>
    private void Start()
    {
        buttons.AddRange(GetComponentsInChildren<ClickButton>());
        
        if(selected == null && buttons.Count > 0)
        {
            selected = buttons[0];
            selected.IsSelected = true;
        }
    }
    
    /// <summary>
    /// Returns the closest button whose direction from the selected one is within maxAngle of the
    /// input. It returns null if none qualifies or the group has only one button. Example: pushing
    /// right (1,0) from a button at (0,0), a button at (2,1) is about 26.6 degrees off and kept,
    /// while one at (0,3) is 90 degrees off and dropped.
    /// </summary>
    private ClickButton GetNearestElement(Vector2 direction)
    {
        if(buttons.Count > 1)
        {
            List<Sample> samples = new List<Sample>();
            foreach(ClickButton button in buttons)
            {
                Sample sample = new Sample();
                // The selected button keeps a default sample with a null button, which the filter
                // below discards.
                if(button != selected)
                {
                    sample.button = button;
                    // Vector2.Angle is unsigned (0 to 180), so buttons on either side of the
                    // direction are treated alike; world positions are used with z dropped.
                    sample.angle = Vector2.Angle(direction.normalized, (button.transform.position - selected.transform.position).normalized);
                    sample.distance = Vector2.Distance(button.transform.position, selected.transform.position);
                }
                
                samples.Add(sample);
            }
            
            List<Sample> filteredSamples = new List<Sample>();
            foreach(Sample sample in samples)
            {
                if(sample.button != null && sample.angle < maxAngle)
                {
                    filteredSamples.Add(sample);
                }
            }
            
            ClickButton nearestButton = null;
            float distance = float.MaxValue;
            foreach(Sample sample in filteredSamples)
            {
                if(sample.distance < distance)
                {
                    distance = sample.distance;
                    nearestButton = sample.button;
                }
            }
            
            return nearestButton;
        }
        
        return null;
    }

    /// <summary>
    /// Clears every button's highlight before setting the new one, so exactly one stays selected.
    /// </summary>
    public void SwitchSelection(ClickButton toSelect)
    {
        foreach(ClickButton button in buttons)
        {
            button.IsSelected = false;
        }
        
        toSelect.IsSelected = true;
        selected = toSelect;
    }
    
    private void Update()
    {
        Vector2 axis = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
        // Stick input of magnitude 0.1 or less is ignored as noise.
        if(axis.magnitude > 0.1f && time == 0)
        {
            ClickButton next = GetNearestElement(axis.normalized);
            if(next != null)
            {
                selected.IsSelected = false;
                selected = next;
                selected.IsSelected = true;
            }
            
            // The cooldown restarts even when no button was found. With 0.5, holding the stick
            // steps one button about every half second.
            time = selectionDelay;
        }
        
        if(time > 0)
        {
            // Unscaled time keeps navigation working while Time.timeScale is zero.
            time -= Time.unscaledDeltaTime;
            if(time < 0f)
                time = 0f;
        }
    }
    #endregion //private functions
}
