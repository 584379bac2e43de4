/*
 * Order model holding the scanned lines plus totals and related server data, deserialized by
 * toObj. addItem and deleteItem are synchronized on the instance. Both end by replacing items with
 * a list of cloned lines (CloneHack) and recomputing totalItems, so anything still holding the old
 * list or its elements is not updated afterwards. prepareOrderToCheckOut flattens the lines to
 * barcode, quantity and weight for checkout.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Cirrious.CrossCore;

namespace Shared
{
    public class SmartOrder
    {
        public long id { get; set; }
        public bool reversed { get; set; }
        public string memberId { get; set; }
        public List<ScannedItem> items { get; set; }
        public double netWeight { get; set; }
        public double weightGap { get; set; }
        public double totalPrice { get; set; }
        public double totalGrossPrice { get; set; }
        public int totalItems { get; set; }
        public List<Cart> carts { get; set; }
        public string calculatedProbability { get; set; }
        public Validation validation { get; set; }
        public AppUser appUser { get; set; }
        public List<PriceReductionReward> rewards { get; set; }
        
        /// <summary>
        /// Json.NET calls ShouldSerialize&lt;Name&gt; methods, so rewards is left out of serialized
        /// output but is still filled on deserialization; interventionResults below works the same
        /// way.
        /// </summary>
        public bool ShouldSerializerewards()
        {
            return false;
        }
        
        public List<AbstractInterventionResult> interventionResults { get; set; }
              
        public bool ShouldSerializeinterventionResults()
        {
            return false;
        }
        public long? checkoutTime { get; set; }
        public bool pushed { get; set; }

        public OrderStatus status { get; set; }

        /// <summary>
        /// checkoutTime is milliseconds since the Unix epoch in UTC, and null becomes 0, which
        /// formats as "01/01/1970". Example: 86400000 adds one day and gives "02/01/1970".
        /// </summary>
        public string checkoutTimeStr { get {
                long time = checkoutTime == null ? 0 : checkoutTime.Value;
                DateTime startTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                startTime = startTime.AddMilliseconds(time);
                return startTime.ToString("dd/MM/yyyy");
            } 
        }

        public Store store { get; set; }

        public List<ItemErrorDto> itemErrors { get; set; }

        /// <summary>
        /// id starts at -99 rather than 0. items and interventionResults start empty so that
        /// addItem can iterate them straight away.
        /// </summary>
        public SmartOrder(){
            items = new List<ScannedItem>();
            interventionResults = new List<AbstractInterventionResult>();
            id = -99;
        }

        public static SmartOrder toObj(string json){
            return JsonConvert.DeserializeObject<SmartOrder>(json);
        }

        /// <summary>
        /// Every existing line is unmarked before the new scan is marked clicked, so only the
        /// newest scan, or the line it merges into, stays flagged.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void addItem(ScannedItem scannedItem){
            foreach (ScannedItem item in items)
            { 
                item.clicked = false; 
            }

            scannedItem.clicked = true;

            // A weighted item with a nonzero weight always gets its own line; any other item is
            // merged by barcode. Example: scanning barcode X with quantity 1 twice gives one line
            // of quantity 2, while weighted scans of 0.4 and 0.6 give two lines.
            if (!scannedItem.isWeightedItem || scannedItem.weight == 0)
            {
                if (alreadyExist(scannedItem.item.barcode)){
                    merge(scannedItem);
                } else {
                    items.Add(scannedItem);
                }
            }
            else
            {
                items.Add(scannedItem);
            }

            CloneHack();
            recalculateSelf();
        }

        /// <summary>
        /// Each item's samples is set to null on the original object before cloning, and items then
        /// becomes a new list of the clones in the same order.
        /// </summary>
        private void CloneHack() {
            List<ScannedItem> tempList = new List<ScannedItem>();
            foreach (ScannedItem product in items)
            {
                product.item.samples = null;
                ScannedItem clonedProduct = CloneUtils.Clone(product);
                tempList.Add(clonedProduct);
            }
            items = new List<ScannedItem>(tempList);
        }


        /// <summary>
        /// Reversing first makes the search hit the most recently added line with this barcode. The
        /// quantity is subtracted, and at zero or below the line is removed. The method returns
        /// right after that without advancing the foreach. CloneHack rebuilds the list in reversed
        /// order and the final Reverse restores the original order. Example: lines A(2), B(1), A(1)
        /// with deleteItem("A") remove the last A line.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool deleteItem(string barcode, int quantity = 1){
            items.Reverse();
            foreach (ScannedItem item in items){
                if(item.item.barcode.Equals(barcode)){
                    item.quantity = item.quantity - quantity;
                    if (item.quantity <= 0) {
                        items.Remove(item);
                    }
                    CloneHack();
                    recalculateSelf();
                    items.Reverse();
                    return true;
                }
            }
            items.Reverse();
            return false;
        }

        /// <summary>
        /// Only the first line with the barcode is updated: its quantity grows by the new scan's
        /// quantity and its scanTime takes the new scan's time.
        /// </summary>
        private void merge(ScannedItem item){
            foreach (ScannedItem existingItem in items){
                if (existingItem.item.barcode.Equals(item.item.barcode)){ 
                    int newQuantity = existingItem.quantity + item.quantity;
                    existingItem.quantity = newQuantity;
                    existingItem.scanTime = item.scanTime;
                    existingItem.clicked = true;
                    return;
                }
            }
        }

        private bool alreadyExist(string barcode){
            foreach (ScannedItem item in items){
                if (item.item.barcode.Equals(barcode)){
                    return true;
                }
            }
            return false;
        }

        private void recalculateSelf()
        {
            getTotalItems();
        }

        /// <summary>
        /// Sums quantity over all lines, so one line of quantity 3 counts as 3, and also stores the
        /// sum in totalItems.
        /// </summary>
        public int getTotalItems(){
            totalItems = 0;
            foreach (ScannedItem item in items)
            {
                totalItems += item.quantity;
            }
            return totalItems;
        }

        //maps every item of the order to the scan that is sent on checkout
        public List<LocalScan> prepareOrderToCheckOut()
        {
            List<LocalScan> result = new List<LocalScan>();
            foreach (ScannedItem item in items)
            {
                LocalScan checkedInItem = new LocalScan();
                checkedInItem.barcode = item.item.barcode;
                checkedInItem.quantity = item.quantity;
                checkedInItem.weight = item.weight;
                result.Add(checkedInItem);
            }
            return result;
        }
    }
}
