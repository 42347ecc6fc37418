/// <summary>
/// What GameRoot.loadScene does once the scene is loaded: build the own base, play the intro
/// movie, fight a campaign sector, replay a fought battle, view another base, or fight on another
/// base.
/// </summary>
public enum ChangeSceneAction
{
	MANAGE_MANOR,
	VIEW_MOVIE,
	SECTOR_BATTLE,
	REPLAY_BATTLE,
	VIEW_MODE_MANOR,
	MANOR_BATTLE
}
