/*
 * Holds one JSON scalar as a boxed object with a TypeCode tag recording the stored type. Parse
 * picks the narrowest type that fits text from the formatter, and the Set methods replace value
 * and tag together. Every typed read goes through GetValue. ToX() throws when the value cannot be
 * converted, while ToX(default) and the AsX getters return a default, and the AsX setters call
 * Set.
 */
using System;
using System.Globalization;

namespace Hive.Json
{
	public class JsonValue : JsonNode
	{
		/// <summary>
		/// Tries int first, then on overflow uint, long and ulong. For example "3000000000"
		/// overflows int and becomes UInt32. Non-integers, and integers beyond ulong, go to
		/// ParseFloat, which reads JSON's decimal point whatever the current culture.
		/// </summary>
		public static JsonValue Parse(string s)
		{
			// A null string gives an empty value tagged Empty.
			if (s == null)
				return new JsonValue();

			try
			{
				// Example: "1.5" fails Int32.Parse with FormatException and goes to ParseFloat.
				return new JsonValue(Int32.Parse(s));
			}
			catch (FormatException) { return ParseFloat(s); }
			catch (OverflowException)
			{ 
				uint u;
				if (UInt32.TryParse(s, out u))
					return new JsonValue(u);
				
				long l;
				if (Int64.TryParse(s, out l))
					return new JsonValue(l);
			
				ulong ul;
				if (UInt64.TryParse(s, out ul))
					return new JsonValue(ul);
			}

			// Reached when no integer type fits the text.
			return ParseFloat(s);
		}

		/// <summary>
		/// Text that is not a number falls back to a boolean and then to a string, so a bare word
		/// like abc becomes the string "abc" rather than throwing. When Single.Parse reports
		/// overflow the text is retried as a double, with thousands separators allowed, and
		/// FormatException is thrown only if that fails too.
		/// </summary>
		private static JsonValue ParseFloat(string s)
		{
			try
			{
				return new JsonValue(Single.Parse(s, CultureInfo.InvariantCulture));
			}
			catch (FormatException)
			{ 
				bool b;
				if (Boolean.TryParse(s, out b))
					return new JsonValue(b);

				return new JsonValue(s);
			}
			catch (OverflowException)
			{ 
				double d;
				if (Double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out d))
					return new JsonValue(d);
			}

			throw new FormatException();
		}
		
		/// <summary>
		/// Boxed stored value; null for an empty value and for a string set to null.
		/// </summary>
		private object _value;
		/// <summary>
		/// Tag that decides NodeType and the fast path in GetValue; Empty means there is no value.
		/// </summary>
		private TypeCode _typeCode;

		public JsonValue()
		{
			_value = null;
			_typeCode = TypeCode.Empty;
		}

		public JsonValue(bool value)
		{
			_value = value;
			_typeCode = TypeCode.Boolean;
		}

		public JsonValue(int value)
		{
			_value = value;
			_typeCode = TypeCode.Int32;
		}

		public JsonValue(uint value)
		{
			_value = value;
			_typeCode = TypeCode.UInt32;
		}

		public JsonValue(long value)
		{
			_value = value;
			_typeCode = TypeCode.Int64;
		}

		public JsonValue(ulong value)
		{
			_value = value;
			_typeCode = TypeCode.UInt64;
		}

		public JsonValue(float value)
		{
			_value = value;
			_typeCode = TypeCode.Single;
		}

		public JsonValue(double value)
		{
			_value = value;
			_typeCode = TypeCode.Double;
		}

		public JsonValue(string value)
		{
			_value = value;
			_typeCode = TypeCode.String;
		}

		public override JsonNodeType NodeType
		{
			get
			{
				// All six numeric tags report Numeric; Empty falls to the default and reports
				// String.
				switch (_typeCode)
				{
					case TypeCode.Boolean:
						return JsonNodeType.Boolean;
					case TypeCode.Int32:
					case TypeCode.UInt32:
					case TypeCode.Int64:
					case TypeCode.UInt64:
					case TypeCode.Single:
					case TypeCode.Double:
						return JsonNodeType.Numeric;
					default:
						return JsonNodeType.String;
				}
			}
		}

		public TypeCode ValueTypeCode
		{
			get { return _typeCode; }
		}

		/// <summary>
		/// An exact tag match returns the stored value directly. Otherwise it converts with
		/// Convert.ChangeType, in the invariant culture as JSON writes numbers. Failures, and the
		/// empty value, return the default only when returnDefault is set, and throw otherwise.
		/// </summary>
		private T GetValue<T>(TypeCode typeCode, T defaultValue, bool returnDefault)
		{
			// The exact-tag path unboxes without conversion, so a stored int read as Int32 never
			// throws.
			if (_typeCode == typeCode)
				return (T)_value;

			if (_typeCode == TypeCode.Empty)
			{
				if (returnDefault)
					return defaultValue;
				else
					throw new InvalidCastException();
			}

			object value = null;
			try
			{
				// Example: a stored int 3 read as Double converts to 3.0, while a string "abc"
				// read as Int32 fails and follows returnDefault.
				value = Convert.ChangeType(_value, typeCode, CultureInfo.InvariantCulture);
			}
			catch (Exception e)
			{
				if (returnDefault)
					return defaultValue;
				else
					throw e;
			}
			return (T)value;
		}

