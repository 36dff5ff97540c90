using System.Collections.Generic;

namespace Hive.Json
{
	/// <summary>
	/// Named nodes, kept in the order they were added. Add refuses a key that is already there; Set
	/// replaces it in place.
	/// </summary>
	public class JsonObject : JsonNode
	{
		private OrderedDictionary<string, JsonNode> _entries = new OrderedDictionary<string, JsonNode>();

		public override JsonNodeType NodeType
		{
			get { return JsonNodeType.Object; }
		}

		public OrderedDictionary<string, JsonNode> GetCollection()
		{
			return _entries;
		}

		public override JsonObject ToObject()
		{
			return this;
		}

		public override JsonObject AsObject
		{
			get { return this; }
		}

		public override JsonNode this[string key]
		{
			get { return _entries[key]; }
			set { _entries[key] = value; }
		}

		public override int Count
		{
			get { return _entries.Count; }
		}

		public override void Add(string key, JsonNode node)
		{
			_entries.Add(key, node);
		}

		public override void Set(string key, JsonNode node)
		{
			_entries[key] = node;
		}

		public override bool Remove(string key)
		{
			return _entries.Remove(key);
		}

		public override JsonNode GetNode(string key)
		{
			return _entries[key];
		}

		public override JsonNode OptNode(string key)
		{
			JsonNode node;
			return _entries.TryGetValue(key, out node) ? node : null;
		}

		public override bool TryGetNode(string key, out JsonNode value)
		{
			return _entries.TryGetValue(key, out value);
		}
	}
}
