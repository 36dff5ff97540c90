/// <summary>
/// Timings shared by the UI elements.
/// </summary>
public class ElementSettings
{
	private static ElementSettings _instance;
	public static ElementSettings Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new ElementSettings();
			}

			return _instance;
		}
	}

	/// <summary>
	/// Seconds a description takes to scale in or out.
	/// </summary>
	public float descriptionAppearTime = 0.3f;
}
