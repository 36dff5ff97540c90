/*
 * Base for traps that fire on a timer. Start derives the firing period from the field's core
 * period, then gives that period and Fire to a CustomUpdater, which Update advances by the frame
 * time. Subclasses override Fire and spawn projectiles through the two prefab helpers.
 */
using UnityEngine;
using Hive;

public class BasicCannon : Trap {
	protected float period = 1f;

	protected float phase ;

	CustomUpdater updater;

	void Start () {
		float corePeriod = FieldManager.Instance.fieldSettings.corePeriod;
		// Example: a corePeriod of 4 gives a period of 4 * 0.5 + 1 = 3.
		period = corePeriod * 0.5f + 1f;
		phase = period;
		updater = new CustomUpdater (period, Fire);
	}

	void Update () {
		updater.Update (Time.deltaTime);
	}

	protected virtual void Fire () {

	}

	protected Core CreateCore(Vector3 position, float direction) {
		var core = Resources.Load<Core> ("Prefabs/corePrefab");
		// A positive direction keeps the prefab's rotation, and zero or a negative direction turns
		// it 180 degrees about z.
		return Instantiate<Core> (core, position, Quaternion.AngleAxis(direction > 0 ? 0 : 180, Vector3.forward));
	}
	
	protected Core CreateGravityCore(Vector3 position) {
		var core = Resources.Load<Core> ("Prefabs/gravityCorePrefab");
		return Instantiate<Core> (core, position, Quaternion.AngleAxis(90, Vector3.forward));
	}
}
