/*
 * Keeps an integer between minValue and maxValue, shows it in a text label and steps it by one
 * through two buttons.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI
{
	public class Counter : MonoBehaviour
	{
		[Header ("Prefabs")] [SerializeField] public Button increment;

		[SerializeField] public Button decrement;
		[SerializeField] public Text textValue;

		[Header ("Settings")] [SerializeField] public int minValue;

		[SerializeField] public int maxValue = Int32.MaxValue;
		[SerializeField]  public int _value;
		[SerializeField] public UnityIntEvent onValueChanged;

		public int value
		{
			get { return _value; }
			set
			{
				// Assigning clamps the value and refreshes the text but does not raise
				// onValueChanged. For example, with maxValue 10, assigning 15 stores 10.
				_value = Mathf.Clamp(value, minValue, maxValue);
				textValue.text = _value.ToString();
			}
		}

		private void Start()
		{
			increment.onClick.AddListener(Increment);
			decrement.onClick.AddListener(Decrement);
			textValue.text = _value.ToString();
		}

		private void Increment()
		{
			// The bound check keeps each step inside the range, so stepping can never overflow
			// even at the Int32.MaxValue default.
			if (_value < maxValue)
			{
				_value++;
				ValueChanged();
			}
		}

		private void Decrement()
		{
			if (_value > minValue)
			{
				_value--;
				ValueChanged();
			}
		}

		private void ValueChanged()
		{
			textValue.text = _value.ToString();
			onValueChanged.Invoke(_value);
		}
	}
}
