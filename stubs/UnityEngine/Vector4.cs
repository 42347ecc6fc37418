// Stand-in for the Unity engine: a 4D vector (x, y, z, w), used for colours and shader-style values.
namespace UnityEngine
{
	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static implicit operator Vector4(Vector3 v)
		{
			return new Vector4(v.x, v.y, v.z, 0f);
		}

		public override string ToString()
		{
			return "(" + Mathf.Format(x, "F1") + ", " + Mathf.Format(y, "F1") + ", "
				+ Mathf.Format(z, "F1") + ", " + Mathf.Format(w, "F1") + ")";
		}
	}
}
