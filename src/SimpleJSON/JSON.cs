using System;

namespace SimpleJSON
{
	public static class JSON
	{
        /// <summary>
        /// Parse ---- Convert JSON normal string to SimpleJSON Node
        /// </summary>
		public static JSONNode Parse (string aJSON)
		{
			// Thin entry point that forwards straight to JSONNode.Parse.
			return JSONNode.Parse(aJSON);
		}
	}
}
