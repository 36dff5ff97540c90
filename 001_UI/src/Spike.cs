/*
 * A trap that decides on every stay callback whether and how a character is hurt. The result
 * depends on the spike type, whether it is frozen, the field type, its parent block and the
 * character's armor. Setting hiden swaps the sprite and stops the pierce damage.
 */
using UnityEngine;

public class Spike : Trap {

    public tk2dSprite sprite;
    /// <summary>
    /// This hides the inherited type member with a SpikeType.
    /// </summary>
    public new SpikeType type;
    public bool freezed = false;
    public Block parentBlock;

    bool _hiden = false;
    public bool hiden {
        get { return _hiden; }
        set {
            _hiden = value;
            if (_hiden) {
                sprite.SetSprite ("emptyDot");
            } else {
                sprite.SetSprite ("spike");
            }
        }
    }

    void Start () {

    }

    protected override void OnCharacterStay (Character character) {

        // Top spikes ignore armor; other types depend on freezed, field type and parent block.
        if (type == SpikeType.Top) {
            if (!(hiden)) {
                character.TakeDamage (DamageType.Pierce);
            }
        } else {

            // An unfrozen spike in a Normal field pierces unless the character is armored or the
            // spike is hidden.
            if (!freezed) {
                if (FieldManager.Instance.fieldSettings.type == GameFieldType.Normal) {
                    if (character.abilities.armored == 0 && !hiden) {
                        character.TakeDamage (DamageType.Pierce);
                    }
                } else {
                    // In other field types an unfrozen spike with no parent block never does
                    // damage.
                    if (parentBlock != null) {
                        if (parentBlock.canThrowCharacterUp) {
                            // A block that can throw the character up crushes it and lifts it two
                            // cells, ignoring armor and hiden.
                            character.TakeDamage (DamageType.Crush);
                            Vector3 position = character.gameObject.transform.position;
                            position.y += Units.CellSize * 2;
                            character.gameObject.transform.position = position;
                        } else if (character.abilities.armored == 0 && !hiden) {
                            character.TakeDamage (DamageType.Pierce);
                        }
                    }
                }
            } else {
                if (FieldManager.Instance.fieldSettings.type == GameFieldType.Normal) {
                    // A frozen spike in a Normal field crushes the character and pushes it down
                    // two cells, whatever its armor or hiden state.
                    character.TakeDamage (DamageType.Crush);
                    Vector3 position = character.gameObject.transform.position;
                    position.y -= Units.CellSize * 2;
                    character.gameObject.transform.position = position;
                } else {
                    if (character.abilities.armored == 0 && !hiden) {
                        character.TakeDamage (DamageType.Pierce);
                    }
                }
            }
        }
    }
}
