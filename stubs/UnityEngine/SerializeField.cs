// Stand-in for the Unity engine: marks a non-public field that the serializer keeps (Instantiate copies it).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
