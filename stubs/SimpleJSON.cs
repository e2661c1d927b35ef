// Small working replacement for the SimpleJSON library, written from the plug-in's calls: objects,
// arrays and values that are read and built through indexers; parsing is handed to System.Text.Json.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
    /// <summary>
    /// A missing key or index reads as a node that equals null and has Count 0; assigning through it
    /// creates the objects and arrays on the way.
    /// </summary>
    public class JSONNode
    {
        public virtual JSONNode this[string key]
        {
            get { return new JSONLazyCreator(this, key, 0); }
            set { }
        }

        public virtual JSONNode this[int index]
        {
            get { return new JSONLazyCreator(this, null, index); }
            set { }
        }

        public virtual int Count
        {
            get { return 0; }
        }

        public virtual string Value
        {
            get { return string.Empty; }
        }

        public int AsInt
        {
            get
            {
                int result;
                int.TryParse(Value, out result);
                return result;
            }
            // Numbers set here print without quotes; the older SimpleJSON, which has JSONClass,
            // prints every JSONData, numbers and booleans too, as a quoted string.
            set { Assign(new JSONData(value.ToString(), false)); }
        }

        public bool AsBool
        {
            get
            {
                bool result;
                bool.TryParse(Value, out result);
                return result;
            }
            set { Assign(new JSONData(value ? "true" : "false", false)); }
        }

        /// <summary>
        /// Replaces this value in place; only values and missing nodes can be replaced.
        /// </summary>
        protected virtual void Assign(JSONData value)
        {
        }

        /// <summary>
        /// Empty text gives null.
        /// </summary>
        public static JSONNode Parse(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            using (JsonDocument document = JsonDocument.Parse(text))
            {
                return FromElement(document.RootElement);
            }
        }

        static JSONNode FromElement(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    JSONClass node = new JSONClass();
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        node.Add(property.Name, FromElement(property.Value));
                    }
                    return node;
                case JsonValueKind.Array:
                    JSONArray array = new JSONArray();
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        array[array.Count] = FromElement(item);
                    }
                    return array;
                case JsonValueKind.String:
                    return element.GetString();
                default:
                    return new JSONData(element.GetRawText(), false);
            }
        }

        public static implicit operator JSONNode(string value)
        {
            return new JSONData(value, true);
        }

        public static implicit operator string(JSONNode node)
        {
            return node == null ? null : node.Value;
        }

        public static bool operator ==(JSONNode node, object other)
        {
            if (ReferenceEquals(other, null))
            {
                return ReferenceEquals(node, null) || node is JSONLazyCreator;
            }
            return ReferenceEquals(node, other);
        }

        public static bool operator !=(JSONNode node, object other)
        {
            return !(node == other);
        }

        public override bool Equals(object other)
        {
            return this == other;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class JSONClass : JSONNode
    {
        readonly Dictionary<string, JSONNode> items = new Dictionary<string, JSONNode>();

        public override JSONNode this[string key]
        {
            get { return items.ContainsKey(key) ? items[key] : base[key]; }
            set { items[key] = value; }
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public void Add(string key, JSONNode item)
        {
            items[key] = item;
        }

        public override string ToString()
        {
            return "{" + string.Join(",", items.Select(item => JsonSerializer.Serialize(item.Key) + ":" + item.Value.ToString())) + "}";
        }
    }

    public class JSONArray : JSONNode
    {
        readonly List<JSONNode> items = new List<JSONNode>();

        /// <summary>
        /// Setting an index at or past the end appends.
        /// </summary>
        public override JSONNode this[int index]
        {
            get { return index >= 0 && index < items.Count ? items[index] : base[index]; }
            set
            {
                if (index >= 0 && index < items.Count)
                {
                    items[index] = value;
                }
                else
                {
                    items.Add(value);
                }
            }
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public override string ToString()
        {
            return "[" + string.Join(",", items) + "]";
        }
    }

    /// <summary>
    /// A string, or a number or boolean written without quotes.
    /// </summary>
    public class JSONData : JSONNode
    {
        string value;
        bool quoted;

        public JSONData(string value, bool quoted)
        {
            this.value = value;
            this.quoted = quoted;
        }

        public override string Value
        {
            get { return value; }
        }

        protected override void Assign(JSONData other)
        {
            value = other.value;
            quoted = other.quoted;
        }

        public override string ToString()
        {
            return quoted ? JsonSerializer.Serialize(value) : value;
        }
    }

    /// <summary>
    /// Stands for a missing key or index until something is assigned through it.
    /// </summary>
    class JSONLazyCreator : JSONNode
    {
        readonly JSONNode parent;
        readonly string key;
        readonly int index;

        public JSONLazyCreator(JSONNode parent, string key, int index)
        {
            this.parent = parent;
            this.key = key;
            this.index = index;
        }

        public override JSONNode this[string key]
        {
            set
            {
                JSONClass node = new JSONClass();
                node[key] = value;
                Set(node);
            }
        }

        public override JSONNode this[int index]
        {
            set
            {
                JSONArray node = new JSONArray();
                node[index] = value;
                Set(node);
            }
        }

        protected override void Assign(JSONData value)
        {
            Set(value);
        }

        void Set(JSONNode value)
        {
            if (key != null)
            {
                parent[key] = value;
            }
            else
            {
                parent[index] = value;
            }
        }
    }
}
