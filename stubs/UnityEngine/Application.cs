// Stand-in for the Unity engine: the application's platform and folders, set by the host's frame loop.
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static RuntimePlatform platform { get { return FrameLoop.Platform; } }

		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(FrameLoop.DataFolder);
				return FrameLoop.DataFolder;
			}
		}

		public static string streamingAssetsPath { get { return FrameLoop.StreamingAssetsFolder; } }

		/// <summary>Loads a scene: the objects not kept are destroyed; scenes are not written, so nothing is loaded.</summary>
		public static void LoadLevel(string name)
		{
			FrameLoop.UnloadScene();
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			LoadLevel(name);
			return new AsyncOperation();
		}
	}
}
