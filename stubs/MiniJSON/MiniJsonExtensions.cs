// Stand-in for MiniJSON's hashtableFromJson, handing on to System.Text.Json:
// objects as Hashtable, arrays as ArrayList, strings as string, numbers as double.
using System.Collections;
using System.Text.Json;

/// <summary>
/// Converts a System.Text.Json tree recursively; malformed text throws, and a root that is not an
/// object gives null.
/// </summary>
public static class MiniJsonExtensions
{
    public static Hashtable hashtableFromJson(this string json)
    {
        using var doc = JsonDocument.Parse(json);
        return Convert(doc.RootElement) as Hashtable;
    }

    static object Convert(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                var table = new Hashtable();
                foreach (var p in e.EnumerateObject()) table[p.Name] = Convert(p.Value);
                return table;
            case JsonValueKind.Array:
                var list = new ArrayList();
                foreach (var item in e.EnumerateArray()) list.Add(Convert(item));
                return list;
            case JsonValueKind.String: return e.GetString();
            case JsonValueKind.Number: return e.GetDouble();
            case JsonValueKind.True: return true;
            case JsonValueKind.False: return false;
            default: return null;
        }
    }
}
