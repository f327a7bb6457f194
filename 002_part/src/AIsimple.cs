/*
 * Each frame this measures the distance to Target and tints the renderer's material: green beyond
 * lookAtDistance, yellow while turning toward Target within it, and red while also advancing
 * within attackRange. A distance exactly equal to lookAtDistance leaves the color unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public partial class AIsimple : MonoBehaviour
{
	public Transform Target;
	public float lookAtDistance;
	public float attackRange;
	public float moveSpeed;
	public float Damping;

	public AIsimple()
	{
		lookAtDistance = 25f;
		attackRange = 15f;
		moveSpeed = 3f;
		Damping = 6f;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		float distance = Vector3.Distance(Target.position, transform.position);
		if (distance < lookAtDistance)
		{
			GetComponent<Renderer>().material.color = Color.yellow;
			LookAt();
		}
		if (distance > lookAtDistance)
			GetComponent<Renderer>().material.color = Color.green;
		// This runs after the other checks, so its red overrides yellow. With the defaults (15 <
		// 25), a target at 10 units turns the object, then moves it forward.
		if (distance < attackRange)
		{
			GetComponent<Renderer>().material.color = Color.red;
			Attack();
		}
	}

	public virtual void LookAt()
	{
		Quaternion targetRotation = Quaternion.LookRotation(Target.position - transform.position);
		// Damping scales the per-frame blend, so a higher value turns faster.
		transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * Damping);
	}

	public virtual void Attack()
	{
		transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
	}

	public virtual void Main()
	{
	}
}
