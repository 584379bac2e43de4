/*
 * Carries a weight value used for validation.
 */
namespace Shared{
	public class ValidationData{
		public double weight { get; set; }
	}
}
