using UnityEngine;

/// <summary>
/// The hero: walks left and right on a physics body, takes damage from traps, collects items and
/// uses the item of the selected character. There is one at a time.
/// </summary>
[RequireComponent(typeof(Rigidbody2D), typeof(BoxCollider2D))]
public class Character : Singleton<Character>
{
    /// <summary>
    /// Gems to unlock each character, by character index; the first three are unlocked otherwise.
    /// </summary>
    public static int[] Prices = { 0, 0, 0, 100, 150, 200, 250, 300, 350, 400, 450, 500, 550, 600, 650, 700, 750, 800, 850, 900, 950, 1000, 1050, 1100, 1500 };

    [Header("Parts")]
    public tk2dSprite sprite;
    public tk2dSpriteAnimator animator;

    [Header("Settings")]
    public float invulnerabilityTime = 1f;
    public float bombRadius = 1.5f;
    public float bigBombRadius = 2.5f;
    public float magnetRadius = 4f;

    public bool leftExit { get; set; }
    public bool inDoorFrame { get; set; }

    CharacterSettings _settings = new CharacterSettings();
    CharacterAbilities _abilities = new CharacterAbilities();
    Rigidbody2D _body;
    int _hearts;
    int _items;
    int _slime;
    int _ice;
    float _direction;
    bool _walking;
    float _turnTime;
    float _invulnerableTime;
    TouchPad[] _pads;
    bool _padHeld;

    public CharacterSettings settings
    {
        get { return _settings; }
        set
        {
            _settings = value;
            _body.gravityScale = value.gravity;
        }
    }

    public CharacterAbilities abilities
    {
        get { return _abilities; }
    }

    void Awake()
    {
        _abilities.SetupFor(Player.CurrentCharacter);
        _body = GetComponent<Rigidbody2D>();
        _body.constraints = RigidbodyConstraints2D.FreezeRotation;
        _body.bodyType = RigidbodyType2D.Dynamic;
        GetComponent<BoxCollider2D>().size = Vector2.one * Units.CellSize * 0.8f;
    }

    void Start()
    {
        _hearts = _abilities.numberOfHearts + GameSessionState.Instance.extraLifes;
        _items = _abilities.numberOfItems;
        GameSessionState.Instance.SetHealth(_hearts);
        GameSessionState.Instance.SetBombs(_items);
        animator.Play(string.Format("{0}Idle", Player.CurrentCharacter));
        _pads = TouchInput.Instance.touchControlV2.GetComponentsInChildren<TouchPad>(true);
    }

    public static Character Create(Transform parent)
    {
        return Instantiate(Resources.Load<Character>("Prefabs/characterPrefab"), parent);
    }

    /// <summary>
    /// Removes the hero at once, so that Instance and IsCreated no longer find it; safe with none.
    /// </summary>
    public static void Destroy()
    {
        if (IsCreated)
        {
            DestroyImmediate(Instance.gameObject);
        }
    }

    /// <summary>
    /// The world camera follows the hero from where it stands; FollowTo reads the field type itself.
    /// </summary>
    public void SetupFollowCamera(GameFieldType type)
    {
        var camera = Game.Instance.WorldCamera;
        var follow = camera.GetComponent<FollowTo>() ?? camera.gameObject.AddComponent<FollowTo>();
        if (follow.canvasScaler == null)
        {
            follow.canvasScaler = GameState.Instance.GetComponent<UnityEngine.UI.CanvasScaler>();
        }
        follow.target = transform;
    }

    /// <summary>
    /// Called each physics step while a direction is held. Turning around waits turnDelay; slime
    /// takes speedReducement off the speed, and ice makes the hero slow to speed up.
    /// </summary>
    public void MoveDirection(float axis)
    {
        float direction = Mathf.Sign(axis);
        if (direction != _direction)
        {
            _direction = direction;
            _turnTime = _settings.turnDelay;
            sprite.scale = new Vector3(direction * Mathf.Abs(sprite.scale.x), sprite.scale.y, sprite.scale.z);
        }
        if (!_walking)
        {
            _walking = true;
            animator.Play(string.Format("{0}Walk", Player.CurrentCharacter));
        }
        if (_turnTime > 0f)
        {
            _turnTime -= Time.deltaTime;
            return;
        }

        float speed = _slime > 0 ? _settings.speed - _settings.speedReducement : _settings.speed;
        float acceleration = _settings.acceleration * (_ice > 0 ? 0.25f : 1f);
        Vector2 velocity = _body.velocity;
        velocity.x = Mathf.MoveTowards(velocity.x, direction * speed, acceleration * Time.deltaTime);
        _body.velocity = velocity;
    }

    /// <summary>
    /// On ice the hero slides on. The hero keeps his facing, so a control that calls Stop at every
    /// idle frame (KeyboardControls) does not undo another control's steering.
    /// </summary>
    public void Stop()
    {
        if (_walking)
        {
            _walking = false;
            animator.Play(string.Format("{0}Idle", Player.CurrentCharacter));
        }
        if (_ice == 0)
        {
            _body.velocity = new Vector2(0f, _body.velocity.y);
        }
    }

    public void PushUp()
    {
        _body.velocity = new Vector2(_body.velocity.x, _settings.jumpForce);
        Achievements.AlotOfJumps.Value++;
    }

