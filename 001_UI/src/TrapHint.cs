/*
 * Shows a warning sprite for a hazardous block when the hint is out of the camera's vertical view,
 * below the character, and near it horizontally. Start picks the sprite from the parent Block's
 * type. Trigger events with Block colliders track whether the hint sits on top: exit sets the flag
 * and enter clears it. FixedUpdate toggles the sprite only on Normal fields and only while that
 * flag is set.
 */
using UnityEngine;

public class TrapHint : MonoBehaviour
{
    [Header("Prefabs")]
    public tk2dSprite sprite;

    bool _onTop = false;

	void Start()
	{
        Block block = GetComponentInParent<Block>();
        if( block != null )
        {
            // Any other block type keeps the sprite it already has.
            switch( block.type )
            {
                case BlockType.Spiked: sprite.SetSprite("spikeHint"); break;
                case BlockType.VerticalCannon: sprite.SetSprite("cannonHint"); break;
                case BlockType.Hot: sprite.SetSprite("heatHint"); break;
            }
        }
	}

	public bool invisibleAndBelowCharacter
	{
		get
		{
			Camera camera = Game.Instance.WorldCamera;
			// orthographicSize is half the view height, so a larger vertical distance puts the
			// hint outside the view.
			float distanceToCamera = Mathf.Abs( camera.transform.position.y - transform.position.y );
			
			float distanceToCharacterY = 0f;
			// Without a character the vertical difference stays 0, so the property returns false.
			if( Character.IsCreated )
			{
				distanceToCharacterY = Character.Instance.transform.position.y - transform.position.y;
			}

			return distanceToCamera > camera.orthographicSize  &&  distanceToCharacterY > 0f;
		}
	}

	public bool nearWithCharacter
	{
		get
		{
			if( Character.IsCreated )
			{
				float distanceToCharacterX = Mathf.Abs( Character.Instance.transform.position.x - transform.position.x );
				// Allows a band between 0.5 and 1.5 cells (29 to 87 units with CellSize 58), which
				// excludes the column right above the hint.
				return distanceToCharacterX < 1.5f * Units.CellSize  &&  distanceToCharacterX > 0.5f * Units.CellSize;
			}

			return false;
		}
	}

	void ShowHint( bool show )
	{
		// SetActive is called only when the current state differs from the requested one.
		if( sprite != null  &&  sprite.gameObject.activeInHierarchy != show )
		{
			sprite.gameObject.SetActive( show );
		}
	}

    void OnTriggerExit2D( Collider2D collision )
    {
        if( collision.GetComponent<Block>() != null ) { _onTop = true; }
    }

    void OnTriggerEnter2D( Collider2D collision )
    {
        if( collision.GetComponent<Block>() != null ) { _onTop = false; }
    }

    void FixedUpdate()
    {
        // While the flag is cleared, or on other field types, the sprite keeps whatever visibility
        // it last had.
        if( _onTop  &&  FieldManager.Instance.fieldSettings.type == GameFieldType.Normal )
        {
            ShowHint( invisibleAndBelowCharacter  &&  nearWithCharacter );
        }
    }
}
