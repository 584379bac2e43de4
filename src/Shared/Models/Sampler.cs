/*
 * Sampler record with its store and sample count; toObj builds one from JSON using Json.NET's
 * default settings.
 */
using Newtonsoft.Json;
using System;

namespace Shared
{
    public class Sampler
    {
        public long id { get; set; }
        public string name { get; set; }
        public long samplesCount { get; set; }
        public string uuid { get; set; }
        public Store store { get; set; }

        public static Sampler toObj(String json)
        {
            return JsonConvert.DeserializeObject<Sampler>(json);
        }
    }
}
