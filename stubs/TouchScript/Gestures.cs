// Stand-ins for the TouchScript plug-in's gestures. No touch screen is here: whoever plays the device
// (the example or a test) presses, releases, taps or drags with the methods below, and the gestures
// raise their events with the touch positions and deltas given.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TouchScript
{
    public class TouchPoint
    {
        public Vector2 Position { get; internal set; }
    }
}

namespace TouchScript.Gestures
{
    public abstract class Gesture : MonoBehaviour
    {
        readonly List<TouchPoint> touches = new List<TouchPoint>();

        public IList<TouchPoint> ActiveTouches
        {
            get { return touches; }
        }

        protected internal void SetTouches(Vector2[] positions)
        {
            touches.Clear();
            foreach (var position in positions)
                touches.Add(new TouchPoint { Position = position });
        }
    }

    public class PressGesture : Gesture
    {
        public event EventHandler<EventArgs> Pressed;

        /// <summary>The device: fingers touch the object at these screen positions.</summary>
        public void Press(params Vector2[] positions)
        {
            SetTouches(positions);
            if (isActiveAndEnabled)
                Pressed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ReleaseGesture : Gesture
    {
        public event EventHandler<EventArgs> Released;

        /// <summary>The device: the fingers leave the object, so no gesture on it holds them any more.</summary>
        public void Release()
        {
            foreach (var gesture in GetComponents<Gesture>())
                gesture.SetTouches(new Vector2[0]);
            if (isActiveAndEnabled)
                Released?.Invoke(this, EventArgs.Empty);
        }
    }

    public class TapGesture : Gesture
    {
        public event EventHandler<EventArgs> Tapped;

        /// <summary>The device: a finger taps the object.</summary>
        public void Tap(params Vector2[] positions)
        {
            SetTouches(positions);
            if (isActiveAndEnabled)
                Tapped?.Invoke(this, EventArgs.Empty);
        }
    }

    public class TransformGesture : Gesture
    {
        public event EventHandler<EventArgs> TransformStarted;
        public event EventHandler<EventArgs> Transformed;
        public event EventHandler<EventArgs> TransformCompleted;

        /// <summary>How far the fingers moved since the last Transformed.</summary>
        public Vector3 DeltaPosition { get; private set; }

        /// <summary>The device: a finger drags across the object in the given steps, then lets go.</summary>
        public void Drag(params Vector3[] steps)
        {
            if (!isActiveAndEnabled)
                return;
            DeltaPosition = Vector3.zero;
            TransformStarted?.Invoke(this, EventArgs.Empty);
            foreach (var step in steps)
            {
                DeltaPosition = step;
                Transformed?.Invoke(this, EventArgs.Empty);
            }
            DeltaPosition = Vector3.zero;
            TransformCompleted?.Invoke(this, EventArgs.Empty);
        }
    }
}
