// Stand-in for the Unity engine: a text file read by Resources.Load from the Resources folder.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		private readonly string m_text;

		internal TextAsset(string text)
		{
			m_text = text;
		}

		public string text { get { return m_text; } }
	}
}
