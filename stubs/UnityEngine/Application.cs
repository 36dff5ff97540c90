// Stand-in for the Unity engine's Application. persistentDataPath is a folder that a test may point
// elsewhere; OpenURL and Quit are recorded, not acted on.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "Platformer", "persistent");

        public static readonly List<string> openedURLs = new List<string>();

        public static bool quitRequested { get; private set; }

        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
        }

        public static void Quit()
        {
            quitRequested = true;
        }

        internal static void Reset()
        {
            openedURLs.Clear();
            quitRequested = false;
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 640;

        public static int height { get; set; } = 1136;
    }

    /// <summary>The project's layers, as its settings name them.</summary>
    public static class LayerMask
    {
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Platform", "Item" };

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(layers, layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            var mask = 0;
            foreach (var name in layerNames)
                if (NameToLayer(name) >= 0)
                    mask |= 1 << NameToLayer(name);
            return mask;
        }
    }
}
