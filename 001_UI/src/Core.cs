/*
 * A projectile driven by its Rigidbody2D. On its first trigger contact it damages a Character it
 * touched, spawns an explosion and destroys itself. Each frame its sprite is turned to face along
 * its velocity.
 */
using UnityEngine;

public class Core : MonoBehaviour {

    public Rigidbody2D rigidBody;
    public GameObject sprite;

    /// <summary>
    /// Both single-axis setters replace the whole velocity, so setting one clears the other
    /// component.
    /// </summary>
    public float horisontalVelocity { set { rigidBody.velocity = Vector2.right * value;  } }

    public float verticalVelocity { set { rigidBody.velocity = Vector2.up * value;  } }

    public Vector2 velocity {
        get {
            return rigidBody.velocity;
        }
        set {
            rigidBody.velocity = value;
        }
    }

    public float gravity {
        get {
            return rigidBody.gravityScale;
        }
    }

    void OnTriggerEnter2D (Collider2D collision) {
        Character character = null;
        if ((character = collision.GetComponent<Character> ()) != null) {
            character.TakeDamage (DamageType.Shooted);
        }

        // The explosion and self-destruction happen on every trigger contact, whether or not a
        // character was hit.
        BombExplosion.Create (transform.position, 0.5f);

        Destroy (gameObject);
    }

    void Update () {
        Vector2 vel = rigidBody.velocity;
        vel.Normalize ();
        // Acos of the normalized x gives 0 to 180 degrees, and the sign of y mirrors it for
        // downward motion. For example, velocity (0, -5) gives 90 times -1, which is -90 degrees.
        sprite.transform.rotation = Quaternion.AngleAxis (Mathf.Rad2Deg * Mathf.Acos (vel.x) * Mathf.Sign (vel.y), Vector3.forward);
    }
}
