/*
 * Serializable record for a promotion: id, description, minimum quantity, discounted price and
 * barcode.
 */
using System;

namespace Shared
{
	[Serializable]
	public class Promotion
	{
		public long id { get; set; }
		public string description { get; set; }
		public double minimumQuantity { get; set; }
		public double discountedPrice { get; set; }
		public string barcode { get; set; }
	}
}
