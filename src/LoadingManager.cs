using UnityEngine;
using System.Collections;
using FluorineFx.AMF3;

/// <summary>
/// One scene change: shows the loading screen, loads the scene, then runs the step of the game
/// manager that GameRoot.changeSceneAction names, and closes the loading screen.
/// </summary>
public class LoadingManager : ILoadingManager
{
	private string sceneName;
	private LoadingUI loadingUI;

	public LoadingManager(string sceneName)
	{
		this.sceneName = sceneName;
	}

	public AsyncOperation async { get; set; }
	public float otherProgress { get; set; }
	public float asyncProgress { get; set; }

	public void loadScene()
	{
		// The loading screen is up before the scene load starts.
		loadingUI = UIUtil.createComponentUI("LoadingUI", GameRoot.tipRoot) as LoadingUI;
		async = Application.LoadLevelAsync(sceneName);
	}

	public IEnumerator onLoadScene()
	{
		// The step waits until the new scene has loaded.
		yield return async;
		asyncProgress = 1f;
		yield return null;
		IGameManager gm = GameManager.getInstance();
		// VIEW_MOVIE only creates its manager and is not awaited; an action with no case runs no
		// step but still closes the loading screen.
		switch (GameRoot.changeSceneAction)
		{
		case ChangeSceneAction.MANAGE_MANOR:
			yield return gm.iEnumCreateManor(this);
			break;
		case ChangeSceneAction.VIEW_MOVIE:
			new GameObject("Movie2Manager").AddComponent<Movie2Manager>();
			break;
		case ChangeSceneAction.SECTOR_BATTLE:
			yield return gm.iEnumSectorBattle(this);
			break;
		case ChangeSceneAction.REPLAY_BATTLE:
			yield return gm.iEnumStartReplayBattle(this);
			break;
		case ChangeSceneAction.VIEW_MODE_MANOR:
			yield return gm.iEnumCreateVMManor(this);
			break;
		case ChangeSceneAction.MANOR_BATTLE:
			yield return gm.sbcb(this);
			break;
		}
		otherProgress = 1f;
		loadingUI.luis.value = 1f;
		// The loading screen is removed and loadingScene cleared only after the step has finished.
		UnityEngine.Object.Destroy(loadingUI.gameObject);
		GameRoot.loadingScene = false;
	}

	/// <summary>
	/// Goes on to the base once a reply is in.
	/// </summary>
	public void goonManor(Result r)
	{
		// The reply r is not read; any reply goes on to the manor scene.
		GameRoot.loadScene(GameConstants.MANOR_SCENE_NAME, ChangeSceneAction.MANAGE_MANOR);
	}
}
