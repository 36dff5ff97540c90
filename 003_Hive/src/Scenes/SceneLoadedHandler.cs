using UnityEngine.SceneManagement;

/// <summary>
/// Called when a transition is complete, with its scene and its data.
/// </summary>
public delegate void SceneLoadedHandler(Scene scene, object data);
