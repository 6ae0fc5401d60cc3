/*
 * Records the skier's position and yaw at each checkpoint. After RespawnAtLastCP, Update waits
 * half a second, puts the skier back at a recorded checkpoint and restarts it.
 */
using UnityEngine;
using System.Collections.Generic;

public class RespawnManager : MonoBehaviour {

	public static RespawnManager Instance;

	private const float _delayBeforeRespawn = 0.5f;
	private const float _security = 2f;

	private List<Vector3> 	_rotAtCP;
	private List<Vector3>	_posAtCP;

	private float 		 _elaspedTime;

	// concervater
	private float _timeSinceCP;

	//accessors
	public bool IsRespawning { get; private set; }

	void Awake()
	{
		Instance = this;

		_rotAtCP = new List<Vector3>();
		_posAtCP = new List<Vector3>();
	}

	void Update()
	{
		_timeSinceCP += Time.deltaTime;

		if(IsRespawning)
		{
			_elaspedTime += Time.deltaTime;

			if(_elaspedTime >= _delayBeforeRespawn)
			{
				IsRespawning = false;

				// If less than _security (2 s) has passed since the last checkpoint, the one
				// before it is used, unless only one is recorded. For example, 3 entries and 1 s
				// elapsed select index 1.
				SkierController.Instance.transform.position = _posAtCP[_timeSinceCP >= _security || _posAtCP.Count == 1 ? _posAtCP.Count-1:_posAtCP.Count-2];
				SkierController.Instance.transform.eulerAngles = _rotAtCP[_timeSinceCP >= _security || _rotAtCP.Count == 1  ? _rotAtCP.Count-1:_rotAtCP.Count-2];

				SkierController.Instance.Restart();
			}
		}
	}

	public void AddCheckpointStats( int nbCP, Vector3 posSkier, Vector3 rotSkier )
	{
		_timeSinceCP = 0;

		// A repeat of the latest checkpoint number is not stored again, though the timer is still
		// reset; with 3 entries, nbCP 2 is skipped.
		if(nbCP == _posAtCP.Count-1)
		{
			return;
		}

		_posAtCP.Add(posSkier);
		// Only the y rotation is kept; pitch and roll are dropped.
		_rotAtCP.Add(new Vector3(0, rotSkier.y, 0));
	}
	
	public void RespawnAtLastCP()
	{
		_elaspedTime = 0;
		IsRespawning = true;

		// With no checkpoint recorded, the level is reloaded instead.
		if(_posAtCP == null || _posAtCP.Count == 0)
		{
			Application.LoadLevel(Application.loadedLevel);
			return;
		}
	}
}
