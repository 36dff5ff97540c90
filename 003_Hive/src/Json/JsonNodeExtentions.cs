/*
 * Gives the abstract node base a fallback for every array, object and typed-value operation, so
 * any accessor can be called on any node and each subclass overrides only what its kind supports.
 * The fallbacks follow fixed patterns. Get, To, Remove, Clear, Count and the indexers throw
 * InvalidCastException. Opt and the As getters return the type's zero, null or the caller's
 * default. TryGet returns false with that zero. The keyed typed Set and Add wrap the value in a
 * new JsonValue and forward to the keyed JsonNode overloads, while the index-based and node-level
 * typed setters throw directly.
 */
using DateTimeNative = System.DateTime;

namespace Hive.Json
{
    partial class JsonNode
    {
        /// <summary>
        /// Throws on the base, so merging elements only works on a node type that overrides it.
        /// </summary>
        public virtual void AddRange( JsonNode node )
        {
            throw new System.InvalidCastException();
        }
        /// <summary>
        /// ToArray and AsArray are the failing and checking forms of one cast: ToArray throws on
        /// the base, while AsArray returns null, so a caller can test for null instead of catching.
        /// </summary>
        public virtual JsonArray ToArray()
        {
            throw new System.InvalidCastException();
        }
        public virtual JsonArray AsArray
        {
            get { return null; }
        }
        /// <summary>
        /// Both accessors throw, unlike OptNode(int), which returns null; an indexed read on a
        /// non-array fails rather than giving null.
        /// </summary>
        public virtual JsonNode this[ int index ]
        {
            get { throw new System.InvalidCastException(); }
            set { throw new System.InvalidCastException(); }
        }
        /// <summary>
        /// Add and AddNode are separate virtuals, and neither calls the other, so a subclass must
        /// override both for both names to work.
        /// </summary>
        public virtual void Add( JsonNode node )
        {
            throw new System.InvalidCastException();
        }
        public virtual void AddNode( JsonNode node )
        {
            throw new System.InvalidCastException();
        }
        /// <summary>
        /// Set and SetNode by index, like the Add pair, are independent virtuals that each throw on
        /// the base.
        /// </summary>
        public virtual void Set( int index, JsonNode node )
        {
            throw new System.InvalidCastException();
        }
        public virtual void SetNode( int index, JsonNode node )
        {
            throw new System.InvalidCastException();
        }
        /// <summary>
        /// The index form returns nothing, while Remove(JsonNode) reports through its bool whether
        /// a node was removed; both throw on the base.
        /// </summary>
        public virtual void Remove( int index )
        {
            throw new System.InvalidCastException();
        }
        public virtual bool Remove( JsonNode node )
        {
            throw new System.InvalidCastException();
        }
        public virtual void Clear()
        {
            throw new System.InvalidCastException();
        }
        /// <summary>
        /// On the base, Count throws instead of giving 0, so a length check on a scalar fails
        /// rather than reading it as empty.
        /// </summary>
        public virtual int Count{
            get{ throw new System.InvalidCastException(); }
        }
        /// <summary>
        /// First of the Get/Opt/TryGet triples used for every type below. Get throws, Opt returns
        /// the type's zero (here null), and TryGet sets the out value to that zero and returns
        /// false. For example, TryGetNode(0, out n) on a scalar gives false and n == null without
        /// throwing.
        /// </summary>
        public virtual JsonNode GetNode( int index )
        {
            throw new System.InvalidCastException();
        }
        public virtual JsonNode OptNode( int index )
        {
            return null;
        }
        public virtual bool TryGetNode( int index, out JsonNode value )
        {
            value = null;
            return false;
        }
        /// <summary>
        /// Element reads typed as array or object follow the same triple, so OptArray(i) on a
        /// non-array is null, not an exception.
        /// </summary>
        public virtual JsonArray GetArray( int index )
        {
            throw new System.InvalidCastException();
        }
        public virtual JsonArray OptArray( int index )
        {
            return null;
        }
        public virtual bool TryGetArray( int index, out JsonArray value )
        {
            value = null;
            return false;
        }
        public virtual JsonObject GetObject( int index )
        {
            throw new System.InvalidCastException();
        }
        public virtual JsonObject OptObject( int index )
        {
            return null;
        }
        public virtual bool TryGetObject( int index, out JsonObject value )
        {
            value = null;
            return false;
        }

