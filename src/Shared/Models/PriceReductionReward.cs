/*
 * Plain data holder tying a reduction amount to a promotion and the scanned items it covers.
 */
using System.Collections.Generic;

namespace Shared
{
	public class PriceReductionReward
	{
		public double reductionPrice { get; set; }
		public Promotion relatedPormotion { get; set; }
		public List<ScannedItem> relatedItems { get; set; }
	}
}
