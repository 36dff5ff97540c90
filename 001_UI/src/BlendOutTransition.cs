/*
 * Runs a scene transition's blend-out animation as a small state machine advanced on each Update:
 * once the root object exists it starts the out-animation, then waits for the root to report
 * itself hidden before marking the transition complete.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BlendOutTransition : SceneTransition
{
    public BlendOutTransition(Scene scene, object data = null, SceneLoadedHandler onCompleted = null, string sfx = null) 
        : base(scene, data, onCompleted, sfx)
    { }

    public BlendOutTransition()
        : base()
    { }

    public override void Update()
    {
        base.Update();

        switch (State)
        {
            case TransitionState.NotLoaded:
                if (_root != null)
                {
                    _root.Animator.SetBool("AnimateOut", true);
                    State = TransitionState.Busy;
                    // IsHided is reset here, so the Busy branch completes only after something
                    // sets it to true again during the animation.
                    _root.IsHided = false;
                }
                break;
            case TransitionState.Busy:
                if (_root.IsHided)
                {
                    State = TransitionState.Complete;
                }
                break;
        }
    }
}
