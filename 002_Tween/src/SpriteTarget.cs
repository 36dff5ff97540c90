using UnityEngine;

namespace Tween
{
    /// <summary>
    /// The target of the tweens run on a tk2d sprite: ColorTo changes the sprite's colour, the
    /// others move and scale its transform
    /// </summary>
    public class SpriteTarget : TweenTarget, IColorTarget
    {
        public Color color
        {
            get { return GetComponent<tk2dBaseSprite>().color; }
            set { GetComponent<tk2dBaseSprite>().color = value; }
        }
    }
}
