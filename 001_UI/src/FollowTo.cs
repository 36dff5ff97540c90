/*
 * Moves this camera vertically to keep its target in view. Each frame it marks the position as
 * wrong when the target's screen y leaves a band: the middle half of the screen for Normal fields,
 * 10% to 40% of the height otherwise. It then eases toward the target's y plus targetOffset until
 * it is within one unit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FollowTo : MonoBehaviour
{
    public Transform target;

    private float followSpeed = 0.01f;
    private Camera _camera;
    private float verticalBoundOffset;
    private bool cameraPositionOK;
    public UnityEngine.UI.CanvasScaler canvasScaler;

    void Start()
    {
        _camera = GetComponent<Camera>();
        // pixelHeight is an int, so this is integer division: 1080 pixels gives 270.
        verticalBoundOffset = _camera.pixelHeight / 4;
    }


    /// <summary>
    /// An eighth of the screen height in pixels, plus half the scaled banner height unless ads were
    /// removed; the result is added to a world y.
    /// </summary>
    float targetOffset => (_camera.pixelHeight / 8) + (Player.IsNoAdsPurchased ? 0 : (Units.BannerHeight * canvasScaler.scaleFactor / 2));
    void Update()
    {
        if (target != null)
        {
            var screenY = _camera.WorldToScreenPoint(target.position).y;
            var pixelHeight = _camera.pixelHeight;

            if (FieldManager.Instance.fieldSettings.type == GameFieldType.Normal)
            {
                if (screenY < verticalBoundOffset || screenY > pixelHeight - verticalBoundOffset)
                {
                    cameraPositionOK = false;
                }
            }
            else
            {
                if (screenY < pixelHeight * 0.1f || screenY > pixelHeight * 0.4f)
                {
                    cameraPositionOK = false;
                }
            }

            if (!cameraPositionOK)
            {
                var distance = (target.position.y + targetOffset) - transform.position.y;
                // The step is proportional to distance, so movement slows near the goal; distance
                // 4 at speed 0.2 moves 0.8 × deltaTime × CellSize per frame.
                if (Mathf.Abs(distance) > 1)
                {
                    var speed = followSpeed * 20;
                    transform.position += Vector3.up * Time.deltaTime * distance * speed * Units.CellSize;
                }
                else
                {
                    cameraPositionOK = true;
                }
            }
        }
    }

    public void ResetPosition()
    {
        if (target != null)
        {
            transform.position = new Vector3(target.position.x, target.position.y + targetOffset, transform.position.z);
        }
    }
}
