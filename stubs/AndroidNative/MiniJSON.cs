// Stand-in for ANMiniJSON (Android Native's MiniJSON): Json.Serialize/Deserialize handed on to System.Text.Json, keeping key order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace ANMiniJSON {
	public static class Json {
		/// <summary>JSON text to Dictionary&lt;string, object&gt; (document order), List&lt;object&gt;, string, long, double, bool or null; null when the text is not JSON.</summary>
		public static object Deserialize(string json) {
			if (json == null) return null;
			try {
				using (JsonDocument doc = JsonDocument.Parse(json)) return Read(doc.RootElement);
			} catch (JsonException) {
				return null;
			}
		}

		static object Read(JsonElement e) {
			switch (e.ValueKind) {
				case JsonValueKind.Object:
					Dictionary<string, object> d = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject()) d[p.Name] = Read(p.Value);
					return d;
				case JsonValueKind.Array:
					List<object> l = new List<object>();
					foreach (JsonElement x in e.EnumerateArray()) l.Add(Read(x));
					return l;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number:
					long n;
					if (e.TryGetInt64(out n)) return n;
					return e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}

		/// <summary>Dictionaries, lists, strings, numbers (ints plain, floats with '.'), bools and null to JSON text.</summary>
		public static string Serialize(object obj) {
			using (MemoryStream ms = new MemoryStream()) {
				using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
					Write(w, obj);
				return Encoding.UTF8.GetString(ms.ToArray());
			}
		}

		static void Write(Utf8JsonWriter w, object v) {
			if (v == null) { w.WriteNullValue(); return; }
			switch (v) {
				case string s: w.WriteStringValue(s); return;
				case char c: w.WriteStringValue(c.ToString()); return;
				case bool b: w.WriteBooleanValue(b); return;
				case float f: WriteReal(w, f, f.ToString("R", CultureInfo.InvariantCulture)); return;
				case double d: WriteReal(w, d, d.ToString("R", CultureInfo.InvariantCulture)); return;
				// Written exactly here; MiniJSON converts a decimal to double first.
				case decimal m: w.WriteNumberValue(m); return;
				case sbyte _: case byte _: case short _: case ushort _: case int _: case uint _: case long _:
					w.WriteNumberValue(Convert.ToInt64(v)); return;
				case ulong u: w.WriteNumberValue(u); return;
				case IDictionary dict:
					w.WriteStartObject();
					foreach (DictionaryEntry en in dict) { w.WritePropertyName(en.Key.ToString()); Write(w, en.Value); }
					w.WriteEndObject();
					return;
				case IEnumerable list:
					w.WriteStartArray();
					foreach (object x in list) Write(w, x);
					w.WriteEndArray();
					return;
				default: w.WriteStringValue(v.ToString()); return;
			}
		}

		static void WriteReal(Utf8JsonWriter w, double value, string text) {
			// NaN and infinities are written as null here; MiniJSON writes their "R" text as it
			// stands.
			if (double.IsNaN(value) || double.IsInfinity(value)) w.WriteNullValue();
			else w.WriteRawValue(text);
		}
	}
}
