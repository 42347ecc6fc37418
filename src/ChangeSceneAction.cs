/// <summary>
/// What GameRoot.loadScene does once the scene is loaded.
/// </summary>
public enum ChangeSceneAction
{
	MANAGE_MANOR,
	VIEW_MOVIE
}