        /// <summary>
        /// The object counterpart of ToArray/AsArray: ToObject throws on the base, AsObject returns
        /// null.
        /// </summary>
        public virtual JsonObject ToObject()
        {
            throw new System.InvalidCastException();
        }
        public virtual JsonObject AsObject
        {
            get { return null; }
        }
        /// <summary>
        /// The keyed indexer throws for both read and write on the base; OptNode(string) is the
        /// keyed read that returns null instead.
        /// </summary>
        public virtual JsonNode this[ string key ]
        {
            get { throw new System.InvalidCastException(); }
            set { throw new System.InvalidCastException(); }
        }
        /// <summary>
        /// The keyed typed Add overloads below build a JsonValue and call this method, so
        /// overriding it here is enough for Add(key, bool), Add(key, int) and the others to work.
        /// </summary>
        public virtual void Add( string key, JsonNode node )
        {
            throw new System.InvalidCastException();
        }
        public virtual void AddNode( string key, JsonNode node )
        {
            throw new System.InvalidCastException();
        }
        /// <summary>
        /// Target of the keyed typed Set overloads below; on the base it throws, so those overloads
        /// throw InvalidCastException too.
        /// </summary>
        public virtual void Set( string key, JsonNode node )
        {
            throw new System.InvalidCastException();
        }
        /// <summary>
        /// SetNode(string, JsonNode) is not reached by any typed setter here; only Set(string,
        /// JsonNode) is.
        /// </summary>
        public virtual void SetNode( string key, JsonNode node )
        {
            throw new System.InvalidCastException();
        }
        /// <summary>
        /// Unlike Remove(int), the keyed removal returns a bool, but on the base it throws before
        /// any result.
        /// </summary>
        public virtual bool Remove( string key )
        {
            throw new System.InvalidCastException();
        }
        public virtual JsonNode GetNode( string key )
        {
            throw new System.InvalidCastException();
        }
        public virtual JsonNode OptNode( string key )
        {
            return null;
        }
        public virtual bool TryGetNode( string key, out JsonNode value )
        {
            value = null;
            return false;
        }
        public virtual JsonArray GetArray( string key )
        {
            throw new System.InvalidCastException();
        }
        public virtual JsonArray OptArray( string key )
        {
            return null;
        }
        public virtual bool TryGetArray( string key, out JsonArray value )
        {
            value = null;
            return false;
        }
        public virtual JsonObject GetObject( string key )
        {
            throw new System.InvalidCastException();
        }
        public virtual JsonObject OptObject( string key )
        {
            return null;
        }
        public virtual bool TryGetObject( string key, out JsonObject value )
        {
            value = null;
            return false;
        }
        /// <summary>
        /// The parameterless To form throws on the base, while the overload taking a default
        /// returns that default, so ToBoolean(true) on a non-boolean node gives true.
        /// </summary>
        public virtual bool ToBoolean()
        {
            throw new System.InvalidCastException();
        }
        public virtual bool ToBoolean( bool defaultValue )
        {
            return defaultValue;
        }
        /// <summary>
        /// Setting a value on the node itself throws on the base, as does SetBoolean; only value
        /// nodes that override these can change in place.
        /// </summary>
        public virtual void Set( bool value )
        {
            throw new System.InvalidCastException();
        }
        public virtual void SetBoolean( bool value )
        {
            throw new System.InvalidCastException();
        }
        /// <summary>
        /// The getter gives false and the setter throws, so AsBoolean can be read on any node but
        /// written only on a type that overrides it.
        /// </summary>
        public virtual bool AsBoolean
        {
            get { return false; }
            set { throw new System.InvalidCastException(); }
        }
        /// <summary>
        /// Index-based boolean reads follow the Get/Opt/TryGet pattern; OptBoolean(i) gives false
        /// and OptBoolean(i, d) gives d.
        /// </summary>
        public virtual bool GetBoolean( int index )
        {
            throw new System.InvalidCastException();
        }
        public virtual bool OptBoolean( int index )
        {
            return false;
        }
        public virtual bool OptBoolean( int index, bool defaultValue )
        {
            return defaultValue;
        }
        /// <summary>
        /// The index-based and plain boolean setters and adders throw directly instead of wrapping
        /// the value and forwarding, so each needs its own override.
        /// </summary>
        public virtual void Set( int index, bool value )
        {
            throw new System.InvalidCastException();
        }
        public virtual void SetBoolean( int index, bool value )
        {
            throw new System.InvalidCastException();
        }
        public virtual void Add( bool value )
        {
            throw new System.InvalidCastException();
        }
        public virtual void AddBoolean( bool value )
        {
            throw new System.InvalidCastException();
        }
        public virtual bool TryGetBoolean( int index, out bool value )
        {
            value = false;
            return false;
        }
        /// <summary>
        /// Keyed boolean reads mirror the index-based ones: GetBoolean throws, OptBoolean gives
        /// false or the default, TryGetBoolean gives false.
        /// </summary>
        public virtual bool GetBoolean( string key )
        {
            throw new System.InvalidCastException();
        }
        public virtual bool OptBoolean( string key )
        {
            return false;
        }
        public virtual bool OptBoolean( string key, bool defaultValue )
        {
            return defaultValue;
        }
        /// <summary>
        /// Wraps the bool in a new JsonValue and forwards to Set(string, JsonNode), so the result
        /// depends on that overload: on the base it throws InvalidCastException.
        /// </summary>
        public virtual void Set( string key, bool value )
        {
            Set( key, new JsonValue( value ) );
        }
        public virtual void SetBoolean( string key, bool value )
        {
            Set( key, new JsonValue( value ) );
        }
        /// <summary>
        /// Like the keyed Set, wraps the bool in a new JsonValue and forwards to Add(string,
        /// JsonNode); AddBoolean below does the same.
        /// </summary>
        public virtual void Add( string key, bool value )
        {
            Add( key, new JsonValue( value ) );
        }
        public virtual void AddBoolean( string key, bool value )
        {
            Add( key, new JsonValue( value ) );
        }
        public virtual bool TryGetBoolean( string key, out bool value )
        {
            value = false;
            return false;
        }

