/*
 * On Start this shifts the object by PositionOffset and may randomize its rotation. Each frame it
 * changes the intensity of any attached light. Once LifeTime seconds pass, it spawns SpawnEnd at
 * its own pose and destroys itself.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[Serializable]
public partial class ParticleSetting : MonoBehaviour
{
	public float LightIntensityMult;
	public float LifeTime;
	public bool RandomRotation;
	public Vector3 PositionOffset;
	public GameObject SpawnEnd;
	private float startTime;

	public ParticleSetting()
	{
		LightIntensityMult = -0.5f;
		LifeTime = 1;
	}

	public virtual void Start()
	{
		startTime = Time.time;
		gameObject.transform.position = gameObject.transform.position + PositionOffset;
		if (RandomRotation)
		{
			// Each of x, y and z comes from a separate Random.rotation call, and w is kept from
			// the current rotation.
			Quaternion rotation = gameObject.transform.rotation;
			rotation.x = Random.rotation.x;
			gameObject.transform.rotation = rotation;
			rotation = gameObject.transform.rotation;
			rotation.y = Random.rotation.y;
			gameObject.transform.rotation = rotation;
			rotation = gameObject.transform.rotation;
			rotation.z = Random.rotation.z;
			gameObject.transform.rotation = rotation;
		}
	}

	public virtual void Update()
	{
		if (Time.time > startTime + LifeTime)
		{
			if (SpawnEnd)
			{
				Object.Instantiate(SpawnEnd, transform.position, transform.rotation);
			}
			Object.Destroy(gameObject);
		}
		if (gameObject.light)
			light.intensity = light.intensity + LightIntensityMult * Time.deltaTime;
	}

	public virtual void Main()
	{
	}
}
