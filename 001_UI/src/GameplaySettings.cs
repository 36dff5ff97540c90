/*
 * Developer panel for tuning a FieldManager's level, trap, visual, character and bonus settings at
 * runtime. Start wires each control's change event to write one value into working settings built
 * from the manager's, or, for a few controls, straight into the manager or Player. LoadAndShow
 * fills the controls from the manager's current settings, converting stored values back to control
 * values, and shows the canvas. The OK button runs SaveAndRestart, which replays every control
 * through UpdateData and hands the manager settings built from the working objects. It then saves
 * them and recreates the field before hiding the panel.
 */
using Hive;
using UnityEngine;
using UnityEngine.UI;

public class GameplaySettings : MonoBehaviour
{
    public Canvas canvas;

    public UnityEngine.UI.Button okButton;

    public Button gameplaySettingsButton;

    public FieldManager manager;

    /** LEVEL SETTINGS */
    [Header("Level Settings:")]
    public Dropdown levelType;
    public Counter fieldWidth;
    public Counter fieldHeight;
    public Counter blockLayers;
    public Toggle randomOnly;
    public Dropdown blockSpeed;
    public Dropdown fieldForm;
    public Dropdown fieldType;

    [Header("Line field options:")]
    public Counter maxSpaceSize;
    public Counter minSpikesInLine;
    public Counter maxSpikesInLine;
    public Counter minSpikeSize;
    public Counter maxSpikeSize;
    public Counter spikesVerticalDistance;

    [Header("Difficulty:")]
    public Dropdown gameSpeedType;
    public Counter startGameSpeed;
    public Counter endGameSpeed;
    [Header(" ")]
    public Counter coinsVerticalDistance;

    /** TRAP SETTINGS */
    [Header("Trap settings:")]
    public Toggle spikedBlocksEnabled;
    public Toggle slimedBlocksEnabled;
    public Toggle hotBlocksEnabled;
    public Toggle cannonBlocksEnabled;
    public Toggle verticalCannonBlocksEnabled;
    public Toggle springBlocksEnabled;
    public Toggle iceBlocksEnabled;
    public Counter corePeriod;

    /** VISUAL SETTINGS */
    [Header("Visual settings:")]
    public Dropdown foregroundSkin;
    public Dropdown backgroundSkin;
    public Toggle templeTextureEnabled;
    public Toggle caveTextureEnabled;

    /** GLOBAL SETTINGS */
    [Header("Global settings:")]
    public Counter characrerSpeed;
    public Counter characrerAcceleration;
    public Dropdown characrerGravity;
    public Counter characrerJumpForce;
    public Counter slimeReducedSpeed;
    public Dropdown controlScheme;
    public Dropdown turnDelay;

    /** BONUS SETTINGS */
    [Header("Bonus settings:")]
    public Counter chanceOfCoins;
    public Counter chanceOfBigCoins;
    public Counter chanceOfBombs;
    public Counter chanceOfHearts;

    public Toggle disableDownSpikes;

    public Counter spikesOnFieldIncrement;
    public Counter spikesOnFieldMax;

    /// <summary>
    /// Working settings that the control handlers edit. They reach the manager only when UpdateData
    /// builds new settings from them.
    /// </summary>
    private GameFieldSettings fieldData;
    private CharacterSettings characterData;

