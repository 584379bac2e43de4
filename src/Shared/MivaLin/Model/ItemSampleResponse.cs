/*
 * Holds an item's id, barcode, description and its list of UnattachedSample entries, and builds
 * one from JSON text with Newtonsoft.Json through toObj.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Shared.MivaLin.Model
{
    public class ItemSampleResponse
    {
        public String itemId { get; set; }

        public String barcode { get; set; }

        public String description { get; set; }

        public List<UnattachedSample> samples { get; set; }

        public static ItemSampleResponse toObj(String json)
        {
            return JsonConvert.DeserializeObject<ItemSampleResponse>(json);
        }
    }
}
