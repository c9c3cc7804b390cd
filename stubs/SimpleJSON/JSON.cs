// stand-in for the SimpleJSON library (written for this project on top of System.Text.Json): JSON
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJSON
{
    /// <summary>reads json text</summary>
    public static class JSON
    {
        /// <summary>parses the text; numbers and strings both read as their text</summary>
        public static JSONNode Parse(string aJSON)
        {
            using (var document = JsonDocument.Parse(aJSON))
            {
                return Read(document.RootElement);
            }
        }

        static JSONNode Read(JsonElement element)
        {
            if (element.ValueKind != JsonValueKind.Object)
            {
                return new JSONNode { Value = element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText() };
            }
            var node = new JSONClass();
            foreach (var member in element.EnumerateObject())
            {
                node.members.Add(new KeyValuePair<string, JSONNode>(member.Name, Read(member.Value)));
            }
            return node;
        }
    }
}
