/*
 * On each tick the cannon fires a core to the left, the right, or both. It skips a side when a
 * Platform-layer collider lies between just outside its own cell and that side's check transform.
 */
using UnityEngine;

public class Cannon : BasicCannon {
    public Transform leftCheck;
    public Transform rightCheck;
    
    protected override void Fire () {
        // The line starts 0.51 of a cell out, so it begins just past the cannon's own half-cell.
        if (!Physics2D.Linecast(transform.position + Vector3.left * Units.CellSize * 0.51f, leftCheck.position, 1 << PhysicalLayers.Platform)) {
            Fire (-1);
        }

        if(!Physics2D.Linecast(transform.position + Vector3.right * Units.CellSize * 0.51f, rightCheck.position, 1 << PhysicalLayers.Platform)) {
            Fire (1);
        }
    }

    void Fire(float direction) {
        direction = Mathf.Sign (direction);
        Vector3 p = transform.position;
        p.x += direction * Units.CellSize;
        var core = CreateCore (p, direction);
        // The speed is 10 cells per second in the signed direction.
        core.horisontalVelocity = 10 * direction * Units.CellSize;
    }
}
