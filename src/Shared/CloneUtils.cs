/*
 * Deep-copies a value by writing it to JSON with Json.NET and reading it back as the same type;
 * PreserveReferencesHandling.Objects adds reference ids, so objects shared in the graph stay
 * shared in the copy.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;

namespace Shared
{
  public static class CloneUtils
    {
        public static T Clone<T>(T source)
        {
            // The type check runs before the null check, so even a null source of a
            // non-serializable type throws.
            if (!typeof(T).IsSerializable)
            {
                throw new ArgumentException("The type must be serializable.", "source");
            }

            // Don't serialize a null object, simply return the default for that object
            if (Object.ReferenceEquals(source, null))
            {
                return default(T);
            }
            var settings = new JsonSerializerSettings
            {
                ContractResolver = new DefaultContractResolver { IgnoreSerializableAttribute = false },
                PreserveReferencesHandling = PreserveReferencesHandling.Objects
            };
            var json = JsonConvert.SerializeObject(source, settings);
            return JsonConvert.DeserializeObject<T>(json, settings);
        }
    }
}
