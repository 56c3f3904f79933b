/*
 * Builds an Animal and a launched Rock from bare GameObjects and components, then places them in a
 * running game. LaunchedRock registers its object with Engine.Prefab, so instances come out named
 * "LaunchedRock(Clone)". The tests then follow each object frame by frame, checking its position,
 * any objects it spawns, the score, printed output and finally its destruction.
 */
using UnityEngine;
using Xunit;

/// <summary>The Animal and the launched Rock: components that no level places, put into a running game.</summary>
public class UnplacedTests
{
	/// <summary>A launched rock as a prefab: Rock, a collider, a rigid body and a renderer.</summary>
	static GameObject LaunchedRock()
	{
		GameObject rock = new GameObject("LaunchedRock");
		rock.AddComponent<SphereCollider>();
		rock.AddComponent<Rigidbody>();
		rock.AddComponent<Renderer>();
		rock.AddComponent<Rock>();
		return Engine.Prefab(rock);
	}

	[Fact]
	public void AnimalRisesThrowsWhenItsPawSwingsAndWhenHitScoresSwapsItsNoseAndSinks()
	{
		Play.IntoGame();
		Play.Aim(new Vector3(0, 1.5f, 10));
		// Slot 3 is marked as taken first, so freeing it when the animal is gone can be observed.
		Play.Field<bool[]>(Play.Terrain(), "freeSlots")[3] = false;
		GameObject root = new GameObject("creature"), body = new GameObject("animal"), paw = new GameObject("paw");
		root.transform.position = new Vector3(0, 0, 8);
		body.transform.parent = root.transform;
		paw.transform.parent = body.transform;
		body.AddComponent<SphereCollider>();
		body.AddComponent<AudioSource>();
		Material nose2 = new Material { name = "nose2" };
		// The third material is named nose; a hit must replace it with nose2.
		body.AddComponent<Renderer>().materials = new[] { new Material(), new Material(), new Material { name = "nose" } };
		Animal animal = body.AddComponent<Animal>();
		animal.nose2 = nose2;
		animal.paw = paw;
		animal.rockSpawn = new GameObject("rockSpawn");
		animal.rockSpawn.transform.parent = body.transform;
		animal.rockSpawn.transform.localPosition = new Vector3(0, 2, 0);
		animal.spawnPoint = 3;
		// The score prefab is borrowed from the alien prefab held by StartGame.
		animal.prefabScore = Play.Terrain().prefabAnimal.GetComponent<Alien>().prefabScore;
		animal.prefabRock = LaunchedRock();

		Engine.Frame();
		// After one frame the body sits at y -4, and it has risen to 0 after 4.1 s.
		Assert.Equal(-4, body.transform.position.y, 1);
		Host.Wait(4.1f);
		Assert.Equal(0, body.transform.position.y, 2);
		Host.Wait(0.6f);
		Assert.True(paw.transform.position.y > 0.3f);
		// The paw is up but no rock yet; one appears within the next 0.4 s.
		Assert.False(GameObject.Find("LaunchedRock(Clone)"));
		Host.Wait(0.4f);
		Assert.True(GameObject.Find("LaunchedRock(Clone)"));

		// After the hit the creature sinks and the root must be destroyed within 150 frames, which
		// frees slot 3.
		animal.hitAnimal();
		Host.Wait(0.2f);
		Assert.Equal("50", GameObject.Find("Score(Clone)").GetComponent<TextMesh>().text);
		Assert.Equal("50", GameObject.Find("points").GetComponent<GUIText>().text);
		Assert.Same(nose2, body.GetComponent<Renderer>().materials[2]);
		for (int i = 0; i < 150 && root; i++)
			Engine.Frame();
		Assert.False(root);
		Assert.True(Play.Field<bool[]>(Play.Terrain(), "freeSlots")[3]);
	}

	[Fact]
	public void RockFliesAheadWithALiftPassesTheCameraAndIsGoneAfterThreeSecondsOrWhenLow()
	{
		Play.IntoGame();
		Play.Aim(new Vector3(0, 1.5f, 10));
		// Launched from behind the camera, the rock passes z 10 above y 2 within 0.5 s without
		// costing a heart.
		GameObject rock = (GameObject)Object.Instantiate(LaunchedRock(), new Vector3(0, 1.5f, -2), Quaternion.identity);
		Host.Wait(0.5f);
		Assert.True(rock.transform.position.z > 10);
		Assert.True(rock.transform.position.y > 2);
		Assert.Equal(1, GameObject.Find("heart1").GetComponent<GUITexture>().color.a);
		Host.Wait(2.4f);
		// At 2.9 s the rock still exists; by 3.1 s it is gone.
		Assert.True(rock);
		Host.Wait(0.2f);
		Assert.False(rock);

		// Aimed low at the ground, the rock is destroyed within 0.5 s and prints that it was.
		Play.Aim(new Vector3(0, 0, 3));
		rock = (GameObject)Object.Instantiate(LaunchedRock(), new Vector3(0, 1.5f, 1), Quaternion.identity);
		Assert.Contains("destroyed", Play.Printed(() => Host.Wait(0.5f)));
		Assert.False(rock);
	}
}
