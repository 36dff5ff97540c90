using Hive.Json;

namespace Hive.GameCenter
{
	/// <summary>
	/// Values kept under a fixed key in PlayerData's store. A value is read from the store when asked
	/// for, so it follows PlayerData.Load, and written through to it at once; PlayerData.Save puts the
	/// store on disk. A key with nothing stored reads as the default given.
	/// </summary>
	public static class UserData
	{
		public abstract class CachedValue<T>
		{
			private readonly string _key;
			private readonly T _defaultValue;

			protected CachedValue(string key, T defaultValue)
			{
				_key = key;
				_defaultValue = defaultValue;
			}

			public T GetValue()
			{
				JsonNode node = PlayerData.Instance.Store.OptNode(_key);
				if (node == null)
					return _defaultValue;

				return Read(node);
			}

			public void SetValue(T value)
			{
				PlayerData.Instance.Store.Set(_key, Write(value));
			}

			protected abstract T Read(JsonNode node);
			protected abstract JsonNode Write(T value);
		}

		public class CachedInt32 : CachedValue<int>
		{
			public CachedInt32(string key, int defaultValue)
				: base(key, defaultValue)
			{
			}

			protected override int Read(JsonNode node)
			{
				return node.ToInt32();
			}

			protected override JsonNode Write(int value)
			{
				return new JsonValue(value);
			}
		}

		public class CachedInt64 : CachedValue<long>
		{
			public CachedInt64(string key, long defaultValue)
				: base(key, defaultValue)
			{
			}

			protected override long Read(JsonNode node)
			{
				return node.ToInt64();
			}

			protected override JsonNode Write(long value)
			{
				return new JsonValue(value);
			}
		}

		public class CachedSingle : CachedValue<float>
		{
			public CachedSingle(string key, float defaultValue)
				: base(key, defaultValue)
			{
			}

			protected override float Read(JsonNode node)
			{
				return node.ToSingle();
			}

			protected override JsonNode Write(float value)
			{
				return new JsonValue(value);
			}
		}

		public class CachedBoolean : CachedValue<bool>
		{
			public CachedBoolean(string key, bool defaultValue)
				: base(key, defaultValue)
			{
			}

			protected override bool Read(JsonNode node)
			{
				return node.ToBoolean();
			}

			protected override JsonNode Write(bool value)
			{
				return new JsonValue(value);
			}
		}
	}
}
