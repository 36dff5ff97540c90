/*
 * Marks a class with an optional display name, which is null when none is given.
 */
using System;

namespace Hive.Application
{
	[AttributeUsage(AttributeTargets.Class)]
	public class AppProfileEntryAttribute : Attribute
	{
		public readonly string DisplayName;

		public AppProfileEntryAttribute(string displayName = null)
			: base()
		{
			DisplayName = displayName;
		}
	}
}
