using UnityEngine;

namespace Tween
{
    /// <summary>
    /// Updates the tween manager every frame, from an object of its own that survives scene loads,
    /// so tweens run on inactive objects too
    /// </summary>
    internal sealed class TweenDriver : MonoBehaviour
    {
        private static TweenDriver _instance;

        /// <summary>
        /// Makes the driver unless it is there; again after it was destroyed.
        /// </summary>
        internal static void Run()
        {
            if (_instance == null)
            {
                var driver = new GameObject("TweenDriver");
                DontDestroyOnLoad(driver);
                _instance = driver.AddComponent<TweenDriver>();
            }
        }

        void Update()
        {
            TweenManager.Instance.Update();
        }
    }
}
