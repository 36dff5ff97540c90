/*
 * Base for a serializable extension whose Supported and Enabled flags are stored with it. Enabled
 * is false when the extension is unsupported and always true when CanDisable is false. Otherwise
 * it follows the stored flag, and the setter is ignored unless CanDisable is true.
 */
using System;
using UnityEngine;

namespace Hive.Application
{
	[Serializable]
	public abstract class AppProfileExtension
	{
		[SerializeField, HideInInspector]
		private bool _supported;

		[SerializeField, HideInInspector]
		private bool _enabled;

		public bool Supported
		{
			get { return _supported; }
			internal set { _supported = value; }
		}

		public virtual bool CanDisable
		{
			get { return false; }
		}

		public bool Enabled
		{
			get
			{
				if (!Supported)
					return false;

				if (!CanDisable)
					return true;

				return _enabled;
			}
			internal set
			{
				if (CanDisable)
				{
					_enabled = value;
				}
			}
		}
	}
}
