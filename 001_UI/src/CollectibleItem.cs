/*
 * A pickup that shows a sprite chosen by its type. When a Character touches it, it runs a tween
 * that flies it to the matching HUD counter, applies the bonus and destroys itself. Deattach turns
 * the item into a falling physics body and reparents it. FlyToCharacter drags it toward a target.
 * A CustomUpdater checks every 0.3 seconds whether a hidden item is clear of platforms. Until
 * Deattach runs there is no collider or rigidbody, so FlyTo depends on it.
 */
using Tween;
using UnityEngine;
using System.Collections;

public class CollectibleItem : TweenTarget {

    public tk2dSprite sprite;

    CollectibleItemType _type;
    public CollectibleItemType type {
        get { return _type; }
        // Setting the type also swaps the sprite and hides the object when the type is Empty.
        set {
            _type = value;
            SetSprite ();
        }
    }

    CustomUpdater updater;
 
    /// <summary>
    /// Set on the first touch by a character, so repeated trigger contacts start only one flight.
    /// </summary>
    bool inFly;

    /// <summary>
    /// Starts false. Deattach sets it true, touching a Block sets it false, and UpdateVisibility
    /// sets it true again once no platform overlaps.
    /// </summary>
    bool _visible = false;
    public bool visible { get { return _visible; } }

    public bool collected;

    void Start () {
        SetSprite ();
        updater = new CustomUpdater (0.3f, UpdateVisibility);
    }

    void SetSprite () {

        // Empty means an empty slot, so the object is deactivated instead of showing a sprite.
        if (type == CollectibleItemType.Empty) {
            gameObject.SetActive (false);
        } else {
            gameObject.SetActive (true);
        }

        // Types without a case, such as Empty, leave the sprite unchanged.
        switch (type) {
        case CollectibleItemType.Coin:
            sprite.SetSprite ("coin");
            break;

        case CollectibleItemType.BigCoin:
            sprite.SetSprite ("bigCoin");
            break;

        case CollectibleItemType.Heart:
            sprite.SetSprite ("heart");
            break;

        case CollectibleItemType.Star:
            sprite.SetSprite ("star");
            break;

        case CollectibleItemType.Bomb:
            sprite.SetSprite ("bomb");
            break;

        case CollectibleItemType.BigBomb:
            sprite.SetSprite ("bigBomb");
            break;

        case CollectibleItemType.Pickaxe:
            sprite.SetSprite ("pickaxe");
            break;

        case CollectibleItemType.Magnet:
            sprite.SetSprite ("magnet");
            break;

        case CollectibleItemType.Sword:
                sprite.SetSprite("sword");
                break;

        case CollectibleItemType.Ankh:
                sprite.SetSprite("ankh");
                break;

        case CollectibleItemType.Key:
            sprite.SetSprite ("key");
                break;
        }
    }

    /// <summary>
    /// Both stay null until Deattach creates them, which is why OnTriggerEnter2D checks _collider
    /// for null.
    /// </summary>
    CircleCollider2D _collider;
    Rigidbody2D _rigidBody;

    void OnTriggerEnter2D (Collider2D collision) {

        var character = collision.GetComponent<Character> ();

        if (character != null) {

            if (_collider != null) {
                // Turning the collider into a trigger stops it from pushing against the character
                // during the flight.
                _collider.isTrigger = true;
            }

            if (!inFly) {
                FlyToIcon (character);
                inFly = true;
            }
        }

        // Touching a block means the item is buried again, so it is hidden until UpdateVisibility finds
        // it clear of platforms.
        var block = collision.GetComponent<Block> ();
        if (block != null) {
            _visible = false;
        }
    }

    void Update () {
        updater.Update (Time.deltaTime);
    }

    void ApplyBonus (Character character) {
        // The collected counter goes up for every type, before the type-specific reward is given.
        GameSessionState.Instance.AddCollectedItems ();
        switch (type) {

        case CollectibleItemType.Coin:
            character.AddCoins (1);
            break;

        case CollectibleItemType.BigCoin:
            // A BigCoin gives 10 coins, against 1 for a Coin.
            character.AddCoins (10);
            break;

        case CollectibleItemType.Heart:
            character.AddHealth ();
            break;

        case CollectibleItemType.Star:
            character.AddStar ();
            break;

        case CollectibleItemType.Key:
            character.AddKey ();
            break;

        // Bomb, BigBomb, Pickaxe, Magnet, Sword, Ankh and any other type with no case here all go
        // to AddItem.
        default:
            character.AddItem ();
            break;
        }
    }

