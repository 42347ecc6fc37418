// Stand-in for the Unity engine: the editor's component menu entry of a script (no effect here).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
