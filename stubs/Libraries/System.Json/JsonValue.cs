// Stands in for System.Json (Xamarin's class library): JsonValue.Parse, handing the parsing to System.Text.Json.
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace System.Json
{
	public class JsonValue
	{
		static readonly JsonSerializerOptions writeOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		readonly JsonNode node;

		JsonValue(JsonNode node) { this.node = node; }

		public static JsonValue Parse(string jsonString) => new JsonValue(JsonNode.Parse(jsonString));

		public override string ToString() => node == null ? "null" : node.ToJsonString(writeOptions);
	}
}
