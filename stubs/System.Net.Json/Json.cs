// Stand-in for the System.Net.Json library: JsonTextParser turns JSON text into a tree of named
// JsonObjects; a collection's GetValue() is its List<JsonObject>, a value's GetValue() its string,
// number (double) or bool. The parsing is handed to System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace System.Net.Json
{
	public abstract class JsonObject
	{
		public string Name { get; set; }
		public abstract object GetValue();
		public override string ToString() { object v = GetValue(); return v == null ? "null" : v.ToString(); }
	}

	public abstract class JsonCollection : JsonObject, IEnumerable<JsonObject>
	{
		protected readonly List<JsonObject> mItems = new List<JsonObject>();
		public override object GetValue() { return mItems; }
		public int Count { get { return mItems.Count; } }
		public JsonObject this[int index] { get { return mItems[index]; } }
		public void Add(JsonObject item) { mItems.Add(item); }
		public IEnumerator<JsonObject> GetEnumerator() { return mItems.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return mItems.GetEnumerator(); }
	}

	public class JsonObjectCollection : JsonCollection
	{
		public JsonObject this[string name] { get { return mItems.Find(o => o.Name == name); } }
	}

	public class JsonArrayCollection : JsonCollection { }

	public class JsonStringValue : JsonObject
	{
		public string Value;
		public override object GetValue() { return Value; }
	}

	public class JsonNumericValue : JsonObject
	{
		public double Value;
		public override object GetValue() { return Value; }
		public override string ToString() { return Value.ToString(CultureInfo.InvariantCulture); }
	}

	public class JsonBooleanValue : JsonObject
	{
		public bool Value;
		public override object GetValue() { return Value; }
	}

	public class JsonNullValue : JsonObject
	{
		public override object GetValue() { return null; }
	}

	public class JsonTextParser
	{
		public JsonObject Parse(string text)
		{
			using (JsonDocument doc = JsonDocument.Parse(text))
				return Convert(doc.RootElement, "");
		}

		static JsonObject Convert(JsonElement e, string name)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					var o = new JsonObjectCollection { Name = name };
					foreach (JsonProperty p in e.EnumerateObject()) o.Add(Convert(p.Value, p.Name));
					return o;
				case JsonValueKind.Array:
					var a = new JsonArrayCollection { Name = name };
					foreach (JsonElement x in e.EnumerateArray()) a.Add(Convert(x, ""));
					return a;
				case JsonValueKind.String: return new JsonStringValue { Name = name, Value = e.GetString() };
				case JsonValueKind.Number: return new JsonNumericValue { Name = name, Value = e.GetDouble() };
				case JsonValueKind.True:
				case JsonValueKind.False: return new JsonBooleanValue { Name = name, Value = e.GetBoolean() };
				default: return new JsonNullValue { Name = name };
			}
		}
	}
}
