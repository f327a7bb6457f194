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
	private float timetemp;

	public ParticleSetting()
	{
		LightIntensityMult = -0.5f;
		LifeTime = 1;
	}

	public virtual void Start()
	{
		// Update destroys the object once LifeTime seconds have passed since this.
		timetemp = Time.time;
		gameObject.transform.position = gameObject.transform.position + PositionOffset;
		if (RandomRotation)
		{
			float x = Random.rotation.x;
			Quaternion rotation = gameObject.transform.rotation;
			float num;
			Quaternion quaternion;
			float y;
			Quaternion quaternion2;
			float z;
			Quaternion quaternion3;
			rotation.x = (z = x);
			gameObject.transform.rotation = (quaternion3 = rotation);
			num = Random.rotation.y;
			quaternion = gameObject.transform.rotation;
			quaternion.y = (y = num);
			gameObject.transform.rotation = (quaternion2 = quaternion);
			float num2 = Random.rotation.z;
			Quaternion rotation2 = gameObject.transform.rotation;
			rotation2.z = (y = num2);
			gameObject.transform.rotation = (quaternion2 = rotation2);
		}
	}

	public virtual void Update()
	{
		// Destroy takes effect at the end of the frame, so the light still fades this frame.
		if (!(Time.time <= timetemp + LifeTime))
		{
			if (SpawnEnd)
			{
				GameObject original = (GameObject)Object.Instantiate(SpawnEnd, transform.position, transform.rotation);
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
