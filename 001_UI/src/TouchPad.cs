/*
 * Positions a touch pad and sizes its 2D collider to a half-width, half-height box centered in the
 * left or right lower quarter of the world camera's pixel size, and exposes its press and release
 * gestures.
 */
using UnityEngine;
using TouchScript.Gestures;

public class TouchPad : MonoBehaviour {
    public TouchPadPosition position;

    private BoxCollider2D _collider;
    private PressGesture _press;
    private ReleaseGesture _release;

    public PressGesture pressGesture
    {
        get { return _press; }
    }

    public ReleaseGesture releaseGesture
    {
        get { return _release; }
    }
	// Use this for initialization
	void Start () {
        _collider = GetComponent<BoxCollider2D>();
        _press = GetComponent<PressGesture>();
        _release = GetComponent<ReleaseGesture>();

        var pos = new Vector3();
        var width = Game.Instance.WorldCamera.pixelWidth;
        var height = Game.Instance.WorldCamera.pixelHeight;
        pos.y = height / 4;

        switch (position)
        {
            case TouchPadPosition.Left:
                pos.x = width / 4;
                break;
            case TouchPadPosition.Right:
                // Pixel sizes are ints, so this divides before multiplying: a 1921-wide camera
                // gives 480 * 3 = 1440, and a 1920x1080 camera gives a 960x540 collider.
                pos.x = width / 4 * 3;
                break;
        }

        transform.position = pos;

        _collider.size = new Vector2(width / 2, height / 2);
    }
}
