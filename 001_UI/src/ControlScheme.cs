/// <summary>
/// The touch control schemes stored in Player.ControlScheme; TouchInput maps each to its layout.
/// </summary>
public static class ControlScheme
{
    /// <summary>
    /// The hero follows a finger dragged across the screen (scheme 0, the default).
    /// </summary>
    public const int Dragging = 0;
}
