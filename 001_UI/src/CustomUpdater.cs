/// <summary>
/// Counts period down by each deltaTime; the Update call after it reaches zero or below runs
/// updater and restarts the count.
/// </summary>
public class CustomUpdater
{
	public delegate void Updater();

	public CustomUpdater(float period, Updater updater)
	{
		this.period = period;
		this.time = period;
		this.updater = updater;
	}

	public void Update(float deltaTime)
	{
		if (time > 0.0f)
		{
			time -= deltaTime;
		}
		else
		{
			updater();
			time = period;
		}
	}

	private Updater updater = null;
	private float period = 1.0f;
	private float time = 1.0f;
}
