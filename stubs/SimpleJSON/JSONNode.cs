// stand-in for the SimpleJSON library (written for this project on top of System.Text.Json): JSONNode
namespace SimpleJSON
{
    /// <summary>a json value; a plain value has no members</summary>
    public class JSONNode
    {
        /// <summary>the text of a plain value ("" for an object)</summary>
        public string Value { get; internal set; } = "";

        /// <summary>member by name, null when missing</summary>
        public virtual JSONNode this[string aKey] => null;

        /// <summary>this as an object, or null</summary>
        public JSONClass AsObject => this as JSONClass;

        public static implicit operator string(JSONNode d) => d == null ? null : d.Value;
    }
}
