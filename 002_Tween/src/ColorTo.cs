/*
 * Moves a target's colour toward a given colour: start reads the current colour, keeps it in the
 * channels the mask leaves out, and each step blends toward the result by progress.
 */
using UnityEngine;

namespace Tween
{
    /// <summary>
    /// Changes the given channels of the target's colour to those of a colour
    /// </summary>
    public class ColorTo : IntervalTween
    {
        private readonly Color _color;
        private readonly ColorChannels _channels;
        private IColorTarget _target;
        private Color _from;
        private Color _to;

        public ColorTo(Color color, float duration, ColorChannels channels)
            : base(duration)
        {
            _color = color;
            _channels = channels;
        }

        protected override void OnStart()
        {
            base.OnStart();
            // The target must implement IColorTarget, or this cast throws.
            _target = (IColorTarget)Target;
            _from = _target.color;
            // With only A set, a clear colour on a white target gives (1,1,1,0), a fade-out that
            // stays white.
            _to = new Color((_channels & ColorChannels.R) != 0 ? _color.r : _from.r,
                            (_channels & ColorChannels.G) != 0 ? _color.g : _from.g,
                            (_channels & ColorChannels.B) != 0 ? _color.b : _from.b,
                            (_channels & ColorChannels.A) != 0 ? _color.a : _from.a);
        }

        protected internal override void Apply(float progress)
        {
            _target.color = Color.Lerp(_from, _to, progress);
        }
    }
}
