using Hive.GameCenter;
using UnityEngine;

/// <summary>
/// An achievement with progress from minValue to maxValue, saved under its id through UserData. It is
/// gained when its value reaches maxValue and stays gained if the value drops again.
/// </summary>
public class Achievement
{
	private readonly string _platformId;
	private readonly int _minValue;
	private readonly UserData.CachedInt32 _value;
	private readonly UserData.CachedBoolean _gained;
	private readonly UserData.CachedBoolean _reported;

	public Achievement(string id, string platformId, int minValue, int maxValue)
	{
		_platformId = platformId;
		MaxValue = maxValue;
		_minValue = minValue;
		_value = new UserData.CachedInt32(id, minValue);
		_gained = new UserData.CachedBoolean(id + ".gained", false);
		_reported = new UserData.CachedBoolean(id + ".reported", false);
	}

	public int MaxValue { get; private set; }

	/// <summary>
	/// A value set outside the bounds is clamped into them. A change raises GameCenter.AchievementChanged.
	/// </summary>
	public int Value
	{
		get { return _value.GetValue(); }
		set
		{
			value = Mathf.Clamp(value, _minValue, MaxValue);
			if (value == Value)
				return;

			_value.SetValue(value);
			if (value == MaxValue)
				_gained.SetValue(true);

			GameCenter.OnAchievementChanged(this, DataSource.Local);
		}
	}

	public bool Gained
	{
		get { return _gained.GetValue(); }
	}

	/// <summary>
	/// Tells the platform of a gain it has not been told of yet, once; the platform's answer that the
	/// achievement is newly unlocked comes back as a change with DataSource.Server.
	/// </summary>
	internal void Synchronize()
	{
		if (!Gained || _reported.GetValue())
			return;

		_reported.SetValue(true);
		if (AchievementsPlatform.Unlock(_platformId))
			GameCenter.OnAchievementChanged(this, DataSource.Server);
	}
}
