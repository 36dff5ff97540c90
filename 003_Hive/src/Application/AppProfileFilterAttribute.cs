/*
 * Marks a field, possibly several times, with an editor-only flag and a profile type.
 */
using System;

namespace Hive.Application
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class AppProfileFilterAttribute : Attribute
	{
		public bool EditorOnly { get; set; }
		public Type ProfileType { get; set; }
	}
}
