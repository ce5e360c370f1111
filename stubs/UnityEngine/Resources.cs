// Stand-in for Unity's engine: Resources.Load returns what the host registered under the path.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path) { return assets.TryGetValue(path, out Object asset) ? asset : null; }
	}
}