    private void Start()
    {
        // The entry button is shown only in developer mode, and this is checked once, when Start
        // runs.
        gameplaySettingsButton.gameObject.SetActive(Player.DeveloperMode);

        // Copies are taken once here; later LoadAndShow reads the manager directly, and UpdateData
        // replays every control so the copies catch up before the manager is given copies of them.
        fieldData = new GameFieldSettings(manager.fieldSettings);
        characterData = new CharacterSettings(manager.characterSettings);

        levelType.onValueChanged.AddListener((int value) =>
        {
            // Index 0 means a single field, and any other index clears oneField. This writes the
            // manager as soon as the event fires, without waiting for OK.
            manager.oneField = value == 0;
        });
        fieldWidth.onValueChanged.AddListener((int value) =>
        {
            fieldData.width = value;
        });
        fieldHeight.onValueChanged.AddListener((int value) =>
        {
            fieldData.height = value;
        });
        blockLayers.onValueChanged.AddListener((int value) =>
        {
            fieldData.blockLayers = value;
        });
        randomOnly.onValueChanged.AddListener((bool value) =>
        {
            fieldData.randomOnly = value;
        });
        blockSpeed.onValueChanged.AddListener((int value) =>
        {
            // Maps a dropdown index to a speed in steps of ten starting at 20: index 0 gives 20
            // and index 3 gives 50. LoadAndShow applies the inverse.
            fieldData.blockSpeed = (value + 2) * 10;
        });
        fieldForm.onValueChanged.AddListener((int value) =>
        {
            fieldData.form = (GameFieldForm) value;
        });
        fieldType.onValueChanged.AddListener((int value) =>
        {
            fieldData.type = (GameFieldType) value;
        });

        maxSpaceSize.onValueChanged.AddListener((int value) =>
        {
            fieldData.maxSpaceSize = value;
        });
        minSpikesInLine.onValueChanged.AddListener((int value) =>
        {
            fieldData.minSpikesInLine = value;
        });
        maxSpikesInLine.onValueChanged.AddListener((int value) =>
        {
            fieldData.maxSpikesInLine = value;
        });
        minSpikeSize.onValueChanged.AddListener((int value) =>
        {
            fieldData.minSpikeSize = value;
        });
        maxSpikeSize.onValueChanged.AddListener((int value) =>
        {
            fieldData.maxSpikeSize = value;
        });
        spikesVerticalDistance.onValueChanged.AddListener((int value) =>
        {
            fieldData.spikesVerticalDistance = value;
        });

        gameSpeedType.onValueChanged.AddListener((int value) =>
        {
            fieldData.gameSpeedType = (GameSpeedType) value;
        });
        startGameSpeed.onValueChanged.AddListener((int value) =>
        {
            fieldData.startGameSpeed = value;
        });
        endGameSpeed.onValueChanged.AddListener((int value) =>
        {
            fieldData.endGameSpeed = value;
        });
        coinsVerticalDistance.onValueChanged.AddListener((int value) =>
        {
            fieldData.coinsVerticalDistance = value;
        });

        spikedBlocksEnabled.onValueChanged.AddListener((bool value) =>
        {
            fieldData.hasSpikedBlocks = value;
        });
        slimedBlocksEnabled.onValueChanged.AddListener((bool value) =>
        {
            fieldData.hasSlimedBlocks = value;
        });
        hotBlocksEnabled.onValueChanged.AddListener((bool value) =>
        {
            fieldData.hasHotBlocks = value;
        });
        cannonBlocksEnabled.onValueChanged.AddListener((bool value) =>
        {
            fieldData.hasCannonBlocks = value;
        });
        verticalCannonBlocksEnabled.onValueChanged.AddListener((bool value) =>
        {
            fieldData.hasVerticalCannonBlocks = value;
        });
        springBlocksEnabled.onValueChanged.AddListener((bool value) =>
        {
            fieldData.hasSpringBlocks = value;
        });
        iceBlocksEnabled.onValueChanged.AddListener((bool value) =>
        {
            fieldData.hasIceBlocks = value;
        });
        corePeriod.onValueChanged.AddListener((int value) =>
        {
            fieldData.corePeriod = value;
        });

        disableDownSpikes.onValueChanged.AddListener((bool value) =>
        {
            fieldData.disableDownSpikes = value;
        });

        foregroundSkin.onValueChanged.AddListener((int value) =>
        {
            fieldData.foregroundSkinID = value;
        });
        backgroundSkin.onValueChanged.AddListener((int value) =>
        {
            fieldData.backgroundSkinID = value;
        });

        characrerSpeed.onValueChanged.AddListener((int value) =>
        {
            characterData.speed = value;
        });
        characrerAcceleration.onValueChanged.AddListener((int value) =>
        {
            // The counter works in units of 30000, so a value of 2 stores 60000.
            characterData.acceleration = value * 30000;
        });
        characrerGravity.onValueChanged.AddListener((int value) =>
        {
            // Index 0 gives gravity 50, and index 2 gives 150.
            characterData.gravity = (value + 1) * 50;
        });
        characrerJumpForce.onValueChanged.AddListener((int value) =>
        {
            characterData.jumpForce = value;
        });
        slimeReducedSpeed.onValueChanged.AddListener((int value) =>
        {
            characterData.speedReducement = value;
        });
        controlScheme.onValueChanged.AddListener((int value) =>
        {
            // Applied immediately: the control scheme is stored on Player and touch input is
            // reconfigured as soon as the event fires, before OK is pressed.
            Player.ControlScheme = value;
            TouchInput.Instance.SetControlScheme(true);
        });
        turnDelay.onValueChanged.AddListener((int value) =>
        {
            // Index 0 gives 0.025, and index 3 gives 0.1.
            characterData.turnDelay = (value + 1) * 0.025f;
        });

        chanceOfCoins.onValueChanged.AddListener((int value) =>
        {
            fieldData.chanceOfCoins = value;
        });
        chanceOfBigCoins.onValueChanged.AddListener((int value) =>
        {
            fieldData.chanceOfBigCoins = value;
        });
        chanceOfBombs.onValueChanged.AddListener((int value) =>
        {
            fieldData.chanceOfBombs = value;
        });
        chanceOfHearts.onValueChanged.AddListener((int value) =>
        {
            fieldData.chanceOfHearts = value;
        });

        spikesOnFieldIncrement.onValueChanged.AddListener((int value) =>
        {
            // These two write the manager directly, so they take effect when the event fires
            // rather than through the working settings.
            manager.spikesOnFieldIncrement = value;
        });
        spikesOnFieldMax.onValueChanged.AddListener((int value) =>
        {
            manager.spikesOnFieldMax = value;
        });

        // OK is the only path that pushes the working settings into the manager.
        okButton.onClick.AddListener(SaveAndRestart);

        // Starts hidden. LoadAndShow is what enables the canvas again.
        Close();
    }

