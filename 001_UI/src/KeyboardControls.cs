/*
 * Reads the keyboard each frame. The horizontal axis is snapped to -1, 0 or 1, and FixedUpdate
 * applies it as movement on physics steps. The Jump and AddItems buttons each act once per press.
 */
using UnityEngine;

public class KeyboardControls : MonoBehaviour {

    bool bombReleased = true;
    bool addItemsReleased = true;
    float axis;

    void Update () {
        if(Character.IsCreated) {

            axis = Input.GetAxis ("Horizontal");

            // There is a dead zone of 0.1. Inside it the axis becomes 0 and Stop is called every
            // frame.
            if (axis < -0.1f) {
                axis = -1;
            } else if (axis > 0.1f) {
                axis = 1;
            } else {
                axis = 0;
                Character.Instance.Stop ();
            }

            // The flag is cleared on the press and set again only on release, so holding the
            // button uses one item.
            if (Input.GetButtonDown ("Jump") && bombReleased) {
                Character.Instance.UseItem ();
                bombReleased = false;
            } else if (Input.GetButtonUp ("Jump")) {
                bombReleased = true;
            }

            if (Input.GetButtonDown ("AddItems") && addItemsReleased) {
                Character.Instance.AddHealth ();
                Character.Instance.AddItem ();
                addItemsReleased = false;
            } else if (Input.GetButtonUp("AddItems")) {
                addItemsReleased = true;
            }
        }
    }

    void FixedUpdate () {
        if(axis != 0 && Character.IsCreated) {
            Character.Instance.MoveDirection (axis);
        }
    }
}
