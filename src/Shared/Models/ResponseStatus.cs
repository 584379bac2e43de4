/*
 * Three response outcomes, Ok, Warning and Error, with the values 0 to 2.
 */
namespace Shared
{
	public enum ResponseStatus
	{
		Ok,
		Warning,
		Error
	}
}
