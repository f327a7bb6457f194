using UnityEngine;

/// <summary>
/// Points its arrow at the current destination. The vehicle scripts advance count as each
/// destination is reached; once all are reached the level is finished.
/// </summary>
public class LookAtTarget : MonoBehaviour {
	public Transform[] targets;
	public int count;

	void Update () {
		if (count < targets.Length) {
			transform.rotation = Quaternion.LookRotation(targets[count].position - transform.position);
		}
		else {
			GameObject.Find("MainCamera").GetComponent<GameSetup>().isLevelFinish = true;
		}
	}
}
