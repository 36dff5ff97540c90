// Stand-in for the Unity engine's TextAsset: the text and bytes of a file shipped under Resources.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(bytes); }
        }
    }
}
