using System;

/// <summary>
/// How the hero moves, read from the global settings XML. Speeds are in world units per second,
/// acceleration in units per second squared, gravity is the body's gravity scale, and turnDelay is in
/// seconds.
/// </summary>
[Serializable]
public class CharacterSettings
{
    public int speed;
    public int acceleration;
    public int gravity;
    public int jumpForce;
    /// <summary>
    /// How much slime takes off the speed.
    /// </summary>
    public int speedReducement;
    public float turnDelay;

    public CharacterSettings()
    {
    }

    public CharacterSettings(CharacterSettings settings)
    {
        speed = settings.speed;
        acceleration = settings.acceleration;
        gravity = settings.gravity;
        jumpForce = settings.jumpForce;
        speedReducement = settings.speedReducement;
        turnDelay = settings.turnDelay;
    }
}
