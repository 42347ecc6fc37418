using UnityEngine;

/// <summary>
/// Plays the intro movie (the drop-pod CG of Movie1Manager) from the login screen and removes it
/// when it ends. A commander created after it lands by its sequel, the landing movie (Movie2Manager).
/// </summary>
public class LoginManager : MonoBehaviour
{
	public static bool cgPlayed;

	private GameObject movie;

	public static void playCG()
	{
		cgPlayed = true;
		new GameObject("LoginManager").AddComponent<LoginManager>();
	}

	void Start()
	{
		movie = ResourceManager.createGameObjectFromPrefab("Movie1Manager");
	}

	void Update()
	{
		if (Movie1Manager.instance != null && Movie1Manager.instance.end)
		{
			Destroy(movie);
			Destroy(gameObject);
		}
	}
}
