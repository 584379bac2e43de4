/*
 * Plain holder for one local scan's quantity, barcode and weight.
 */
using System;

namespace Shared
{
    public class LocalScan
    {
        public int quantity { get; set; }
        public String barcode { get; set; }
        public double weight { get; set; }
    }
}
