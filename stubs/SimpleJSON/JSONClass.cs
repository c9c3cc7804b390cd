// stand-in for the SimpleJSON library (written for this project on top of System.Text.Json): JSONClass
using System.Collections.Generic;

namespace SimpleJSON
{
    /// <summary>a json object, its members in file order</summary>
    public class JSONClass : JSONNode
    {
        internal List<KeyValuePair<string, JSONNode>> members = new List<KeyValuePair<string, JSONNode>>();

        // the last one wins when a name repeats
        public override JSONNode this[string aKey] => members.FindLast(m => m.Key == aKey).Value;

        /// <summary>member by position in the file, null when out of range</summary>
        public JSONNode this[int aIndex] => aIndex >= 0 && aIndex < members.Count ? members[aIndex].Value : null;

        /// <summary>number of members</summary>
        public int Count => members.Count;
    }
}
