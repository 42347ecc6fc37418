using UnityEngine;

/**
 * 场景背景类
 **/
public class SceneBackground : MonoBehaviour {

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start() {
		// Every scene with this background runs at normal speed, whatever time scale an earlier
		// scene left behind.
		Time.timeScale = 1f; //时间流速，设置为1
	}
	
	void Update () {
	}

	/// <summary>
	/// The ground of a base, for a scene that has none: on layer "terrain", under the whole manor,
	/// with a collider of its size, so that touches and the building drag's ray reach it.
	/// </summary>
	public static SceneBackground layGround(Manor manor) {
		GameObject ground = new GameObject("SceneBackground");
		ground.layer = LayerMask.NameToLayer("terrain");
		float width = manor.width * GameConstants.MANOR_GRID_SIZE, height = manor.height * GameConstants.MANOR_GRID_SIZE;
		ground.transform.position = new Vector3(width / 2f, 0, height / 2f);
		ground.AddComponent<BoxCollider>().size = new Vector3(width, 0, height);
		return ground.AddComponent<SceneBackground>();
	}
}
