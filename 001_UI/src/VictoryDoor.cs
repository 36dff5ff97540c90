/*
 * The level exit door, built from a Resources prefab and tracked as the most recently created
 * instance. The skin chooses the door and frame sprites. OpenDoor plays a sound and starts a
 * coroutine that slides the door down two cells while passing its progress to the doorway's
 * intensity. Start records the closed and opened positions, so OpenDoor has to run after Start.
 */
using UnityEngine;
using System.Collections;

public class VictoryDoor : MonoBehaviour
{
	private static VictoryDoor _instance = null;

	[Header("Prefabs")]
	public tk2dSprite door;
	public tk2dSprite doorFrame;
    public VictoryDoorway doorway;

	[Header("Settings")]
	public float openSpeed = 1f;
	
    int _skinID = 0;

	Vector3 closedDoorPosition;
	Vector3 openedDoorPosition;
	
	float t = 0f;
	
	public static VictoryDoor Instance
	{
		get { return _instance; }
	}

	public static VictoryDoor Create( Transform parent = null, int skin = 0 )
	{
		VictoryDoor res = Resources.Load<VictoryDoor>( "Prefabs/victoryDoor" );
		
		VictoryDoor obj = Instantiate( res, parent );
        obj.skinID = skin;
		// Every Create call replaces Instance with the new door.
		_instance = obj;
		
		return obj;
	}

    public int skinID
    {
        set
        {
            _skinID = value;
            // The skin wraps modulo 7, so skin 9 selects "door02" and "doorFrame02".
            string skin = "" + (skinID % 7);
            door.SetSprite( "door0" + skin );
            doorFrame.SetSprite( "doorFrame0" + skin );
        }
        get { return _skinID; }
    }

	public void OpenDoor()
	{
		SoundManager.Instance.PlaySfx( "Audio/Sound/door_open", false );
		StartCoroutine( Open() );
	}

	void Start()
	{
		closedDoorPosition = door.transform.localPosition;
		openedDoorPosition = closedDoorPosition + Vector3.down * Units.CellSize * 2;
	}

	IEnumerator Open()
	{
		// t is clamped to 1, and at that value the Lerp lands exactly on the opened position,
		// which ends the loop.
		while( door.transform.localPosition != openedDoorPosition )
		{
			yield return null;

			t += Time.deltaTime * openSpeed;
			t = Mathf.Clamp01( t );
			
			door.transform.localPosition = Vector3.Lerp( closedDoorPosition, openedDoorPosition, t );
            doorway.intensity = t;
		}
	}
}
