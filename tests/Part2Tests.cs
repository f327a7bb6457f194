/*
 * Checks three standalone components in a reset scene: how AIsimple reacts to the distance of its
 * target, how ParticleSetting moves, fades and is replaced, and where bord places itself against
 * the main camera. Each test builds its own objects and advances time itself.
 */
using UnityEngine;
using Xunit;

public class Part2Tests {
	public Part2Tests () {
		Engine.Reset();
	}

	[Fact]
	public void EnemyIsGreenFarYellowAndTurningNearRedAndAttackingClose () {
		GameObject enemy = new GameObject("Enemy");
		Renderer body = enemy.AddComponent<Renderer>();
		AIsimple ai = enemy.AddComponent<AIsimple>();
		ai.Target = new GameObject("Player").transform;
		// At distance 30 the enemy is green and unturned; at 20 yellow, facing +x but not moving;
		// at 10 red, advancing over 0.2 in one 0.1 s frame.
		ai.Target.position = new Vector3(30, 0, 0);
		Engine.Frame(0.1f);
		Assert.Equal(Color.green, body.material.color);
		Assert.Equal(Quaternion.identity, enemy.transform.rotation);
		ai.Target.position = new Vector3(20, 0, 0);
		Engine.Frame(0.1f);
		Assert.Equal(Color.yellow, body.material.color);
		Assert.True((enemy.transform.rotation * Vector3.forward).x > 0.5f);
		Assert.Equal(0, enemy.transform.position.x);
		ai.Target.position = new Vector3(10, 0, 0);
		Engine.Frame(0.1f);
		Assert.Equal(Color.red, body.material.color);
		Assert.True(enemy.transform.position.x > 0.2f);
	}

	[Fact]
	public void EffectMovesFadesAndGivesWayToItsEndEffect () {
		GameObject effect = new GameObject("Effect");
		Light light = effect.AddComponent<Light>();
		ParticleSetting setting = effect.AddComponent<ParticleSetting>();
		setting.PositionOffset = new Vector3(0, 2, 0);
		setting.RandomRotation = true;
		setting.SpawnEnd = new GameObject("Smoke");
		// After 0.5 s the effect sits at the offset with a random rotation and light 0.75; by 1.2
		// s it is destroyed and a Smoke clone stands at the same height.
		Level1.Run(0.5f);
		Assert.Equal(2, effect.transform.position.y);
		Assert.NotEqual(Quaternion.identity, effect.transform.rotation);
		Assert.Equal(0.75f, light.intensity, 3);
		Assert.True(effect);
		Level1.Run(0.7f);
		Assert.False(effect);
		Assert.Equal(2, GameObject.Find("Smoke(Clone)").transform.position.y);
	}

	[Fact]
	public void BordSitsInTheBottomCornersOfTheMainCamera () {
		GameObject main = new GameObject("Camera");
		main.tag = "MainCamera";
		main.AddComponent<Camera>();
		main.transform.position = new Vector3(0, 0, -10);
		bord[] corners = new bord[3];
		for (int type = 1; type <= 3; type++) {
			corners[type - 1] = new GameObject("Corner" + type).AddComponent<bord>();
			corners[type - 1].type = type;
			corners[type - 1].transform.position = new Vector3(1, 1, 1);
		}
		// With the camera at z -10, types 1 and 2 go to x minus and plus 400/48 at y -5, z -2;
		// type 3 stays put.
		Engine.Frame(0.1f);
		Assert.Equal(new Vector3(-400 / 48f, -5, -2), corners[0].transform.position);
		Assert.Equal(new Vector3(400 / 48f, -5, -2), corners[1].transform.position);
		Assert.Equal(new Vector3(1, 1, 1), corners[2].transform.position);
	}
}
