using UnityEngine;

/// <summary>
/// Put on the root object of a scene that animates in and out. The out animation sets IsHided when it
/// ends.
/// </summary>
public class SceneRoot : MonoBehaviour
{
	public Animator Animator
	{
		get { return GetComponent<Animator>(); }
	}

	public bool IsHided { get; set; }
}