		/// <summary>
		/// Throws when the value cannot become a bool, for example an empty value; ToBoolean(bool)
		/// returns the given default instead.
		/// </summary>
		public override bool ToBoolean()
		{
			return GetValue(TypeCode.Boolean, false, false);
		}

		public override bool ToBoolean(bool defaultValue)
		{
			return GetValue(TypeCode.Boolean, defaultValue, true);
		}

		/// <summary>
		/// Set and SetBoolean do the same thing, and like every setter they retag the value, so a
		/// node can change type.
		/// </summary>
		public override void Set(bool value)
		{
			_value = value;
			_typeCode = TypeCode.Boolean;
		}

		public override void SetBoolean(bool value)
		{
			_value = value;
			_typeCode = TypeCode.Boolean;
		}

		/// <summary>
		/// Reading returns false on failure instead of throwing.
		/// </summary>
		public override bool AsBoolean
		{
			get { return GetValue(TypeCode.Boolean, false, true); }
			set { this.Set(value); }
		}

		public override int ToInt32()
		{
			return GetValue(TypeCode.Int32, 0, false);
		}

		public override int ToInt32(int defaultValue)
		{
			return GetValue(TypeCode.Int32, defaultValue, true);
		}

		public override void Set(int value)
		{
			_value = value;
			_typeCode = TypeCode.Int32;
		}

		public override void SetInt32(int value)
		{
			_value = value;
			_typeCode = TypeCode.Int32;
		}

		public override int AsInt32
		{
			get { return GetValue(TypeCode.Int32, 0, true); }
			set { this.Set(value); }
		}

		public override long ToInt64()
		{
			return GetValue(TypeCode.Int64, 0L, false);
		}

		public override long ToInt64(long defaultValue)
		{
			return GetValue(TypeCode.Int64, defaultValue, true);
		}

		public override void Set(long value)
		{
			_value = value;
			_typeCode = TypeCode.Int64;
		}

		public override void SetInt64(long value)
		{
			_value = value;
			_typeCode = TypeCode.Int64;
		}

		public override long AsInt64
		{
			get { return GetValue(TypeCode.Int64, 0L, true); }
			set { this.Set(value); }
		}

		public override uint ToUInt32()
		{
			return GetValue(TypeCode.UInt32, 0U, false);
		}

		public override uint ToUInt32(uint defaultValue)
		{
			return GetValue(TypeCode.UInt32, defaultValue, true);
		}

		public override void Set(uint value)
		{
			_value = value;
			_typeCode = TypeCode.UInt32;
		}

		public override void SetUInt32(uint value)
		{
			_value = value;
			_typeCode = TypeCode.UInt32;
		}

		public override uint AsUInt32
		{
			get { return GetValue(TypeCode.UInt32, 0U, true); }
			set { this.Set(value); }
		}

		public override ulong ToUInt64()
		{
			return GetValue(TypeCode.UInt64, 0UL, false);
		}

		public override ulong ToUInt64(ulong defaultValue)
		{
			return GetValue(TypeCode.UInt64, defaultValue, true);
		}

		public override void Set(ulong value)
		{
			_value = value;
			_typeCode = TypeCode.UInt64;
		}

		public override void SetUInt64(ulong value)
		{
			_value = value;
			_typeCode = TypeCode.UInt64;
		}

		public override ulong AsUInt64
		{
			get { return GetValue(TypeCode.UInt64, 0UL, true); }
			set { this.Set(value); }
		}

		public override float ToSingle()
		{
			return GetValue(TypeCode.Single, 0.0f, false);
		}

		public override float ToSingle(float defaultValue)
		{
			return GetValue(TypeCode.Single, defaultValue, true);
		}

		public override void Set(float value)
		{
			_value = value;
			_typeCode = TypeCode.Single;
		}

		public override void SetSingle(float value)
		{
			_value = value;
			_typeCode = TypeCode.Single;
		}

		public override float AsSingle
		{
			get { return GetValue(TypeCode.Single, 0.0f, true); }
			set { this.Set(value); }
		}

		public override double ToDouble()
		{
			return GetValue(TypeCode.Double, 0.0, false);
		}

		public override double ToDouble(double defaultValue)
		{
			return GetValue(TypeCode.Double, defaultValue, true);
		}

		public override void Set(double value)
		{
			_value = value;
			_typeCode = TypeCode.Double;
		}

		public override void SetDouble(double value)
		{
			_value = value;
			_typeCode = TypeCode.Double;
		}

		public override double AsDouble
		{
			get { return GetValue(TypeCode.Double, 0.0, true); }
			set { this.Set(value); }
		}

		/// <summary>
		/// Returns the stored string, or the value converted to invariant text, such as 1.5f as
		/// 1.5. An empty value throws InvalidCastException, since returnDefault is false.
		/// </summary>
		public override string ToString()
		{
			return GetValue<string>(TypeCode.String, null, false);
		}

		public override string ToString(string defaultValue)
		{
			return GetValue(TypeCode.String, defaultValue, true);
		}

		public override void Set(string value)
		{
			_value = value;
			_typeCode = TypeCode.String;
		}

		public override void SetString(string value)
		{
			_value = value;
			_typeCode = TypeCode.String;
		}

		/// <summary>
		/// Reading returns null for an empty or unconvertible value.
		/// </summary>
		public override string AsString
		{
			get { return GetValue(TypeCode.String, (string)null, true); }
			set { this.Set(value); }
		}
	}
}
