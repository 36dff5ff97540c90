using System.IO;
using Hive;
using Hive.GameCenter;
using Hive.Json;

/// <summary>
/// The player's saved values: every UserData value lives in one store, kept on disk as one JSON file in
/// the internal storage. The game derives its own class with the values it keeps.
/// </summary>
public class PlayerData
{
	private const string FILE_NAME = "PlayerData.json";

	private static PlayerData _instance;
	public static PlayerData Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new PlayerData();
			}

			return _instance;
		}
	}

	private static UserData.CachedBoolean _musicEnabled = new UserData.CachedBoolean("Settings.musicEnabled", true);
	private static UserData.CachedBoolean _sfxEnabled = new UserData.CachedBoolean("Settings.sfxEnabled", true);

	private JsonObject _store = new JsonObject();

	protected PlayerData()
	{
	}

	internal JsonObject Store
	{
		get { return _store; }
	}

	private static string FilePath
	{
		get { return Path.Combine(HiveFoundation.Instance.InternalStoragePath, FILE_NAME); }
	}

	/// <summary>
	/// Setting it also mutes or unmutes the music.
	/// </summary>
	public bool MusicEnabled
	{
		get { return _musicEnabled.GetValue(); }
		set
		{
			_musicEnabled.SetValue(value);
			SoundManager.Instance.MuteMusic = !value;
		}
	}

	/// <summary>
	/// Setting it also mutes or unmutes the sound effects.
	/// </summary>
	public bool SfxEnabled
	{
		get { return _sfxEnabled.GetValue(); }
		set
		{
			_sfxEnabled.SetValue(value);
			SoundManager.Instance.MuteSfx = !value;
		}
	}

	/// <summary>
	/// Replaces the store with the saved file; with no file saved yet every value reads as its default.
	/// </summary>
	public void Load()
	{
		if (File.Exists(FilePath))
			_store = JsonNode.ParseJsonString(File.ReadAllText(FilePath)).ToObject();
		else
			_store = new JsonObject();
	}

	public void Save()
	{
		File.WriteAllText(FilePath, _store.ToJsonString(false));
	}
}
