/*
 * Values rise from 0 for Disabled to 4 for Info.
 */
namespace Hive
{
	public enum LogLevel
	{
		Disabled = 0,
		ErrorsOnly = 1,
		ErrorsAndWarnings = 2,
		Debug = 3,
		Info = 4
	}
}