    private void Close()
    {
        // Only the canvas is disabled; the object and its listeners stay alive.
        canvas.enabled = false;
    }

    public void LoadAndShow()
    {
        // These locals shadow the working fields, so the controls show the manager's live settings
        // rather than earlier unsaved edits.
        GameFieldSettings fieldData = manager.fieldSettings;
        CharacterSettings characterData = manager.characterSettings;

        levelType.value = manager.oneField ? 0 : 1;
        fieldWidth.value = fieldData.width;
        fieldHeight.value = fieldData.height;
        blockLayers.value = fieldData.blockLayers;
        randomOnly.isOn = fieldData.randomOnly;
        // Inverse of the blockSpeed handler: 50 gives index 3. The int cast and integer division
        // drop any remainder, so 35 gives index 1, which saves back as 30.
        blockSpeed.value = ((int) fieldData.blockSpeed) / 10 - 2;
        fieldForm.value = (int) fieldData.form;
        fieldType.value = (int) fieldData.type;

        maxSpaceSize.value = fieldData.maxSpaceSize;
        minSpikesInLine.value = fieldData.minSpikesInLine;
        maxSpikesInLine.value = fieldData.maxSpikesInLine;
        minSpikeSize.value = fieldData.minSpikeSize;
        maxSpikeSize.value = fieldData.maxSpikeSize;
        spikesVerticalDistance.value = fieldData.spikesVerticalDistance;

        gameSpeedType.value = (int) fieldData.gameSpeedType;
        startGameSpeed.value = (int) fieldData.startGameSpeed;
        endGameSpeed.value = (int) fieldData.endGameSpeed;
        coinsVerticalDistance.value = fieldData.coinsVerticalDistance;

        spikedBlocksEnabled.isOn = fieldData.hasSpikedBlocks;
        slimedBlocksEnabled.isOn = fieldData.hasSlimedBlocks;
        hotBlocksEnabled.isOn = fieldData.hasHotBlocks;
        cannonBlocksEnabled.isOn = fieldData.hasCannonBlocks;
        verticalCannonBlocksEnabled.isOn = fieldData.hasVerticalCannonBlocks;
        springBlocksEnabled.isOn = fieldData.hasSpringBlocks;
        iceBlocksEnabled.isOn = fieldData.hasIceBlocks;
        corePeriod.value = fieldData.corePeriod;

        disableDownSpikes.isOn = fieldData.disableDownSpikes;


        foregroundSkin.value = fieldData.foregroundSkinID;
        backgroundSkin.value = fieldData.backgroundSkinID;

        characrerSpeed.value = characterData.speed;
        // Inverse of the handler in Start: acceleration 60000 gives 2.
        characrerAcceleration.value = characterData.acceleration / 30000;
        // Gravity 150 gives 150 / 50 - 1 = index 2.
        characrerGravity.value = characterData.gravity / 50 - 1;
        characrerJumpForce.value = characterData.jumpForce;
        slimeReducedSpeed.value = characterData.speedReducement;
        controlScheme.value = Player.ControlScheme;
        // Inverse of the turnDelay handler: 0.1 / 0.025 = 4, minus 1 gives index 3. The int cast
        // truncates toward zero.
        turnDelay.value = (int) (characterData.turnDelay / 0.025) - 1;

        chanceOfCoins.value = fieldData.chanceOfCoins;
        chanceOfBigCoins.value = fieldData.chanceOfBigCoins;
        chanceOfBombs.value = fieldData.chanceOfBombs;
        chanceOfHearts.value = fieldData.chanceOfHearts;

        spikesOnFieldIncrement.value = manager.spikesOnFieldIncrement;
        spikesOnFieldMax.value = manager.spikesOnFieldMax;

        // The panel becomes visible only after every control has been filled.
        canvas.enabled = true;
    }

