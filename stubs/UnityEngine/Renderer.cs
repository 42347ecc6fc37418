// Stand-in for the Unity engine: draws an object; nothing is drawn here, it keeps its materials and whether it is enabled.
namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] private bool m_Enabled = true;
		[SerializeField] private Material[] m_Materials = new Material[0];
		private bool m_instanced;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { m_Materials = new Material[] { value }; }
		}

		/// <summary>The renderer's own copy of its first material, made on first use as the engine does.</summary>
		public Material material
		{
			get
			{
				if (!m_instanced)
				{
					Material shared = sharedMaterial;
					sharedMaterial = shared == null ? new Material() : (Material)Instantiate(shared);
					m_instanced = true;
				}
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				m_instanced = true;
			}
		}

		public Material[] materials
		{
			get { return m_Materials; }
			set { m_Materials = value ?? new Material[0]; }
		}
	}
}
