namespace Hive
{
	/// <summary>
	/// The framework's entry to the device: where the app may keep its own files.
	/// </summary>
	public class HiveFoundation
	{
		private static HiveFoundation _instance;
		public static HiveFoundation Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new HiveFoundation();
				}

				return _instance;
			}
		}

		/// <summary>
		/// The app's private folder on the device. Read each time, so it follows persistentDataPath.
		/// </summary>
		public string InternalStoragePath
		{
			get { return UnityEngine.Application.persistentDataPath; }
		}
	}
}