    private void UpdateData()
    {
        // Fires each control's handler with its current value, so the working settings match every
        // control, including ones left unchanged since Start. Handlers that write the manager or
        // Player directly run again too.
        levelType.onValueChanged.Invoke(levelType.value);
        fieldWidth.onValueChanged.Invoke(fieldWidth.value);
        fieldHeight.onValueChanged.Invoke(fieldHeight.value);
        blockLayers.onValueChanged.Invoke(blockLayers.value);
        randomOnly.onValueChanged.Invoke(randomOnly.isOn);
        blockSpeed.onValueChanged.Invoke(blockSpeed.value);
        fieldForm.onValueChanged.Invoke(fieldForm.value);
        fieldType.onValueChanged.Invoke(fieldType.value);
        maxSpaceSize.onValueChanged.Invoke(maxSpaceSize.value);
        minSpikesInLine.onValueChanged.Invoke(minSpikesInLine.value);
        maxSpikesInLine.onValueChanged.Invoke(maxSpikesInLine.value);
        minSpikeSize.onValueChanged.Invoke(minSpikeSize.value);
        maxSpikeSize.onValueChanged.Invoke(maxSpikeSize.value);
        spikesVerticalDistance.onValueChanged.Invoke(spikesVerticalDistance.value);
        gameSpeedType.onValueChanged.Invoke(gameSpeedType.value);
        startGameSpeed.onValueChanged.Invoke(startGameSpeed.value);
        endGameSpeed.onValueChanged.Invoke(endGameSpeed.value);
        coinsVerticalDistance.onValueChanged.Invoke(coinsVerticalDistance.value);
        spikedBlocksEnabled.onValueChanged.Invoke(spikedBlocksEnabled.isOn);
        slimedBlocksEnabled.onValueChanged.Invoke(slimedBlocksEnabled.isOn);
        hotBlocksEnabled.onValueChanged.Invoke(hotBlocksEnabled.isOn);
        cannonBlocksEnabled.onValueChanged.Invoke(cannonBlocksEnabled.isOn);
        verticalCannonBlocksEnabled.onValueChanged.Invoke(verticalCannonBlocksEnabled.isOn);
        springBlocksEnabled.onValueChanged.Invoke(springBlocksEnabled.isOn);
        iceBlocksEnabled.onValueChanged.Invoke(iceBlocksEnabled.isOn);
        corePeriod.onValueChanged.Invoke(corePeriod.value);
        disableDownSpikes.onValueChanged.Invoke(disableDownSpikes.isOn);
        foregroundSkin.onValueChanged.Invoke(foregroundSkin.value);
        backgroundSkin.onValueChanged.Invoke(backgroundSkin.value);
        // Start adds no handler to these two toggles, so invoking them reaches only listeners they
        // have from outside this class.
        templeTextureEnabled.onValueChanged.Invoke(templeTextureEnabled.isOn);
        caveTextureEnabled.onValueChanged.Invoke(caveTextureEnabled.isOn);
        characrerSpeed.onValueChanged.Invoke(characrerSpeed.value);
        characrerAcceleration.onValueChanged.Invoke(characrerAcceleration.value);
        characrerGravity.onValueChanged.Invoke(characrerGravity.value);
        characrerJumpForce.onValueChanged.Invoke(characrerJumpForce.value);
        slimeReducedSpeed.onValueChanged.Invoke(slimeReducedSpeed.value);
        controlScheme.onValueChanged.Invoke(controlScheme.value);
        turnDelay.onValueChanged.Invoke(turnDelay.value);
        chanceOfCoins.onValueChanged.Invoke(chanceOfCoins.value);
        chanceOfBigCoins.onValueChanged.Invoke(chanceOfBigCoins.value);
        chanceOfBombs.onValueChanged.Invoke(chanceOfBombs.value);
        chanceOfHearts.onValueChanged.Invoke(chanceOfHearts.value);
        spikesOnFieldIncrement.onValueChanged.Invoke(spikesOnFieldIncrement.value);
        spikesOnFieldMax.onValueChanged.Invoke(spikesOnFieldMax.value);

        // Must follow the replays above. The manager receives new settings objects built from the
        // working ones, not the working objects themselves.
        manager.fieldSettings = new GameFieldSettings(fieldData);
        manager.characterSettings = new CharacterSettings(characterData);
    }

    private void SaveAndRestart()
    {
        // UpdateData runs first so the manager holds the edited settings before they are saved and
        // the field is recreated.
        UpdateData();

        Utils.SaveGlobalSettings();
        Utils.SaveLevel();
        manager.Recreate();

        // The panel hides only after saving and recreating, and reopening it needs another
        // LoadAndShow.
        Close();
    }
}
