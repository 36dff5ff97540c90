using System;
using Xunit;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using TouchScript.Gestures;
using UnityEngine;
using UnitySceneManager = UnityEngine.SceneManagement.SceneManager;

/// <summary>
/// Plays the host's part for the tests: a fresh engine and fresh saved data, and the objects that the
/// game's scenes would hold, made from the stand-in's placeholder prefabs.
/// </summary>
static class World
{
    public static void Fresh()
    {
        Engine.Reset();
        // A new run of the app: no achievement handler from an earlier launch and no toast still queued.
        typeof(Hive.GameCenter.GameCenter).GetField("AchievementChanged", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        ((Queue<AchievementType>)typeof(AchievementMessage).GetField("messages", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        PlayerData.Instance.Load();
    }

    /// <summary>A component as its scene holds it, with the sibling components it needs.</summary>
    public static T Hold<T>(params Type[] siblings) where T : Component
    {
        var component = UnityEngine.Object.Instantiate(Resources.Load<T>("Scenes/" + typeof(T).Name));
        foreach (var sibling in siblings)
            component.gameObject.AddComponent(sibling);
        return component;
    }

    /// <summary>Each scene of that name, once loaded, holds T.</summary>
    public static void InScene<T>(string sceneName, Action<T> setup = null) where T : Component
    {
        UnitySceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name != sceneName)
                return;
            var component = Hold<T>();
            UnitySceneManager.MoveGameObjectToScene(component.gameObject, scene);
            setup?.Invoke(component);
        };
    }

    /// <summary>The main canvas with its HUD (GameState) and the touch controls.</summary>
    public static GameState Hud()
    {
        var state = Hold<GameState>(typeof(UnityEngine.UI.CanvasScaler));
        Hold<TouchInput>();
        return state;
    }

    /// <summary>The gameplay scene: the HUD, the session and the field manager, which builds the current level on start.</summary>
    public static FieldManager Gameplay()
    {
        Hud();
        Hold<GameSessionState>(typeof(Canvas)).release = true;
        var manager = Hold<FieldManager>();
        manager.awakeOnStart = true;
        Engine.Step(1f / 60f);
        return manager;
    }

    /// <summary>The hero, a second after his level starts, loses every heart.</summary>
    public static void Die()
    {
        Engine.Run(1f);
        while (Character.IsCreated)
        {
            Character.Instance.TakeDamage(DamageType.Pierce);
            Engine.Run(1.5f);
        }
    }

    /// <summary>The app as its first scene holds it: its delegate, launched in the first frame.</summary>
    public static AppDelegate Launch()
    {
        var app = new GameObject("AppDelegate").AddComponent<AppDelegate>();
        Engine.Step(0.1f);
        return app;
    }

    /// <summary>A finger presses the button and lets it go.</summary>
    public static void Press(Button button)
    {
        button.GetComponent<PressGesture>().Press(Vector2.zero);
        button.GetComponent<ReleaseGesture>().Release();
    }

    public static bool Loaded(string scene)
    {
        return UnitySceneManager.GetSceneByName(scene).isLoaded;
    }

    public static void AssertNoErrors()
    {
        Assert.Empty(Engine.exceptions);
    }
}
