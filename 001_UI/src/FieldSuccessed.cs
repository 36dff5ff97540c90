/*
 * Invokes OnSuccess once, the first time a collider with a Character component enters this
 * trigger; later entries are ignored.
 */
using UnityEngine;
using UnityEngine.Events;

public class FieldSuccessed : MonoBehaviour
{
    bool triggered = false;
    public UnityEvent OnSuccess;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<Character>() != null && !triggered)
        {
            OnSuccess.Invoke();
            triggered = true;
        }
    }
}
