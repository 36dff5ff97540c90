/*
 * Writes an integer to a TextLabel as decimal text. The value itself is not stored and cannot be
 * read back.
 */
using UnityEngine;

public class ValueCounter : MonoBehaviour
{
    public TextLabel Counter;

	public int Value
	{ 
		set 
        {
            Counter.Text = value.ToString();
		}   
	}
}
