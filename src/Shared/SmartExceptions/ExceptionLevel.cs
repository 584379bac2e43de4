/*
 * The severity or handling kind a SmartException carries; SmartConfig copies it into its Type.
 */
namespace Shared
{
	public enum ExceptionLevel
	{
		Error,
		Warning,
		Info,
		Approve,
		Trap,
		Block,
		Log
	}
}
