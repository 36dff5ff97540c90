using UnityEngine;

/// <summary>
/// A hint over the field that shows how the dragging control works; it hides itself after a few
/// seconds of real time.
/// </summary>
public class Tutorial : MonoBehaviour
{
    private static Tutorial _instance;

    public tk2dSprite hint;
    public float showTime = 3f;

    float _timeLeft;

    /// <summary>
    /// The hint belongs to no scene of its own, so it is made the first time it is asked for.
    /// </summary>
    public static Tutorial Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Instantiate(Resources.Load<Tutorial>("Prefabs/UI/tutorial"));
                _instance.gameObject.SetActive(false);
            }
            return _instance;
        }
    }

    public void Show()
    {
        hint.SetSprite("dragTutorial");
        _timeLeft = showTime;
        gameObject.SetActive(true);
    }

    void Update()
    {
        _timeLeft -= Time.unscaledDeltaTime;
        if (_timeLeft <= 0f)
        {
            gameObject.SetActive(false);
        }
    }
}
