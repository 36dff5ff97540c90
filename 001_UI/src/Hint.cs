/*
 * Flickers a sprite's alpha quickly and, once a character exists, keeps the sprite one cell below
 * the character's height.
 */
using UnityEngine;

public class Hint : MonoBehaviour {
    public tk2dSprite sprite;

    void Update () {
        var color = sprite.color;
        color.a = Mathf.Cos (Time.time * 20);
        sprite.color = color;

        if (Character.IsCreated) {
            Vector3 position = transform.position;
            position.y = Character.Instance.transform.position.y - Units.CellSize;

            transform.position = position;
        }
    }
}
