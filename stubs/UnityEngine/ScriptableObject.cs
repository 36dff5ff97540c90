// Stand-in for the Unity engine's ScriptableObject: a data asset, loaded here by Resources.Load from a
// JSON file of the same path.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        protected ScriptableObject()
        {
        }
    }
}
