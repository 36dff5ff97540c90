using System.Collections.Generic;

namespace Hive.Json
{
	/// <summary>
	/// An ordered list of nodes. An element may be null, which is how a JSON null is read.
	/// </summary>
	public class JsonArray : JsonNode
	{
		private List<JsonNode> _items = new List<JsonNode>();

		public override JsonNodeType NodeType
		{
			get { return JsonNodeType.Array; }
		}

		public List<JsonNode> GetCollection()
		{
			return _items;
		}

		public override JsonArray ToArray()
		{
			return this;
		}

		public override JsonArray AsArray
		{
			get { return this; }
		}

		public override JsonNode this[int index]
		{
			get { return _items[index]; }
			set { _items[index] = value; }
		}

		public override int Count
		{
			get { return _items.Count; }
		}

		public override void Add(JsonNode node)
		{
			_items.Add(node);
		}

		public override JsonNode GetNode(int index)
		{
			return _items[index];
		}

		public override JsonNode OptNode(int index)
		{
			return index >= 0 && index < _items.Count ? _items[index] : null;
		}
	}
}
