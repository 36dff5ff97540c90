/*
 * Holds a JSON object as nodes in an OrderedDictionary and reads them by key in the same Get, Opt
 * and Try forms as JsonArray. Get forms go through GetNode and the dictionary's indexer. Opt forms
 * go through OptNode, which uses TryGetValue and gives null for a missing key. Scalar Try forms
 * hand the Get form to TryRead, and each converted read passes the node through OrEmpty first.
 */
using System.Collections.Generic;

namespace Hive.Json
{
	/// <summary>
	/// Named nodes, kept in the order they were added. Add refuses a key that is already there; Set
	/// replaces it in place.
	/// </summary>
	public class JsonObject : JsonNode
	{
		/// <summary>
		/// Values are node references shared with whoever else holds them, not copies.
		/// </summary>
		private OrderedDictionary<string, JsonNode> _entries = new OrderedDictionary<string, JsonNode>();

		public override JsonNodeType NodeType
		{
			get { return JsonNodeType.Object; }
		}

		/// <summary>
		/// The live dictionary, not a copy; changes made through it show in this object.
		/// </summary>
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
			// The indexer setter, Set and SetNode all write through this same dictionary indexer.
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
			// If a key holds a null node, this returns null for it just as for a missing key; only
			// TryGetNode tells the two apart.
			return _entries.TryGetValue(key, out node) ? node : null;
		}

		public override bool TryGetNode(string key, out JsonNode value)
		{
			// Unlike JsonArray.TryGetNode, the result comes straight from TryGetValue: true when
			// the key is present, whatever node it holds.
			return _entries.TryGetValue(key, out value);
		}

		/// <summary>
		/// Both aliases call the virtual Add and Set, so a subclass that overrides those methods
		/// changes AddNode and SetNode too.
		/// </summary>
		public override void AddNode(string key, JsonNode node)
		{
			Add(key, node);
		}

		public override void SetNode(string key, JsonNode node)
		{
			Set(key, node);
		}

		public override JsonArray GetArray(string key)
		{
			return OrEmpty(GetNode(key)).ToArray();
		}

		public override JsonArray OptArray(string key)
		{
			return OrEmpty(OptNode(key)).AsArray;
		}

		/// <summary>
		/// The array and object Try forms build on the Opt form, not on TryRead, so their result is
		/// only whether OptArray or OptObject returned non-null.
		/// </summary>
		public override bool TryGetArray(string key, out JsonArray value)
		{
			value = OptArray(key);
			return value != null;
		}

		public override JsonObject GetObject(string key)
		{
			return OrEmpty(GetNode(key)).ToObject();
		}

		public override JsonObject OptObject(string key)
		{
			return OrEmpty(OptNode(key)).AsObject;
		}

		public override bool TryGetObject(string key, out JsonObject value)
		{
			value = OptObject(key);
			return value != null;
		}

		public override bool GetBoolean(string key)
		{
			return OrEmpty(GetNode(key)).ToBoolean();
		}

		/// <summary>
		/// Without a default the read goes through the As property, and with one through To with
		/// that default. Both start from OptNode, so a missing key never reaches the dictionary
		/// indexer.
		/// </summary>
		public override bool OptBoolean(string key)
		{
			return OrEmpty(OptNode(key)).AsBoolean;
		}

		public override bool OptBoolean(string key, bool defaultValue)
		{
			return OrEmpty(OptNode(key)).ToBoolean(defaultValue);
		}

		/// <summary>
		/// The scalar Try forms read through GetBoolean and its siblings, so a missing key goes
		/// through GetNode and the dictionary indexer, and TryRead decides the result.
		/// </summary>
		public override bool TryGetBoolean(string key, out bool value)
		{
			return TryRead(() => GetBoolean(key), out value);
		}

		public override int GetInt32(string key)
		{
			return OrEmpty(GetNode(key)).ToInt32();
		}

		public override int OptInt32(string key)
		{
			return OrEmpty(OptNode(key)).AsInt32;
		}

		public override int OptInt32(string key, int defaultValue)
		{
			return OrEmpty(OptNode(key)).ToInt32(defaultValue);
		}

		public override bool TryGetInt32(string key, out int value)
		{
			return TryRead(() => GetInt32(key), out value);
		}

		public override long GetInt64(string key)
		{
			return OrEmpty(GetNode(key)).ToInt64();
		}

		public override long OptInt64(string key)
		{
			return OrEmpty(OptNode(key)).AsInt64;
		}

		public override long OptInt64(string key, long defaultValue)
		{
			return OrEmpty(OptNode(key)).ToInt64(defaultValue);
		}

		public override bool TryGetInt64(string key, out long value)
		{
			return TryRead(() => GetInt64(key), out value);
		}

		public override uint GetUInt32(string key)
		{
			return OrEmpty(GetNode(key)).ToUInt32();
		}

		public override uint OptUInt32(string key)
		{
			return OrEmpty(OptNode(key)).AsUInt32;
		}

		public override uint OptUInt32(string key, uint defaultValue)
		{
			return OrEmpty(OptNode(key)).ToUInt32(defaultValue);
		}

		public override bool TryGetUInt32(string key, out uint value)
		{
			return TryRead(() => GetUInt32(key), out value);
		}

		public override ulong GetUInt64(string key)
		{
			return OrEmpty(GetNode(key)).ToUInt64();
		}

		public override ulong OptUInt64(string key)
		{
			return OrEmpty(OptNode(key)).AsUInt64;
		}

		public override ulong OptUInt64(string key, ulong defaultValue)
		{
			return OrEmpty(OptNode(key)).ToUInt64(defaultValue);
		}

		public override bool TryGetUInt64(string key, out ulong value)
		{
			return TryRead(() => GetUInt64(key), out value);
		}

		public override float GetSingle(string key)
		{
			return OrEmpty(GetNode(key)).ToSingle();
		}

		public override float OptSingle(string key)
		{
			return OrEmpty(OptNode(key)).AsSingle;
		}

		public override float OptSingle(string key, float defaultValue)
		{
			return OrEmpty(OptNode(key)).ToSingle(defaultValue);
		}

		public override bool TryGetSingle(string key, out float value)
		{
			return TryRead(() => GetSingle(key), out value);
		}

		public override double GetDouble(string key)
		{
			return OrEmpty(GetNode(key)).ToDouble();
		}

		public override double OptDouble(string key)
		{
			return OrEmpty(OptNode(key)).AsDouble;
		}

		public override double OptDouble(string key, double defaultValue)
		{
			return OrEmpty(OptNode(key)).ToDouble(defaultValue);
		}

		public override bool TryGetDouble(string key, out double value)
		{
			return TryRead(() => GetDouble(key), out value);
		}

		/// <summary>
		/// Converts through the node's parameterless ToString, while OptString with a default calls
		/// ToString(defaultValue).
		/// </summary>
		public override string GetString(string key)
		{
			return OrEmpty(GetNode(key)).ToString();
		}

		public override string OptString(string key)
		{
			return OrEmpty(OptNode(key)).AsString;
		}

		public override string OptString(string key, string defaultValue)
		{
			return OrEmpty(OptNode(key)).ToString(defaultValue);
		}

		public override bool TryGetString(string key, out string value)
		{
			return TryRead(() => GetString(key), out value);
		}
	}
}