        /// <summary>
        /// The Int32 block repeats the boolean pattern: To throws or returns the given default, As
        /// reads 0 and throws on write, Opt gives 0 or the default, TryGet gives false and 0.
        /// </summary>
        public virtual int ToInt32()
        {
            throw new System.InvalidCastException();
        }
        public virtual int ToInt32( int defaultValue )
        {
            return defaultValue;
        }
        public virtual void Set( int value )
        {
            throw new System.InvalidCastException();
        }
        public virtual void SetInt32( int value )
        {
            throw new System.InvalidCastException();
        }
        public virtual int AsInt32
        {
            get { return 0; }
            set { throw new System.InvalidCastException(); }
        }
        public virtual int GetInt32( int index )
        {
            throw new System.InvalidCastException();
        }
        public virtual int OptInt32( int index )
        {
            return 0;
        }
        public virtual int OptInt32( int index, int defaultValue )
        {
            return defaultValue;
        }
        /// <summary>
        /// The literal's type picks the overload: Set(1, 2) binds here to Set(int index, int
        /// value), while Set(1, 2L) binds to the Int64 form; both throw on the base.
        /// </summary>
        public virtual void Set( int index, int value )
        {
            throw new System.InvalidCastException();
        }
        public virtual void SetInt32( int index, int value )
        {
            throw new System.InvalidCastException();
        }
        public virtual void Add( int value )
        {
            throw new System.InvalidCastException();
        }
        public virtual void AddInt32( int value )
        {
            throw new System.InvalidCastException();
        }
        public virtual bool TryGetInt32( int index, out int value )
        {
            value = 0;
            return false;
        }
        public virtual int GetInt32( string key )
        {
            throw new System.InvalidCastException();
        }
        public virtual int OptInt32( string key )
        {
            return 0;
        }
        public virtual int OptInt32( string key, int defaultValue )
        {
            return defaultValue;
        }
        /// <summary>
        /// A literal key with an int value, as in Set("n", 1), binds here; Set("n", 1L) goes to the
        /// Int64 overload and Set("n", 1.0) to the Double one, each building its own JsonValue.
        /// </summary>
        public virtual void Set( string key, int value )
        {
            Set( key, new JsonValue( value ) );
        }
        public virtual void SetInt32( string key, int value )
        {
            Set( key, new JsonValue( value ) );
        }
        public virtual void Add( string key, int value )
        {
            Add( key, new JsonValue( value ) );
        }
        public virtual void AddInt32( string key, int value )
        {
            Add( key, new JsonValue( value ) );
        }
        public virtual bool TryGetInt32( string key, out int value )
        {
            value = 0;
            return false;
        }

