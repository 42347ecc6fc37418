// Stand-in for the Unity engine: marks a script that runs in the editor (no effect here).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}
}