    /// <summary>
    /// Takes one heart, then the hero cannot be hurt for invulnerabilityTime, since a trap hurts at
    /// every physics step it is touched. With no heart left the hero dies.
    /// </summary>
    public void TakeDamage(DamageType damage)
    {
        if (_invulnerableTime > 0f)
            return;

        _hearts--;
        GameSessionState.Instance.AddDamages();
        GameSessionState.Instance.SetHealth(_hearts);
        if (_hearts > 0)
        {
            _invulnerableTime = invulnerabilityTime;
            Achievements.Invulnerable.Value += Mathf.RoundToInt(invulnerabilityTime);
            return;
        }

        Achievements.FirstDeath.Value = 1;
        Achievements.DevilDeaths.Value++;
        DeadCharacter.Create(transform, Player.CurrentCharacter, damage);
        GameSessionState.Instance.CharacterDead();
        Destroy();
    }

    /// <summary>
    /// Control scheme 0 (Dragging): while a finger is held on a touch pad the hero walks toward the
    /// finger's x, measured against his own screen position as ControlPressButton measures; letting
    /// go stops him. A pad that has not started yet has no gesture and is not held.
    /// </summary>
    void FixedUpdate()
    {
        bool held = false;
        foreach (var pad in _pads)
        {
            var press = pad.pressGesture;
            if (press == null || press.ActiveTouches.Count == 0)
                continue;

            var touch = press.ActiveTouches[press.ActiveTouches.Count - 1];
            var centerX = Game.Instance.WorldCamera.WorldToScreenPoint(transform.position).x;
            MoveDirection(Mathf.Sign(touch.Position.x - centerX));
            held = true;
            break;
        }
        if (_padHeld && !held)
        {
            Stop();
        }
        _padHeld = held;
    }

    void Update()
    {
        if (_invulnerableTime > 0f)
        {
            _invulnerableTime -= Time.deltaTime;
        }
    }

    public void AddCoins(int number)
    {
        GameSessionState.Instance.AddCoins(number);
    }

    public void AddHealth()
    {
        _hearts++;
        GameSessionState.Instance.SetHealth(_hearts);
    }

    public void AddStar()
    {
        GameSessionState.Instance.AddStar();
    }

    public void AddKey()
    {
        GameSessionState.Instance.AddKey();
    }

    public void AddItem()
    {
        _items++;
        GameSessionState.Instance.SetBombs(_items);
    }

    /// <summary>
    /// Uses one of the character's items: bombs break the blocks around the hero, the pickaxe the
    /// column below, the sword the row beside; the magnet pulls the items near; the ankh is a heart.
    /// Each use counts the traps it broke, or the items it pulled, for its achievement.
    /// </summary>
    public void UseItem()
    {
        if (_items <= 0 || _abilities.item == CollectibleItemType.Empty)
            return;

        _items--;
        GameSessionState.Instance.SetBombs(_items);
        Vector2 position = transform.position;
        switch (_abilities.item)
        {
            case CollectibleItemType.Bomb:
            case CollectibleItemType.BigBomb:
                float radius = _abilities.item == CollectibleItemType.Bomb ? bombRadius : bigBombRadius;
                Achievements.BombUse.Value = BreakBlocks(position, radius, Vector2.zero, 1);
                BombExplosion.Create(transform.position, radius);
                break;
            case CollectibleItemType.Pickaxe:
                Achievements.PickaxeUse.Value = BreakBlocks(position, 0.25f, Vector2.down, 3);
                break;
            case CollectibleItemType.Sword:
                Achievements.SwordUse.Value = BreakBlocks(position, 0.25f, Vector2.left, 2) + BreakBlocks(position, 0.25f, Vector2.right, 2);
                break;
            case CollectibleItemType.Magnet:
                int pulled = 0;
                foreach (var item in FindObjectsOfType<CollectibleItem>())
                {
                    if (item.type != CollectibleItemType.Empty && Vector2.Distance(position, item.transform.position) < magnetRadius * Units.CellSize)
                    {
                        item.FlyToCharacter(this);
                        pulled++;
                    }
                }
                Achievements.MagnetUse.Value = pulled;
                break;
            case CollectibleItemType.Ankh:
                AddHealth();
                break;
        }
    }

    /// <summary>
    /// Breaks the blocks within radius cells of each of count points a cell apart along step from
    /// the hero (the hero's own point when step is zero); returns how many of them were traps.
    /// </summary>
    int BreakBlocks(Vector2 position, float radius, Vector2 step, int count)
    {
        int traps = 0;
        for (int i = 1; i <= count; i++)
        {
            foreach (var collider in Physics2D.OverlapCircleAll(position + step * i * Units.CellSize, radius * Units.CellSize, 1 << PhysicalLayers.Platform))
            {
                var block = collider.GetComponent<Block>();
                if (block == null)
                    continue;

                bool trap = block.type != BlockType.Simple;
                if (block.Explode() && trap)
                {
                    traps++;
                }
            }
        }
        return traps;
    }

    /// <summary>
    /// Slime counters stack; Simple resets them with a large negative step. They never go below 0.
    /// </summary>
    public void ReduceSpeed(int delta)
    {
        _slime = Mathf.Max(0, _slime + delta);
    }

    public void OnIce(int delta)
    {
        _ice = Mathf.Max(0, _ice + delta);
    }

    /// <summary>
    /// Inside the open door the hero walks on through it, to the side opposite the one he entered
    /// from, until he is a cell past the door's middle.
    /// </summary>
    public void UpdateIndoorPosition(float x)
    {
        if (Mathf.Abs(transform.position.x - x) < Units.CellSize)
        {
            MoveDirection(leftExit ? 1f : -1f);
        }
    }
}
