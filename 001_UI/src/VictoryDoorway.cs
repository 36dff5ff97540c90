/*
 * Watches a character walking through the opened victory doorway and fires doorPassed when it
 * leaves on the far side. The door drives intensity, which also fades in the sprite, and every
 * check requires intensity to be exactly 1. While the character is inside, its exit side is
 * recorded from its x position relative to the doorway, and the mask on the opposite side is
 * enabled. Leaving on the other side after being marked as passed fires the event; any other exit
 * clears the in-frame flag.
 */
using UnityEngine;
using UnityEngine.Events;

public class VictoryDoorway : MonoBehaviour
{
    public tk2dSprite sprite;
    public UnityEvent doorPassed;
    float _intensity;

    public GameObject leftMask;
    public GameObject rightMask;

    public float intensity
    {
        get { return _intensity; }
        set
        {
            _intensity = value;
            Color color = Color.white;
            // Alpha is full from an intensity of 0.1 upward; for example, 0.05 gives half alpha.
            color.a = Mathf.Clamp01( _intensity * 10f );
            sprite.color = color; 
        }
    }

    bool passed = false;

    void OnTriggerExit2D( Collider2D collision )
    {
        Character character = collision.GetComponent<Character>();
        // The exact comparison with 1f works because the door clamps its progress to 1 before
        // setting intensity.
        if( character != null  &&  this.intensity == 1f )
        {
            bool passToLeft = ( character.leftExit  &&  character.transform.position.x - transform.position.x > 0 );
            bool passToRight = ( !character.leftExit  &&  character.transform.position.x - transform.position.x < 0 );
            
            if( ( passToLeft || passToRight )  &&  passed )
            {
                doorPassed.Invoke();
            }
            else
            {
                character.inDoorFrame = false;
            }
        }
    }
	
	void OnTriggerStay2D( Collider2D collision )
    {
        Character character = collision.GetComponent<Character>();
        if( character != null )
        {
            if( this.intensity == 1f  &&  !passed ) { passed = true; }

            if( !character.inDoorFrame  &&  this.intensity == 1f )
            {
                character.inDoorFrame = true;
                // leftExit is true when the character stands left of the doorway centre. A pass
                // then requires leaving to the right.
                character.leftExit = character.transform.position.x - transform.position.x < 0;

                leftMask.SetActive( !character.leftExit );
                rightMask.SetActive( character.leftExit );
            }

            if( this.intensity == 1f )
            {
                character.UpdateIndoorPosition( transform.position.x );
            }
        }
    }
}
