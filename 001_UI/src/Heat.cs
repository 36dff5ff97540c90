/*
 * A trap that cycles between cool and hot. While hot it burns a character standing in it, after a
 * grace time that is nonzero only for fire fighters. The block sprites fade out as the temperature
 * rises.
 */
using UnityEngine;

public class Heat : Trap {
    public tk2dSprite blockSprite;
    public tk2dSprite blockTopSprite;

    public float warmPeriod = 2f;

    float temperature = 0;

    protected override void OnCharacterEnter (Character character) {
        UpdateSafeTime (character);
    }

    float canStayFor = 0f;

    void UpdateSafeTime (Character character) {
        if (character.abilities.fireFighter > 0) {
            canStayFor = 0.5f;
        } else {
            canStayFor = 0f;
        }
    }

    protected override void OnCharacterStay (Character character) {
        // Damage counts only when the temperature is fully saturated at 1. After each hit the
        // grace time starts again.
        if (temperature == 1f) {
            canStayFor -= Time.deltaTime;
            if (canStayFor <= 0) {
                character.TakeDamage (DamageType.Burn);
                UpdateSafeTime (character);
            }
        }
    }

    void Update () {

        Color color = Color.white;

        // With warmPeriod 2 the sine repeats every 4 seconds; doubled and clamped, it stays at 1
        // while the sine is at least 0.5, which is from 1/3 to 5/3 seconds into each cycle.
        temperature = Mathf.Clamp (Mathf.Sin (Time.time * Mathf.PI / warmPeriod) * 2, 0, 1);

        color.a = 1 - temperature;

        blockTopSprite.color = color;
        blockSprite.color = color;
    }
}
