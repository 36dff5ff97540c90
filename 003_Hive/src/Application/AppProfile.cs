/*
 * Holds app-wide settings in one ScriptableObject asset. Instance loads it from Resources at
 * ASSET_PATH on first use and caches it, and throws UnityException when the asset is missing.
 * Concrete profiles derive from this class. The identifier is a GUID made on first read, the name
 * is kept in step with the Unity object name, and the timestamp changes only when ResetTimestamp
 * runs.
 */
using System;
using UnityEngine;

namespace Hive.Application
{
	[Serializable]
	public abstract class AppProfile : ScriptableObject
	{
		public const string ASSET_PATH = "AppProfile";

		[SerializeField, HideInInspector]
		private string _identifier;
		[SerializeField, HideInInspector]
		private long _timestamp;
		[SerializeField, HideInInspector]
		private string _name;

		[HideInInspector]
		public string CompanyName;
		[HideInInspector]
		public string ProductName;
		[HideInInspector]
		public string ProductVersion;
		[HideInInspector]
		public string BundleId;

		private static AppProfile _instance;
		public static AppProfile Instance
		{
			get
			{
				// Uses Unity's null check, so a destroyed asset counts as missing and is loaded
				// again.
				if (_instance == null)
				{
					_instance = Resources.Load<AppProfile>(ASSET_PATH);
				}
				
				if (_instance == null)
				{
					throw new UnityException(string.Format("{0} asset is not found", ASSET_PATH));
				}

				return _instance;
			}
		}

		protected AppProfile()
			: base()
		{

		}

		public string Identifier
		{
			// A GUID is generated only while the serialized field is null, and the same text is
			// returned afterwards.
			get { return _identifier ?? (_identifier = Guid.NewGuid().ToString()); }
		}

		public string Name
		{
			get { return _name; }
			internal set
			{
				_name = value;
				name = value;	// unity's name
			}
		}

		public long Timestamp
		{
			get { return _timestamp; }
		}

		protected internal void ResetTimestamp()
		{
			_timestamp = DateTime.UtcNow.Ticks;
		}

		public string GetNameOrIdentifier()
		{
			// Falls back to Identifier when the name is null or empty.
			if (string.IsNullOrEmpty(_name))
				return Identifier;

			return _name;
		}
	}
}
