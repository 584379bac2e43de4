using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Shared{
	// Sent to the server by name ("action":"ADD_CART").
	[JsonConverter(typeof(StringEnumConverter))]
	public enum ScanCartAction
	{
		ADD_CART,
		REPLACE_CART,
		/// <summary>
		/// Serialized by its exact name, so this one goes out as "Remove".
		/// </summary>
		Remove
	}
}
