using UnityEngine;

/// <summary>
/// Turns its transform about the y axis by speed degrees per second.
/// </summary>
public class Rotation : MonoBehaviour {
	public float speed;

	void Update () {
		transform.Rotate(0, speed * Time.deltaTime, 0);
	}
}
