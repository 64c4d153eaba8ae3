// Stand-in for XUPorter's MiniJSON (XUPorterJSON.MiniJSON): decodes JSON text to Hashtable, ArrayList,
// double, string, bool and null, parsed by System.Text.Json.
using System.Collections;
using System.Text.Json;

namespace XUPorterJSON
{
    public class MiniJSON
    {
        /// <summary>The decoded value, or null when the text is not JSON.</summary>
        public static object jsonDecode(string json)
        {
            if (json == null)
                return null;
            try
            {
                // Default JsonDocument options stop at 64 levels of nesting, so deeper text
                // decodes to null here. MiniJSON's own recursive parser has no such limit.
                using (JsonDocument document = JsonDocument.Parse(json))
                    return ToValue(document.RootElement);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        static object ToValue(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    Hashtable table = new Hashtable();
                    foreach (JsonProperty property in element.EnumerateObject())
                        table[property.Name] = ToValue(property.Value);
                    return table;
                case JsonValueKind.Array:
                    ArrayList list = new ArrayList();
                    foreach (JsonElement item in element.EnumerateArray())
                        list.Add(ToValue(item));
                    return list;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    return element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }
    }
}
