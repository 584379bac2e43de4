/*
 * In-process order count that arrives inside each deserialized store activity.
 */
namespace Shared{
	public class OrderCounter{
		public int inProcess { get; set; } 
	}
}
