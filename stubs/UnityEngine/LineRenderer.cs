// Stand-in for the Unity engine: draws a line through points (nothing is drawn); keeps its points, colours and widths.
namespace UnityEngine
{
	public sealed class LineRenderer : Renderer
	{
		[SerializeField] private Vector3[] m_Positions = new Vector3[2];
		[SerializeField] private bool m_UseWorldSpace = true;
		[SerializeField] private Color m_StartColor = Color.white;
		[SerializeField] private Color m_EndColor = Color.white;
		[SerializeField] private float m_StartWidth = 1f;
		[SerializeField] private float m_EndWidth = 1f;

		public bool useWorldSpace { get { return m_UseWorldSpace; } set { m_UseWorldSpace = value; } }

		public void SetVertexCount(int count)
		{
			System.Array.Resize(ref m_Positions, count);
		}

		public void SetPosition(int index, Vector3 position)
		{
			m_Positions[index] = position;
		}

		public void SetColors(Color start, Color end)
		{
			m_StartColor = start;
			m_EndColor = end;
		}

		public void SetWidth(float start, float end)
		{
			m_StartWidth = start;
			m_EndWidth = end;
		}
	}
}
