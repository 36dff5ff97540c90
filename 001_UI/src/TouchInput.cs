/*
 * Keeps one scene-wide instance that holds the touch control layouts. It can reset every
 * ControlPressButton under it and show the layout chosen by Player.ControlScheme, or none of them.
 */
using UnityEngine;
using UnityEngine.UI;
using Hive;

public class TouchInput : MonoBehaviour {

    static TouchInput _instance = null;
    public static TouchInput Instance {
        get {
            if (_instance == null) {
                // The error is only logged, and null is still returned when no instance has woken
                // yet.
                Debug.LogError ("GameObject with TouchInput component has not been created!");
            }
            return _instance;
        }
    }

    [Header ("Controls")]
    public GameObject touchButtonsControl;
    public GameObject touchButtonsControlV2;
    public GameObject touchControlV2;

    ControlPressButton[] _buttons;

    void Awake () {
        _instance = this;
    }

    void Start () {
        // Passing true also collects buttons on inactive children, so hidden layouts are included
        // in ResetState.
        _buttons = GetComponentsInChildren<ControlPressButton> (true);
    }

    public void ResetState () {
        foreach (var button in _buttons) {
            button.ResetState ();
        }
    }

    public void SetControlScheme (bool enable) {
        // Scheme 4 matches none of the three layouts, so disabling hides them all. Enabled values
        // 0, 1 and 2 pick a layout, and any other value also hides them all.
        int scheme = 4;
        if (enable) {
            scheme = Player.ControlScheme;
        }
        touchControlV2.SetActive (scheme == 0);
        touchButtonsControl.SetActive (scheme == 1);
        touchButtonsControlV2.SetActive (scheme == 2);
    }
}