        /// <summary>
        /// The Int64 block follows the same pattern as Int32, with 0L as the zero for As, Opt and
        /// TryGet.
        /// </summary>
        public virtual long ToInt64()
        {
            throw new System.InvalidCastException();
        }
        public virtual long ToInt64( long defaultValue )
        {
            return defaultValue;
        }
        public virtual void Set( long value )
        {
            throw new System.InvalidCastException();
        }
        public virtual void SetInt64( long value )
        {
            throw new System.InvalidCastException();
        }
        public virtual long AsInt64
        {
            get { return 0L; }
            set { throw new System.InvalidCastException(); }
        }
        public virtual long GetInt64( int index )
        {
            throw new System.InvalidCastException();
        }
        public virtual long OptInt64( int index )
        {
            return 0L;
        }
        public virtual long OptInt64( int index, long defaultValue )
        {
            return defaultValue;
        }
        public virtual void Set( int index, long value )
        {
            throw new System.InvalidCastException();
        }
        public virtual void SetInt64( int index, long value )
        {
            throw new System.InvalidCastException();
        }
        public virtual void Add( long value )
        {
            throw new System.InvalidCastException();
        }
        public virtual void AddInt64( long value )
        {
            throw new System.InvalidCastException();
        }
        public virtual bool TryGetInt64( int index, out long value )
        {
            value = 0L;
            return false;
        }
        public virtual long GetInt64( string key )
        {
            throw new System.InvalidCastException();
        }
        public virtual long OptInt64( string key )
        {
            return 0L;
        }
        public virtual long OptInt64( string key, long defaultValue )
        {
            return defaultValue;
        }
        /// <summary>
        /// Wraps the long in a new JsonValue and forwards to Set(string, JsonNode); SetInt64 below
        /// does the same.
        /// </summary>
        public virtual void Set( string key, long value )
        {
            Set( key, new JsonValue( value ) );
        }
        public virtual void SetInt64( string key, long value )
        {
            Set( key, new JsonValue( value ) );
        }
        public virtual void Add( string key, long value )
        {
            Add( key, new JsonValue( value ) );
        }
        public virtual void AddInt64( string key, long value )
        {
            Add( key, new JsonValue( value ) );
        }
        public virtual bool TryGetInt64( string key, out long value )
        {
            value = 0L;
            return false;
        }

