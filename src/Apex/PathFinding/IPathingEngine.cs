using System.Collections;
using UnityEngine;

namespace Apex.PathFinding
{
	/// <summary>
	/// A helper interface to decouple the IPathingEngine from the specific type of engine being used.
	/// </summary>
	public interface IPathingEngine
	{
		/// <summary>
		/// ProcessRequest handles the request in a single call. The coroutine form below can be
		/// spread across frames.
		/// </summary>
		void ProcessRequest(IPathRequest request);
		IEnumerator ProcessRequestCoroutine(IPathRequest request);
    }
}
