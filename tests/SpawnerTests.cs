/*
 * Checks Game79Spawner pooling. A pooled object that is destroyed is only deactivated, and the
 * next spawn hands it back active at the new place. An unpooled object is destroyed once a frame
 * has run.
 */
using UnityEngine;
using Xunit;

public class SpawnerTests
{
	[Fact]
	public void ADestroyedPooledObjectIsHandedOutAgain()
	{
		FrameLoop.Reset();
		GameObject prefab = Resources.Load("Spark") as GameObject;
		GameObject first = Game79Spawner.Spawn(prefab, Vector3.zero, Quaternion.identity);
		Game79Spawner.Destroy(first);
		Assert.False(first.activeSelf);
		GameObject second = Game79Spawner.Spawn(prefab, new Vector3(1, 2, 3), Quaternion.identity);
		Assert.Same(first, second);
		Assert.True(second.activeSelf);
		Assert.Equal(new Vector3(1, 2, 3), second.transform.position);
		// While the pooled object is in use, a further spawn makes a new object.
		Assert.NotSame(second, Game79Spawner.Spawn(prefab));
	}

	[Fact]
	public void AnUnpooledObjectIsReallyDestroyed()
	{
		FrameLoop.Reset();
		GameObject prefab = Resources.Load("Spark") as GameObject;
		GameObject go = Game79Spawner.Spawn(prefab, false);
		Game79Spawner.Destroy(go, false);
		FrameLoop.RunFrames(1);
		// Unity's overloaded == reports a destroyed object as null, even though the reference
		// itself remains.
		Assert.True(go == null);
		Assert.NotSame(go, Game79Spawner.Spawn(prefab, false));
	}
}