        /// <summary>
        /// The UInt32 block follows the same pattern, with 0U as the zero; a uint argument or a
        /// literal with a U suffix binds to these overloads.
        /// </summary>
        public virtual uint ToUInt32()
        {
            throw new System.InvalidCastException();
        }
        public virtual uint ToUInt32( uint defaultValue )
        {
            return defaultValue;
        }
        public virtual void Set( uint value )
        {
            throw new System.InvalidCastException();
        }
        public virtual void SetUInt32( uint value )
        {
            throw new System.InvalidCastException();
        }
        public virtual uint AsUInt32
        {
            get { return 0U; }
            set { throw new System.InvalidCastException(); }
        }
        public virtual uint GetUInt32( int index )
        {
            throw new System.InvalidCastException();
        }
        public virtual uint OptUInt32( int index )
        {
            return 0U;
        }
        public virtual uint OptUInt32( int index, uint defaultValue )
        {
            return defaultValue;
        }
        public virtual void Set( int index, uint value )
        {
            throw new System.InvalidCastException();
        }
        public virtual void SetUInt32( int index, uint value )
        {
            throw new System.InvalidCastException();
        }
        public virtual void Add( uint value )
        {
            throw new System.InvalidCastException();
        }
        public virtual void AddUInt32( uint value )
        {
            throw new System.InvalidCastException();
        }
        public virtual bool TryGetUInt32( int index, out uint value )
        {
            value = 0U;
            return false;
        }
        public virtual uint GetUInt32( string key )
        {
            throw new System.InvalidCastException();
        }
        public virtual uint OptUInt32( string key )
        {
            return 0U;
        }
        public virtual uint OptUInt32( string key, uint defaultValue )
        {
            return defaultValue;
        }
        /// <summary>
        /// Wraps the uint in a new JsonValue and forwards to the keyed node overload, as the other
        /// keyed typed setters do.
        /// </summary>
        public virtual void Set( string key, uint value )
        {
            Set( key, new JsonValue( value ) );
        }
        public virtual void SetUInt32( string key, uint value )
        {
            Set( key, new JsonValue( value ) );
        }
        public virtual void Add( string key, uint value )
        {
            Add( key, new JsonValue( value ) );
        }
        public virtual void AddUInt32( string key, uint value )
        {
            Add( key, new JsonValue( value ) );
        }
        public virtual bool TryGetUInt32( string key, out uint value )
        {
            value = 0U;
            return false;
        }

        /// <summary>
        /// The UInt64 block follows the same pattern, with 0UL as the zero; a literal with a UL
        /// suffix binds here.
        /// </summary>
        public virtual ulong ToUInt64()
        {
            throw new System.InvalidCastException();
        }
        public virtual ulong ToUInt64( ulong defaultValue )
        {
            return defaultValue;
        }
        public virtual void Set( ulong value )
        {
            throw new System.InvalidCastException();
        }
        public virtual void SetUInt64( ulong value )
        {
            throw new System.InvalidCastException();
        }
        public virtual ulong AsUInt64
        {
            get { return 0UL; }
            set { throw new System.InvalidCastException(); }
        }
        public virtual ulong GetUInt64( int index )
        {
            throw new System.InvalidCastException();
        }
        public virtual ulong OptUInt64( int index )
        {
            return 0UL;
        }
        public virtual ulong OptUInt64( int index, ulong defaultValue )
        {
            return defaultValue;
        }
        public virtual void Set( int index, ulong value )
        {
            throw new System.InvalidCastException();
        }
        public virtual void SetUInt64( int index, ulong value )
        {
            throw new System.InvalidCastException();
        }
        public virtual void Add( ulong value )
        {
            throw new System.InvalidCastException();
        }
        public virtual void AddUInt64( ulong value )
        {
            throw new System.InvalidCastException();
        }
        public virtual bool TryGetUInt64( int index, out ulong value )
        {
            value = 0UL;
            return false;
        }
        public virtual ulong GetUInt64( string key )
        {
            throw new System.InvalidCastException();
        }
        public virtual ulong OptUInt64( string key )
        {
            return 0UL;
        }
        public virtual ulong OptUInt64( string key, ulong defaultValue )
        {
            return defaultValue;
        }
        /// <summary>
        /// Keyed ulong Set and Add wrap the value in a new JsonValue and forward to the keyed
        /// JsonNode overloads.
        /// </summary>
        public virtual void Set( string key, ulong value )
        {
            Set( key, new JsonValue( value ) );
        }
        public virtual void SetUInt64( string key, ulong value )
        {
            Set( key, new JsonValue( value ) );
        }
        public virtual void Add( string key, ulong value )
        {
            Add( key, new JsonValue( value ) );
        }
        public virtual void AddUInt64( string key, ulong value )
        {
            Add( key, new JsonValue( value ) );
        }
        public virtual bool TryGetUInt64( string key, out ulong value )
        {
            value = 0UL;
            return false;
        }

