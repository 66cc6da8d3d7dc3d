// Stand-in for SimpleJSON, the small JSON reader plug-in; the parsing is handed on to System.Text.Json.
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string text) { return new JSONNode(JsonDocument.Parse(text).RootElement); }
	}

	// A missing key or index gives a node that holds nothing (and a JSON null holds null): both compare equal to null.
	public class JSONNode
	{
		readonly JsonElement element;

		internal JSONNode(JsonElement element) { this.element = element; }

		bool IsNull { get { return element.ValueKind == JsonValueKind.Undefined || element.ValueKind == JsonValueKind.Null; } }

		public JSONNode this[string key]
		{
			get
			{
				JsonElement child;
				return new JSONNode(element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out child) ? child : default(JsonElement));
			}
		}

		public JSONNode this[int index]
		{
			get
			{
				if (index < 0 || index >= Count) return new JSONNode(default(JsonElement));
				return new JSONNode(element.ValueKind == JsonValueKind.Array ? element[index] : element.EnumerateObject().ElementAt(index).Value);
			}
		}

		public int Count
		{
			get
			{
				if (element.ValueKind == JsonValueKind.Array) return element.GetArrayLength();
				if (element.ValueKind == JsonValueKind.Object) return element.EnumerateObject().Count();
				return 0;
			}
		}

		public static bool operator ==(JSONNode a, object b)
		{
			bool aNull = (object)a == null || a.IsNull;
			JSONNode other = b as JSONNode;
			if (b == null || (object)other != null && other.IsNull) return aNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(JSONNode a, object b) { return !(a == b); }

		public static implicit operator string(JSONNode node)
		{
			if (node == null) return null;
			return node.element.ValueKind == JsonValueKind.String ? node.element.GetString() : node.element.GetRawText();
		}

		public override string ToString() { return (string)this; }
	}
}
