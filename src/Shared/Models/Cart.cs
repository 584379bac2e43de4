/*
 * Cart record read from JSON by toObj, with a number derived from its barcode and kept out of
 * serialized output.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace Shared
{
    public class Cart
    {
        public long id { get; set; }
        public String barcode { get; set; }
        public double weight { get; set; }
        public Store store { get; set; }


        /// <summary>
        /// A 16-character barcode that begins and ends with 743 yields the five characters from
        /// index 8, e.g. 7430000012345743 gives 12345; any other barcode is parsed whole, falling
        /// back to id when parsing fails, and a null barcode throws at StartsWith.
        /// </summary>
        public long number {
            get
            {
                if (barcode.StartsWith("743") && barcode.Length == 16 && barcode.EndsWith("743"))
                {
                    var barcodeNumber = barcode.Substring(8, 5);
                    return long.Parse(barcodeNumber);
                } else
                {
                    long parsedBarcode = 0;
                    try
                    {
                        parsedBarcode = long.Parse(barcode);
                    }
                    catch
                    {
                        parsedBarcode = id;
                    }
                    return parsedBarcode;
                }
            }
        }

        /// <summary>
        /// Json.NET calls ShouldSerialize plus the property name, so returning false leaves number
        /// out of serialized JSON.
        /// </summary>
        public bool ShouldSerializenumber()
        {
            return false;
        }

        public static Cart toObj(String json)
        {
            return JsonConvert.DeserializeObject<Cart>(json);
        }
    }
}
