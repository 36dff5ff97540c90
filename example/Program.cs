// The start. Unity is the host that loads the game; here this program plays the host's part: it puts
// the app's delegate on an object as the first scene holds it, advances frames, and sends the app the
// pause and resume that the host sends when it goes to the background and back.
using System;
using System.IO;
using System.Linq;
using Hive.GameCenter;
using Hive.InAppPurchases;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    static void Main(string[] args)
    {
        Application.persistentDataPath = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "Platformer", "example");
        Directory.CreateDirectory(Application.persistentDataPath);
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine($"scene loaded: {scene.name}");

        var app = new GameObject("AppDelegate").AddComponent<AppDelegate>();
        Engine.Run(3f);

        Console.WriteLine($"products: {string.Join(", ", InAppPurchases.Products.Select(p => p.Identifier))}");
        Console.WriteLine($"product data asked for: {InAppPurchases.requested.Count} products");
        Console.WriteLine($"achievements: {string.Join(", ", Enumerable.Range(0, 20).Select(i => Achievements.Names[GameCenter.Achievements.IndexOf(GameCenter.Achievements[i])]))}");
        Console.WriteLine($"no-ads owned: {Player.IsNoAdsPurchased}; keys: {Player.NumberOfKeys}");

        Console.WriteLine("-- the app goes to the background");
        app.SendMessage("OnApplicationPause", true);
        foreach (var file in Directory.GetFiles(Application.persistentDataPath))
            Console.WriteLine($"saved {file}:\n{File.ReadAllText(file)}");
        Console.WriteLine($"notifications scheduled: {Hive.LocalNotifications.scheduled.Count}");

        Console.WriteLine("-- the app comes back");
        app.SendMessage("OnApplicationPause", false);
        Console.WriteLine($"notifications scheduled: {Hive.LocalNotifications.scheduled.Count}");
        Console.WriteLine(Engine.exceptions.Count == 0 ? "no errors" : $"{Engine.exceptions.Count} errors");
    }
}
