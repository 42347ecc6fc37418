// Stand-in for the Unity engine: hides a serialized field in the editor (it is still serialized).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class HideInInspector : Attribute
	{
	}
}
