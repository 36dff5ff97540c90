using UnityEngine;

namespace Tween
{
    /// <summary>
    /// A target with a colour that ColorTo changes
    /// </summary>
    public interface IColorTarget : ITarget
    {
        Color color { get; set; }
    }
}
