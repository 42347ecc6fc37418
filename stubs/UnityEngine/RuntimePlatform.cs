// Stand-in for the Unity engine: the platforms the game checks for; this host runs as a Linux player.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}
}