        /// <summary>
        /// The Single block follows the same pattern, with 0.0f as the zero; only a float argument
        /// or an f-suffixed literal binds here, since a plain 1.0 is a double.
        /// </summary>
        public virtual float ToSingle()
        {
            throw new System.InvalidCastException();
        }
        public virtual float ToSingle( float defaultValue )
        {
            return defaultValue;
        }
        public virtual void Set( float value )
        {
            throw new System.InvalidCastException();
        }
        public virtual void SetSingle( float value )
        {
            throw new System.InvalidCastException();
        }
        public virtual float AsSingle
        {
            get { return 0.0f; }
            set { throw new System.InvalidCastException(); }
        }
        public virtual float GetSingle( int index )
        {
            throw new System.InvalidCastException();
        }
        public virtual float OptSingle( int index )
        {
            return 0.0f;
        }
        public virtual float OptSingle( int index, float defaultValue )
        {
            return defaultValue;
        }
        public virtual void Set( int index, float value )
        {
            throw new System.InvalidCastException();
        }
        public virtual void SetSingle( int index, float value )
        {
            throw new System.InvalidCastException();
        }
        public virtual void Add( float value )
        {
            throw new System.InvalidCastException();
        }
        public virtual void AddSingle( float value )
        {
            throw new System.InvalidCastException();
        }
        public virtual bool TryGetSingle( int index, out float value )
        {
            value = 0.0f;
            return false;
        }
        public virtual float GetSingle( string key )
        {
            throw new System.InvalidCastException();
        }
        public virtual float OptSingle( string key )
        {
            return 0.0f;
        }
        public virtual float OptSingle( string key, float defaultValue )
        {
            return defaultValue;
        }
        /// <summary>
        /// Wraps the float in a new JsonValue and forwards to Set(string, JsonNode).
        /// </summary>
        public virtual void Set( string key, float value )
        {
            Set( key, new JsonValue( value ) );
        }
        public virtual void SetSingle( string key, float value )
        {
            Set( key, new JsonValue( value ) );
        }
        public virtual void Add( string key, float value )
        {
            Add( key, new JsonValue( value ) );
        }
        public virtual void AddSingle( string key, float value )
        {
            Add( key, new JsonValue( value ) );
        }
        public virtual bool TryGetSingle( string key, out float value )
        {
            value = 0.0f;
            return false;
        }

        /// <summary>
        /// The Double block follows the same pattern, with 0.0 as the zero; unsuffixed decimal
        /// literals such as 2.5 bind to these overloads.
        /// </summary>
        public virtual double ToDouble()
        {
            throw new System.InvalidCastException();
        }
        public virtual double ToDouble( double defaultValue )
        {
            return defaultValue;
        }
        public virtual void Set( double value )
        {
            throw new System.InvalidCastException();
        }
        public virtual void SetDouble( double value )
        {
            throw new System.InvalidCastException();
        }
        public virtual double AsDouble
        {
            get { return 0.0; }
            set { throw new System.InvalidCastException(); }
        }
        public virtual double GetDouble( int index )
        {
            throw new System.InvalidCastException();
        }
        public virtual double OptDouble( int index )
        {
            return 0.0;
        }
        public virtual double OptDouble( int index, double defaultValue )
        {
            return defaultValue;
        }
        public virtual void Set( int index, double value )
        {
            throw new System.InvalidCastException();
        }
        public virtual void SetDouble( int index, double value )
        {
            throw new System.InvalidCastException();
        }
        public virtual void Add( double value )
        {
            throw new System.InvalidCastException();
        }
        public virtual void AddDouble( double value )
        {
            throw new System.InvalidCastException();
        }
        public virtual bool TryGetDouble( int index, out double value )
        {
            value = 0.0;
            return false;
        }
        public virtual double GetDouble( string key )
        {
            throw new System.InvalidCastException();
        }
        public virtual double OptDouble( string key )
        {
            return 0.0;
        }
        public virtual double OptDouble( string key, double defaultValue )
        {
            return defaultValue;
        }
        /// <summary>
        /// Wraps the double in a new JsonValue and forwards to Set(string, JsonNode); SetDouble,
        /// Add and AddDouble below do the same.
        /// </summary>
        public virtual void Set( string key, double value )
        {
            Set( key, new JsonValue( value ) );
        }
        public virtual void SetDouble( string key, double value )
        {
            Set( key, new JsonValue( value ) );
        }
        public virtual void Add( string key, double value )
        {
            Add( key, new JsonValue( value ) );
        }
        public virtual void AddDouble( string key, double value )
        {
            Add( key, new JsonValue( value ) );
        }
        public virtual bool TryGetDouble( string key, out double value )
        {
            value = 0.0;
            return false;
        }



