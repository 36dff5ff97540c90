using UnityEngine;

/// <summary>
/// The flash of an explosion: it plays its particles at the given size and removes itself after a
/// second. It hurts nothing by itself.
/// </summary>
public class BombExplosion : MonoBehaviour
{
    public ParticleSystem particles;

    public static void Create(Vector3 position, float size)
    {
        var explosion = Instantiate(Resources.Load<BombExplosion>("Prefabs/bombExplosionPrefab"), position, Quaternion.identity);
        explosion.transform.localScale = Vector3.one * size;
        explosion.particles.Play();
        Destroy(explosion.gameObject, 1f);
    }
}
