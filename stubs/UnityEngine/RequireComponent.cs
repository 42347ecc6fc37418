// Stand-in for the Unity engine: names a component a script needs beside it (no effect here).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}
}
