/*
 * Marks a class with an optional profile type, which is null when omitted.
 */
using System;

namespace Hive.Application
{
	[AttributeUsage(AttributeTargets.Class)]
	public class AppProfileExtensionEntryAttribute : Attribute
	{
		public readonly Type ProfileType;
		
		public AppProfileExtensionEntryAttribute(Type profileType = null)
			: base()
		{
			ProfileType = profileType;
		}
	}
}
