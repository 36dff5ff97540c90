/*
 * Holds a JSON array as a list of nodes and reads it by index in three forms for each value kind.
 * Get forms index the list through GetNode, so a bad index throws ArgumentOutOfRangeException. Opt
 * forms go through OptNode, which turns a bad index into null. Scalar Try forms hand the Get form
 * to TryRead. Each converted read passes the node through OrEmpty before converting it. The
 * writers wrap each value in a new JsonValue and end in Add or Set, which change the list
 * directly.
 */
using System.Collections.Generic;

namespace Hive.Json
{
	/// <summary>
	/// An ordered list of nodes. An element may be null, which is how a JSON null is read.
	/// </summary>
	public class JsonArray : JsonNode
	{
		/// <summary>
		/// Elements are node references, not copies, so a node that is also held elsewhere and
		/// changed later changes here too.
		/// </summary>
		private List<JsonNode> _items = new List<JsonNode>();

		public override JsonNodeType NodeType
		{
			get { return JsonNodeType.Array; }
		}

		/// <summary>
		/// Returns the backing list itself, not a copy: edits made through it show in this array,
		/// and AddRange uses it to read another array's elements.
		/// </summary>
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
			// Only replaces an element, so the index must be below Count: on an array of 3, index
			// 3 throws, and appending takes Add.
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
			// Any index out of range, negative included, gives null, the same result as a stored
			// JSON null; TryGetNode tells the two apart.
			return index >= 0 && index < _items.Count ? _items[index] : null;
		}

		public override void AddNode(JsonNode node)
		{
			Add(node);
		}

		public override void AddRange(JsonNode node)
		{
			// Appends the other array's elements in their order, sharing the same node objects. A
			// null node throws NullReferenceException on the ToArray call.
			_items.AddRange(node.ToArray().GetCollection());
		}

		public override void Set(int index, JsonNode node)
		{
			_items[index] = node;
		}

		public override void SetNode(int index, JsonNode node)
		{
			Set(index, node);
		}

		/// <summary>
		/// Later elements move down one place: removing index 0 from [a, b, c] leaves b at 0 and c
		/// at 1.
		/// </summary>
		public override void Remove(int index)
		{
			_items.RemoveAt(index);
		}

		/// <summary>
		/// Removes the first element that List.Remove finds equal to node and returns false when
		/// there is none; passing null removes the first JSON null.
		/// </summary>
		public override bool Remove(JsonNode node)
		{
			return _items.Remove(node);
		}

		public override void Clear()
		{
			_items.Clear();
		}

		public override bool TryGetNode(int index, out JsonNode value)
		{
			value = OptNode(index);
			// The result is the range check alone, so a JSON null inside the range gives true with
			// value null. On a 2-element array, index 2 or -1 gives false with null.
			return index >= 0 && index < _items.Count;
		}

		public override JsonArray GetArray(int index)
		{
			return OrEmpty(GetNode(index)).ToArray();
		}

		public override JsonArray OptArray(int index)
		{
			return OrEmpty(OptNode(index)).AsArray;
		}

		public override bool TryGetArray(int index, out JsonArray value)
		{
			value = OptArray(index);
			return value != null;
		}

		public override JsonObject GetObject(int index)
		{
			return OrEmpty(GetNode(index)).ToObject();
		}

		public override JsonObject OptObject(int index)
		{
			return OrEmpty(OptNode(index)).AsObject;
		}

		public override bool TryGetObject(int index, out JsonObject value)
		{
			value = OptObject(index);
			return value != null;
		}

		public override bool GetBoolean(int index)
		{
			return OrEmpty(GetNode(index)).ToBoolean();
		}

		/// <summary>
		/// The one-argument Opt forms read through the As properties, and the forms with a default
		/// read through To with that default. Both start from OptNode, so a bad index reaches
		/// OrEmpty as null instead of failing in the list.
		/// </summary>
		public override bool OptBoolean(int index)
		{
			return OrEmpty(OptNode(index)).AsBoolean;
		}

		public override bool OptBoolean(int index, bool defaultValue)
		{
			return OrEmpty(OptNode(index)).ToBoolean(defaultValue);
		}

		/// <summary>
		/// Each scalar Try form hands its Get form to TryRead as a lambda, so the index is read
		/// through GetNode and the list's own range check.
		/// </summary>
		public override bool TryGetBoolean(int index, out bool value)
		{
			return TryRead(() => GetBoolean(index), out value);
		}

		public override int GetInt32(int index)
		{
			return OrEmpty(GetNode(index)).ToInt32();
		}

		public override int OptInt32(int index)
		{
			return OrEmpty(OptNode(index)).AsInt32;
		}

		public override int OptInt32(int index, int defaultValue)
		{
			return OrEmpty(OptNode(index)).ToInt32(defaultValue);
		}

		public override bool TryGetInt32(int index, out int value)
		{
			return TryRead(() => GetInt32(index), out value);
		}

		public override long GetInt64(int index)
		{
			return OrEmpty(GetNode(index)).ToInt64();
		}

		public override long OptInt64(int index)
		{
			return OrEmpty(OptNode(index)).AsInt64;
		}

		public override long OptInt64(int index, long defaultValue)
		{
			return OrEmpty(OptNode(index)).ToInt64(defaultValue);
		}

		public override bool TryGetInt64(int index, out long value)
		{
			return TryRead(() => GetInt64(index), out value);
		}

		public override uint GetUInt32(int index)
		{
			return OrEmpty(GetNode(index)).ToUInt32();
		}

		public override uint OptUInt32(int index)
		{
			return OrEmpty(OptNode(index)).AsUInt32;
		}