        /// <summary>
        /// Overrides object.ToString to throw on the base, so a node type without its own override
        /// throws wherever it is turned to text, including string concatenation and interpolation,
        /// which call ToString.
        /// </summary>
        public override string ToString()
        {
            throw new System.InvalidCastException();
        }
        /// <summary>
        /// The default-taking overload does not throw: on the base it returns defaultValue, which
        /// may be null.
        /// </summary>
        public virtual string ToString( string defaultValue )
        {
            return defaultValue;
        }
        /// <summary>
        /// Set(string) is the only single-argument Set taking a reference type here, so Set(null)
        /// binds to it; on the base it throws.
        /// </summary>
        public virtual void Set( string value )
        {
            throw new System.InvalidCastException();
        }
        public virtual void SetString( string value )
        {
            throw new System.InvalidCastException();
        }

        /// <summary>
        /// The getter gives null, not an empty string, so callers must handle null; the setter
        /// throws on the base.
        /// </summary>
        public virtual string AsString
        {
            get { return null; }
            set { throw new System.InvalidCastException(); }
        }
        public virtual string GetString( int index )
        {
            throw new System.InvalidCastException();
        }
        /// <summary>
        /// OptString without a default gives null; the two-argument form returns whatever default
        /// is passed.
        /// </summary>
        public virtual string OptString( int index )
        {
            return null;
        }
        public virtual string OptString( int index, string defaultValue )
        {
            return defaultValue;
        }
        public virtual void Set( int index, string value )
        {
            throw new System.InvalidCastException();
        }
        public virtual void SetString( int index, string value )
        {
            throw new System.InvalidCastException();
        }
        /// <summary>
        /// A bare null argument matches both Add(string) and Add(JsonNode) with no better
        /// conversion between them, so Add(null) does not compile without a cast.
        /// </summary>
        public virtual void Add( string value )
        {
            throw new System.InvalidCastException();
        }
        public virtual void AddString( string value )
        {
            throw new System.InvalidCastException();
        }
        public virtual bool TryGetString( int index, out string value )
        {
            value = null;
            return false;
        }
        /// <summary>
        /// Keyed string reads follow the triple: GetString throws, OptString gives null or the
        /// default, TryGetString gives false with null.
        /// </summary>
        public virtual string GetString( string key )
        {
            throw new System.InvalidCastException();
        }
        public virtual string OptString( string key )
        {
            return null;
        }
        public virtual string OptString( string key, string defaultValue )
        {
            return defaultValue;
        }
        /// <summary>
        /// Set("k", "v") binds here rather than to Set(int, string), because the first argument is
        /// a string; the value is wrapped in a new JsonValue and forwarded to Set(string,
        /// JsonNode).
        /// </summary>
        public virtual void Set( string key, string value )
        {
            Set( key, new JsonValue( value ) );
        }
        public virtual void SetString( string key, string value )
        {
            Set( key, new JsonValue( value ) );
        }
        /// <summary>
        /// Wraps the string in a new JsonValue and forwards to Add(string, JsonNode), which throws
        /// on the base; AddString below does the same.
        /// </summary>
        public virtual void Add( string key, string value )
        {
            Add( key, new JsonValue( value ) );
        }
        public virtual void AddString( string key, string value )
        {
            Add( key, new JsonValue( value ) );
        }
        public virtual bool TryGetString( string key, out string value )
        {
            value = null;
            return false;
        }
    }
}