    void FlyToIcon(Character character) {
        // Empty items never fly, so touching one gives no bonus.
        if (type != CollectibleItemType.Empty) {
            Vector3 position = transform.position;
            position.z = -30;
            transform.position = position;

            Vector3 targetPosition;
            switch(type) {
                case CollectibleItemType.Coin:
                case CollectibleItemType.BigCoin:
                    targetPosition = GameState.Instance.coinCounter.transform.position;
                    break;

                case CollectibleItemType.Heart:
                    targetPosition = GameState.Instance.heartCounter.transform.position;
                    break;

                case CollectibleItemType.Star:
                    targetPosition = GameState.Instance.starsetCounter.transform.position;
                    break;

                case CollectibleItemType.Key:
                    targetPosition = GameState.Instance.keyCounter.transform.position;
                    break;

                default:
                    targetPosition = GameState.Instance.itemCounter.transform.position;
                    break;
            }

            // The target gets the same z of -30 as the item, so the tween changes only x and y.
            targetPosition.z = -30f;
            // The steps run in order: stop any FlyTo coroutine, unparent so a moving parent cannot
            // drag the item, move for 0.3 seconds, and only then apply the bonus and destroy the
            // object.
            RunTween (
                new Sequence (
                    new InvokeAction (() => {
                        StopAllCoroutines ();
                    }, false),
                    new InvokeAction (() => {
                        gameObject.transform.parent = null;
                    }, false),
                    new PositionDropTo (targetPosition, 0.3f),
                    new InvokeAction (() => {
                        ApplyBonus (character);
                    }, false),
                    new InvokeAction (() => {
                        Destroy (gameObject);
                    }, false)
                    ),
                TimeMode.Run);
        }
    }

	public void FlyToCharacter(Character character) {
		// The FlyTo coroutine runs on this component, so the StopAllCoroutines in FlyToIcon ends
		// it.
		StartCoroutine (FlyTo(character.transform));
	}

	IEnumerator FlyTo(Transform target) {
		// The item must have a parent with its own parent, and is moved under that grandparent.
		// Deattach does nothing if a rigidbody already exists.
		Deattach (transform.parent.parent); 
		// Freezing only rotation releases the x freeze set by Deattach, so the body can move
		// sideways toward the target.
		_rigidBody.constraints = RigidbodyConstraints2D.FreezeRotation;
		_collider.isTrigger = true;
		float t = 0;
		// Each frame t grows by the frame time and the item moves a fraction Mathf.Clamp01(t) of
		// the remaining distance. For example, at t = 0.5 it moves halfway, and when t reaches 1
		// it lands on the target, after about one second. A destroyed target ends the loop at
		// once.
		while (t < 1) {
			t += Time.deltaTime;
			if (target != null) {
				_rigidBody.MovePosition (Vector3.Lerp (transform.position, target.position, Mathf.Clamp01 (t)));
			} else {
				break;
			}
			yield return null;
		}
	}

    public void Deattach(Transform newParent) {
		
		// Setup happens only once; later calls do not change the parent or add components.
		if (_rigidBody == null) {
			gameObject.transform.parent = newParent;
			_collider = gameObject.AddComponent<CircleCollider2D> ();
			// The offset of 2 down and the radius of 17 are in raw world units, not cells.
			_collider.offset = Vector2.down * 2;
			_collider.radius = 17;

			_rigidBody = gameObject.AddComponent<Rigidbody2D> ();
			// With x frozen and a gravity scale of 400, the item drops straight down quickly until
			// it rests on something.
			_rigidBody.constraints = RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePositionX;
			_rigidBody.bodyType = RigidbodyType2D.Dynamic;
			_rigidBody.gravityScale = 400f;

			_visible = true;
		}
    }

    void UpdateVisibility () {
        // Only a hidden item is probed; a visible one stays visible until a Block touch hides it.
        if (_visible == false) {
            // The probe is a circle one tenth of a cell wide, so the item shows again once no
            // platform covers its centre.
            var result = Physics2D.OverlapCircleAll (transform.position, Units.CellSize * 0.1f, 1 << PhysicalLayers.Platform);
            _visible = (result.Length == 0);
        }
    }
}
