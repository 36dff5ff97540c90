using UnityEngine;
using UnityEngine.UI;

namespace Tween
{
    /// <summary>
    /// The target of the tweens run on a graphic: ColorTo changes the graphic's colour
    /// </summary>
    public class GraphicTarget : TweenTarget, IColorTarget
    {
        public Color color
        {
            get { return GetComponent<Graphic>().color; }
            set { GetComponent<Graphic>().color = value; }
        }
    }
}
