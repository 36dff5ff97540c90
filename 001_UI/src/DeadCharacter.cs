/*
 * Replaces a character with a corpse styled by how it died. Create clones the prefab at the
 * character's position, rotation and parent. It then sets type, which shows that type's idle
 * sprite, and per damage type overrides the sprite or starts flame and blood effects. Start then
 * runs a tween that waits one second, makes the Rigidbody2D dynamic so the body falls, and
 * destroys the object five seconds after that.
 */
using UnityEngine;
using Hive;
using Tween;

public class DeadCharacter : TweenTarget
{
    [Header("Prefabs")]
    public tk2dSprite sprite;
    public tk2dSpriteAnimator flame;
    public ParticleSystem bloodSplatter;

    private CharacterType _type;


    public CharacterType type {
        get {
            return _type;
        }
        set {
            _type = value;
            // The sprite name is the enum name followed by "Idle", so the sprite collection needs
            // one such entry for each character type.
            sprite.SetSprite(string.Format("{0}Idle", _type));
        }
    }

    void Start()
    {
        RunTween(new Sequence(
            new Delay(1f),
            new InvokeDelegate((ITarget target) =>
            {
                var rb = (target as DeadCharacter).GetComponent<Rigidbody2D>();
                rb.bodyType = RigidbodyType2D.Dynamic;
                Destroy((target as DeadCharacter).gameObject, 5);
            })
         ));
    }

    public static DeadCharacter Create(Transform character, CharacterType type, DamageType death)
    {
        var ch = Instantiate(Resources.Load<DeadCharacter>("Prefabs/deadCharacterPrefab"),
            character.position, character.rotation, character.parent);

        ch.type = type;
        // Damage types with no case here keep the idle sprite set by type and start no effects.
        switch (death)
        {
            case DamageType.Pierce:
                ch.bloodSplatter.Play();
                break;
            case DamageType.Burn:
                ch.sprite.SetSprite("Burned");
                ch.flame.gameObject.SetActive(true);
                break;
            case DamageType.Crush:
                ch.sprite.SetSprite($"{type}Flatten");
                ch.bloodSplatter.Play();
                break;
            case DamageType.Shooted:
                ch.sprite.SetSprite("Burned");
                ch.flame.gameObject.SetActive(true);
                ch.bloodSplatter.Play();
                break;
        }

        return ch;
    }
}
