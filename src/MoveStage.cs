using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Moves the blocks toward the player and counts the meters run. The speed rises from Speed to
/// maxSpeed over the meters the level can be run, where that is set.
/// </summary>
public class MoveStage : MonoBehaviour
{
	public static MoveStage Instance;
	public bool isStopMove;
	public bool isGameStarted;
	public float Speed;
	public float maxSpeed;
	public float CurrentRunningSpeed;
	public float TotalMeterCanBeTraveled;
	public float totalMetersTraveld;
	public List<GameObject> Blockes = new List<GameObject> ();

	void Awake ()
	{
		Instance = this;
	}

	void OnEnable ()
	{
		EventDelegateS.onGameLoss += StopMove;
	}

	void OnDisable ()
	{
		EventDelegateS.onGameLoss -= StopMove;
	}

	void StopMove ()
	{
		isStopMove = true;
	}

	void Update ()
	{
		if (!isGameStarted || isStopMove)
			return;
		CurrentRunningSpeed = Speed;
		if (TotalMeterCanBeTraveled > 0) {
			CurrentRunningSpeed = Mathf.Lerp (Speed, maxSpeed, totalMetersTraveld / TotalMeterCanBeTraveled);
		}
		float step = CurrentRunningSpeed * Time.deltaTime;
		foreach (var item in Blockes) {
			item.transform.position += new Vector3 (0, 0, -step);
		}
		totalMetersTraveld += step;
		// Once the oldest block is a block length (20) behind the start of the track, the next
		// block is asked for.
		if (Blockes [0].transform.position.z < -25) {
			StageSpawner.Instance.SpawnStage ();
		}
	}
}
