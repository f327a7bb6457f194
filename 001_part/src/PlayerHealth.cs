/*
 * Sets currentHealth to maxHealth, 100 unless changed, when the script starts.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour {
	public float maxHealth = 100;
	public float currentHealth;

	void Start () {
		currentHealth = maxHealth;
	}
}
