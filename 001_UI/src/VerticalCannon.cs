/*
 * A cannon that fires a gravity-affected core upward only when no Platform-layer collider lies
 * between it and topCheck. The core gets a random sideways speed.
 */
using UnityEngine;
using Hive;

public class VerticalCannon : BasicCannon
{
    public Transform topCheck;

    protected override void Fire()
    {
        if( Physics2D.Linecast( transform.position, topCheck.position, 1 << PhysicalLayers.Platform ) == false )
        {
            Fire (1f);
        }
    }

    void Fire( float direction )
    {
        direction = Mathf.Sign (direction);

        Vector3 position = transform.position;
        position.y += direction * Units.CellSize / 2;

        Core core = CreateGravityCore( position );

        // Upward speed is the square root of four times this scaled gravity, and the core spawns
        // half a cell above the cannon.
        float gravity = -2f * Units.CellSize * Physics2D.gravity.y * core.gravity;
        float speedY = Mathf.Sqrt( gravity * 4f );
        
        float speedX = Utils.Random.Next(-4, 5) * Units.CellSize;
        // A zero sideways speed is replaced with 1, so the core never flies straight up.
        if( speedX == 0f ) { speedX = 1f; }
        
        core.velocity = new Vector2 (speedX, speedY);
    }
}
