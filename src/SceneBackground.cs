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
}
