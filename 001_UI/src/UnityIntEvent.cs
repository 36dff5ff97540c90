/*
 * Makes a UnityEvent carrying an int serializable, so Counter can expose onValueChanged in the
 * Inspector.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class UnityIntEvent : UnityEvent<int>
{

}
