// Stand-in for the MiniJSON helper the game's scripts call: JSON to and from Hashtable, handed on to
// System.Text.Json. Objects come back as Hashtable, arrays as ArrayList, numbers as double.
using System.Collections;
using System.IO;
using System.Text;
using System.Text.Json;

public static class MiniJsonExtensions
{
    public static string toJson(this Hashtable obj)
    {
        var stream = new MemoryStream();
        using (var writer = new Utf8JsonWriter(stream)) Write(writer, obj);
        return Encoding.UTF8.GetString(stream.ToArray());
    }

    public static Hashtable hashtableFromJson(this string json)
    {
        // Malformed JSON throws a JsonException here, while MiniJSON's parser returns null for it.
        using (JsonDocument doc = JsonDocument.Parse(json)) return Read(doc.RootElement) as Hashtable;
    }

    static void Write(Utf8JsonWriter w, object value)
    {
        if (value == null) w.WriteNullValue();
        else if (value is string) w.WriteStringValue((string)value);
        else if (value is bool) w.WriteBooleanValue((bool)value);
        else if (value is IDictionary)
        {
            w.WriteStartObject();
            foreach (DictionaryEntry e in (IDictionary)value) { w.WritePropertyName(e.Key.ToString()); Write(w, e.Value); }
            w.WriteEndObject();
        }
        else if (value is IEnumerable)
        {
            w.WriteStartArray();
            foreach (object item in (IEnumerable)value) Write(w, item);
            w.WriteEndArray();
        }
        else w.WriteNumberValue(System.Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture));
    }

    static object Read(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                var table = new Hashtable();
                foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = Read(p.Value);
                return table;
            case JsonValueKind.Array:
                var list = new ArrayList();
                foreach (JsonElement item in e.EnumerateArray()) list.Add(Read(item));
                return list;
            case JsonValueKind.String: return e.GetString();
            case JsonValueKind.Number: return e.GetDouble();
            case JsonValueKind.True: return true;
            case JsonValueKind.False: return false;
            default: return null;
        }
    }
}
