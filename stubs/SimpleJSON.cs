// Stand-in for SimpleJSON: JSON.Parse and JSONNode over System.Text.Json.Nodes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public static class JSON
    {
        /// <summary>Parses the text; throws on invalid or empty text.</summary>
        public static JSONNode Parse(string aJSON)
        {
            return JSONNode.Wrap(JsonNode.Parse(aJSON), false);
        }
    }

    /// <summary>
    /// A node of a parsed document. A missing key (or a key on a non-object) gives a "missing" node;
    /// JSON null and missing nodes compare equal to null.
    /// </summary>
    public class JSONNode
    {
        private readonly JsonNode node;
        private readonly bool missing;

        internal JSONNode(JsonNode node, bool missing)
        {
            this.node = node;
            this.missing = missing;
        }

        internal static JSONNode Wrap(JsonNode node, bool missing)
        {
            return node is JsonArray array ? new JSONArray(array) : new JSONNode(node, missing);
        }

        private bool IsNull { get { return missing || node == null; } }

        public JSONNode this[string aKey]
        {
            get
            {
                if (node is JsonObject obj && obj.TryGetPropertyValue(aKey, out JsonNode value))
                    return Wrap(value, false);
                return new JSONNode(null, true);
            }
        }

        /// <summary>The array, or null when this node is not an array.</summary>
        public JSONArray AsArray { get { return this as JSONArray; } }

        public int AsInt { get { return (int)AsDouble; } }

        public float AsFloat { get { return (float)AsDouble; } }

        private double AsDouble
        {
            get
            {
                double d;
                if (node is JsonValue && double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                    return d;
                return 0;
            }
        }

        /// <summary>A string's text, a number's or bool's invariant text; "" otherwise.</summary>
        public string Value
        {
            get
            {
                if (!(node is JsonValue value))
                    return "";
                switch (value.GetValueKind())
                {
                    case JsonValueKind.String: return value.GetValue<string>();
                    case JsonValueKind.Number: return value.ToJsonString();
                    case JsonValueKind.True: return "true";
                    case JsonValueKind.False: return "false";
                    default: return "";
                }
            }
        }

        public static implicit operator string(JSONNode d)
        {
            // For a missing key or a JSON null this gives an empty string, because "is null"
            // checks only the reference. SimpleJSON's cast gives null in those cases through its
            // overloaded ==.
            return d is null ? null : d.Value;
        }

        public static bool operator ==(JSONNode a, object b)
        {
            bool aNull = a is null || a.IsNull;
            if (b is null)
                return aNull;
            if (b is JSONNode other)
                return ReferenceEquals(a, other) || (aNull && other.IsNull);
            if (b is string s)
                return !(a is null) && a.Value == s;
            return false;
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }
    }

    public class JSONArray : JSONNode, IEnumerable<JSONNode>
    {
        private readonly JsonArray array;

        internal JSONArray(JsonArray array) : base(array, false)
        {
            this.array = array;
        }

        public int Count { get { return array.Count; } }

        public IEnumerator<JSONNode> GetEnumerator()
        {
            foreach (JsonNode item in array)
                yield return Wrap(item, false);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
