// Stand-in for the Unity engine's TextAsset: the text and bytes of a file shipped under Resources; the
// text is read as UTF-8, without a byte order mark.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }

        public string text
        {
            get { return new System.IO.StreamReader(new System.IO.MemoryStream(bytes)).ReadToEnd(); }
        }
    }
}
