/*
 * Builds and tears down a level's game fields and acts as a scene singleton, assigned in Start.
 * Recreate starts a level: it fades in, logs an analytics start event, and takes a key on
 * single-field levels unless keys are endless. Clear then destroys the old fields and Init spawns
 * either one standalone field or a chain of time-distributed fields. In chain mode each field's
 * fieldActivated event spawns another field and activates the next one, with at most three fields
 * kept in the queue. Spike limits grow with every spawn through spikesOnField and
 * additionalspikes; Clear resets additionalspikes but not spikesOnField.
 */
using UnityEngine;
using Hive;
using Tween;
using System.Collections.Generic;

public class FieldManager : MonoBehaviour
{
    private static FieldManager _instance;
    /// <summary>
    /// Logs an error but still returns null when no FieldManager has run Start yet; code that only
    /// needs to check should use IsCreated.
    /// </summary>
    public static FieldManager Instance {
        get {
            if (_instance == null) {
                Debug.LogError("FieldManager has not been created properly! Place obfject with FieldManager component to scene.");
            }

            return _instance;
        }
    }

    public static bool IsCreated => _instance != null;

    [Header("Prefabs")]
    public GameField fieldPrefab;
    public CircleFade fade;

    [Header("Settings")]
    public GameFieldSettings fieldSettings;
    public CharacterSettings characterSettings;
    public bool oneField;

    [Header("Dificulty Settings")]
    public int spikesOnFieldIncrement = 1;
    public int spikesOnFieldMax = 7;

    private GameField previousSpawn;
    /// <summary>
    /// Live fields in spawn order; in chain mode the oldest is destroyed once more than three are
    /// queued.
    /// </summary>
    Queue<GameField> fields = new Queue<GameField>();
    private int spikesOnField;
    /// <summary>
    /// The number of upcoming spawns that get createImmediately set; it starts at 2 and Clear
    /// restores it.
    /// </summary>
    private int createImmediatelyFirst = 2;
    public int additionalspikes;
    private bool first = true;

    [Header("Start Settings")]
    public bool awakeOnStart;
    public bool dontActivate;
    public bool developmentLoad;



    void Start()
    {
        _instance = this;

        TouchInput.Instance.SetControlScheme(true);
        developmentLoad = Player.DeveloperMode;

        // Level 0 uses the endless chain of fields; any other level uses one standalone field.
        this.oneField = Player.CurrentLevel != 0;

        if (awakeOnStart)
        {
            Recreate();
        }
    }

    void Init()
    {
        if (oneField)
        {
            SpawnStandaloneField();
        }
        else
        {
            SpawnNextField();
        }
    }

    void SpawnNextField()
    {
        // On the first chain call this also spawns the starting field at offset 0, so the call
        // creates two fields.
        if (fields.Count == 0)
        {
            previousSpawn = SpawnField(0, false);
            first = false;
            fields.Enqueue(previousSpawn);
            if (!dontActivate) previousSpawn.Activate();
        }

        var field = SpawnField(previousSpawn.transform.position.y, false);
        fields.Enqueue(field);

        // Clearing first keeps one chain step per activation: when the previous field activates,
        // the next spawn runs and the new field activates.
        previousSpawn.fieldActivated.RemoveAllListeners();
        previousSpawn.fieldActivated.AddListener(SpawnNextField);
        previousSpawn.fieldActivated.AddListener(field.Activate);

        previousSpawn = field;

        if (fields.Count > 3)
        {
            Destroy(fields.Dequeue().gameObject);
        }
    }

    void SpawnStandaloneField()
    {
        previousSpawn = SpawnField(0, true);
        // The tween on this transform waits 0.5 s, fades toward the character, then activates the
        // field.
        if (!dontActivate) transform.RunTween(new Sequence(new Delay(0.5f),
           new InvokeAction(() => fade.FadeOut(Character.Instance.transform)),
           new InvokeAction(() => previousSpawn.Activate())
            ));
        fields.Enqueue(previousSpawn);

        previousSpawn.fieldPassed.RemoveAllListeners();
        previousSpawn.fieldPassed.AddListener(GameSessionState.Instance.FieldPassed);
    }

    GameField SpawnField(float verticalOffset = 0f, bool standAlone = true)
    {
        GameField field = null;
        if (standAlone)
        {
            field = Instantiate(Resources.Load<GameField>("Prefabs/fieldPrefab"), transform);
        }
        else
        {
            field = Instantiate(Resources.Load<TimeDistributedGameField>("Prefabs/timeDistributedFieldPrefab"), transform);
        }

        field.settings = new GameFieldSettings(fieldSettings);
        // A limit at or above the width, such as the default int.MaxValue, is left unchanged.
        if (field.settings.maxSpikesInLine < field.settings.width)
        {
            field.settings.maxSpikesInLine += spikesOnField;
        }
        field.characterSettings = characterSettings;


        // Later fields fill their whole height with block layers and have no character or bound.
        // They sit one field height below (Normal) or above (other types) the previous field's y;
        // with height 32 and previous y of 0, Normal gives y = -32 × CellSize.
        if (!first)
        {
            field.settings.blockLayers = field.settings.height;
            if (fieldSettings.type == GameFieldType.Normal)
            {
                field.transform.position = Vector2.down * (field.settings.height * Units.CellSize - verticalOffset);
            }
            else
            {
                field.transform.position = Vector2.up * (field.settings.height * Units.CellSize + verticalOffset);
            }

            field.hasCharacter = false;
            field.hasBound = false;
            if (createImmediatelyFirst > 0)
            {
                field.createImmediately = true;
                createImmediatelyFirst--;
            }
        }
        else if (createImmediatelyFirst > 0)
        {
            field.createImmediately = true;
            createImmediatelyFirst--;
        }

        field.Init(transform);

        // With increment 1, additionalspikes is 0, 1, 2, 3, 4 on successive spawns, so
        // spikesOnField becomes 0, 1, 3, 6, 10. It stops growing once it passes spikesOnFieldMax
        // (default 7); each field uses the value from before its own spawn.
        if (spikesOnField <= spikesOnFieldMax)
        {
            spikesOnField += additionalspikes;
        }
        additionalspikes += spikesOnFieldIncrement;
        return field;
    }

    public GameField GetFirstField()
    {
        return fields.Peek();
    }

    public void Recreate()
    {
        fade.FadeIn();

        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, $"Level {Player.CurrentLevel:000}");

        if (!Player.EndlessKeys && oneField)
        {
            GameState.Instance.numberOfKeys--;
        }

        GameState.Instance.state = GameStateType.InGame;
        SoundManager.Instance.PlayVoice("Audio/Sound/level_start");
        if (awakeOnStart)
        {
            Utils.LoadGlobalSettings();
            Utils.LoadLevel();
        }

        Clear();
        Init();
    }

    public void Clear()
    {
        foreach (var field in fields)
        {
            Destroy(field.gameObject);
        }
        fields.Clear();

        // Also destroys the character and clears session state, so Init starts from an empty
        // scene.
        Character.Destroy();
        GameSessionState.Instance.Clear();

        this.additionalspikes = 0;
        this.first = true;
        this.previousSpawn = null;
        this.createImmediatelyFirst = 2;
    }
}