		public override uint OptUInt32(int index, uint defaultValue)
		{
			return OrEmpty(OptNode(index)).ToUInt32(defaultValue);
		}

		public override bool TryGetUInt32(int index, out uint value)
		{
			return TryRead(() => GetUInt32(index), out value);
		}

		public override ulong GetUInt64(int index)
		{
			return OrEmpty(GetNode(index)).ToUInt64();
		}

		public override ulong OptUInt64(int index)
		{
			return OrEmpty(OptNode(index)).AsUInt64;
		}

		public override ulong OptUInt64(int index, ulong defaultValue)
		{
			return OrEmpty(OptNode(index)).ToUInt64(defaultValue);
		}

		public override bool TryGetUInt64(int index, out ulong value)
		{
			return TryRead(() => GetUInt64(index), out value);
		}

		public override float GetSingle(int index)
		{
			return OrEmpty(GetNode(index)).ToSingle();
		}

		public override float OptSingle(int index)
		{
			return OrEmpty(OptNode(index)).AsSingle;
		}

		public override float OptSingle(int index, float defaultValue)
		{
			return OrEmpty(OptNode(index)).ToSingle(defaultValue);
		}

		public override bool TryGetSingle(int index, out float value)
		{
			return TryRead(() => GetSingle(index), out value);
		}

		public override double GetDouble(int index)
		{
			return OrEmpty(GetNode(index)).ToDouble();
		}

		public override double OptDouble(int index)
		{
			return OrEmpty(OptNode(index)).AsDouble;
		}

		public override double OptDouble(int index, double defaultValue)
		{
			return OrEmpty(OptNode(index)).ToDouble(defaultValue);
		}

		public override bool TryGetDouble(int index, out double value)
		{
			return TryRead(() => GetDouble(index), out value);
		}

		public override string GetString(int index)
		{
			return OrEmpty(GetNode(index)).ToString();
		}

		public override string OptString(int index)
		{
			return OrEmpty(OptNode(index)).AsString;
		}

		public override string OptString(int index, string defaultValue)
		{
			return OrEmpty(OptNode(index)).ToString(defaultValue);
		}

		public override bool TryGetString(int index, out string value)
		{
			return TryRead(() => GetString(index), out value);
		}

		/// <summary>
		/// Set and SetBoolean, like each named and unnamed pair below, do the same thing: they wrap
		/// the value in a new JsonValue and replace the element, so the index must already exist.
		/// </summary>
		public override void Set(int index, bool value)
		{
			Set(index, new JsonValue(value));
		}

		public override void SetBoolean(int index, bool value)
		{
			Set(index, new JsonValue(value));
		}

		public override void Add(bool value)
		{
			Add(new JsonValue(value));
		}

		public override void AddBoolean(bool value)
		{
			Add(new JsonValue(value));
		}

		public override void Set(int index, int value)
		{
			Set(index, new JsonValue(value));
		}

		public override void SetInt32(int index, int value)
		{
			Set(index, new JsonValue(value));
		}

		/// <summary>
		/// The overload is chosen by the argument's static type: Add(5) takes this int form,
		/// Add(5L) the long one and Add(5u) the uint one. Add(1.5) goes to double, not float,
		/// unless it is written 1.5f.
		/// </summary>
		public override void Add(int value)
		{
			Add(new JsonValue(value));
		}

		public override void AddInt32(int value)
		{
			Add(new JsonValue(value));
		}

		public override void Set(int index, long value)
		{
			Set(index, new JsonValue(value));
		}

		public override void SetInt64(int index, long value)
		{
			Set(index, new JsonValue(value));
		}

		public override void Add(long value)
		{
			Add(new JsonValue(value));
		}

		public override void AddInt64(long value)
		{
			Add(new JsonValue(value));
		}

		public override void Set(int index, uint value)
		{
			Set(index, new JsonValue(value));
		}

		public override void SetUInt32(int index, uint value)
		{
			Set(index, new JsonValue(value));
		}

		public override void Add(uint value)
		{
			Add(new JsonValue(value));
		}

		public override void AddUInt32(uint value)
		{
			Add(new JsonValue(value));
		}

		public override void Set(int index, ulong value)
		{
			Set(index, new JsonValue(value));
		}

		public override void SetUInt64(int index, ulong value)
		{
			Set(index, new JsonValue(value));
		}

		public override void Add(ulong value)
		{
			Add(new JsonValue(value));
		}

		public override void AddUInt64(ulong value)
		{
			Add(new JsonValue(value));
		}

		public override void Set(int index, float value)
		{
			Set(index, new JsonValue(value));
		}

		public override void SetSingle(int index, float value)
		{
			Set(index, new JsonValue(value));
		}

		public override void Add(float value)
		{
			Add(new JsonValue(value));
		}

		public override void AddSingle(float value)
		{
			Add(new JsonValue(value));
		}

		public override void Set(int index, double value)
		{
			Set(index, new JsonValue(value));
		}

		public override void SetDouble(int index, double value)
		{
			Set(index, new JsonValue(value));
		}

		public override void Add(double value)
		{
			Add(new JsonValue(value));
		}

		public override void AddDouble(double value)
		{
			Add(new JsonValue(value));
		}

		public override void Set(int index, string value)
		{
			Set(index, new JsonValue(value));
		}

		public override void SetString(int index, string value)
		{
			Set(index, new JsonValue(value));
		}

		/// <summary>
		/// A bare null literal fits both this overload and Add(JsonNode) and will not compile; cast
		/// it to choose one.
		/// </summary>
		public override void Add(string value)
		{
			Add(new JsonValue(value));
		}

		public override void AddString(string value)
		{
			Add(new JsonValue(value));
		}
	}
}
